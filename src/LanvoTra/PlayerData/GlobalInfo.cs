/*
 * Keeps server-wide values in one lazily created shared instance and reacts when a batch of them
 * arrives. UpdateDataPair snapshots a few old values and stores the batch through the base class.
 * Once the player's DB download is done, it dispatches the changed keys to GUI, map, guild or
 * free-war handlers. Init fills the GM buff interest list that GetGlobaGMBufConstStringList and
 * IngGlobaGMBuf inspect, so those report nothing before it runs. The other getters read single
 * keys, format end times, choose a cooldown key by ID range, compare turns or pick a weekday
 * title.
 */
using System.Collections.Generic;
using UnityEngine;


namespace LanvoTra.PlayerData
{
    // 전역 변수 관리
    public class GlobalInfo : InventoryBase
    {
        // Global data keys read by the GUI: free numbers of the global range (20001-20020, 20401-20435).
        public const long eGWAR_WEEKLY_EVENT = 20416;
        public static class KEY
        {
            public const long ANTI_GLOVAR_FLAGWAR = 20417;
        }
        public enum CGcpIntKey
        {
            TGI_GUILD_BUFF_ADDITIONAL_AREA = 20418
        }
        /// <summary>
        /// A buff counts as active when the value under BufID exceeds Defaultvalue; constrID is the
        /// string ID shown for it.
        /// </summary>
        public class GMBufInfo
        {
            public long BufID;
            public long Defaultvalue;
            public int constrID;

            public GMBufInfo(long buffid, long defaultvalue, int strid)
            {
                BufID = buffid;
                Defaultvalue = defaultvalue;
                constrID = strid;
            }
        }

        private static GlobalInfo instance = null;

        private List<GMBufInfo> InterestedGMBufList = new List<GMBufInfo>();


        public GlobalInfo() { }
        /// <summary>
        /// Created on first access; the constructor is also public, so new GlobalInfo() makes a
        /// separate table this property never returns.
        /// </summary>
        public static GlobalInfo Instance
        {
            get
            {
                if (instance == null) instance = new GlobalInfo();
                return instance;
            }
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public bool IngGlobaGMBuf()
        {
            // Builds the whole active list just to test that it is non-empty, so this is false
            // until Init has filled the interest list.
            List<GMBufInfo> BufInfoList = GetGlobaGMBufConstStringList();

            if (BufInfoList.Count > 0)
                return true;

            return false;
        }

        public void Init()
        {
            // Clearing first keeps repeated Init calls from duplicating entries.
            InterestedGMBufList.Clear();
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_10, 0, 3900835));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_11, 0, 3900836));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_12, 0, 3900837));
            // GM_BUF_13 has baseline 1, so it counts as active only at 2 or more; the others count
            // at 1 or more.
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_13, 1, 3900838));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_17, 0, 3900839));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_18, 0, 3900840));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_19, 0, 3900841));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_20, 0, 3900842));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_21, 0, 3900843));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_22, 0, 3900844));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_30, 0, 3900870));
            InterestedGMBufList.Add(new GMBufInfo(GlobalVar.FIN_GLOVAR_GM_BUF_38, 0, 3941049));

        }

        // 현재요일 7도당 
        public string GetConstWeekBufTitle()
        {
            int titleConstID = 3941035;
            // Uses the device's local clock, not the server sync time. The initial value matches
            // Sunday, and every weekday has a case.
            switch (System.DateTime.Now.DayOfWeek)
            {
                case System.DayOfWeek.Sunday:
                    titleConstID = 3941035;
                    break;
                case System.DayOfWeek.Monday:
                    titleConstID = 3941036;
                    break;
                case System.DayOfWeek.Tuesday:
                    titleConstID = 3941037;
                    break;
                case System.DayOfWeek.Wednesday:
                    titleConstID = 3941038;
                    break;
                case System.DayOfWeek.Thursday:
                    titleConstID = 3941039;
                    break;
                case System.DayOfWeek.Friday:
                    titleConstID = 3941040;
                    break;
                case System.DayOfWeek.Saturday:
                    titleConstID = 3941041;
                    break;
            }
            return StringManager.Instance.GetString_KR(titleConstID);
        }
        // 전지 버프  체크후 적재 HUD에 출력 하기 위함
        public List<GMBufInfo> GetGlobaGMBufConstStringList()
        {
            List<GMBufInfo> resultBufInfoList = new List<GMBufInfo>();

            for (int i = 0, Count = InterestedGMBufList.Count; i < Count; ++i)
            {
                long FinGMBufID = InterestedGMBufList[i].BufID;
                long DefaultValue = InterestedGMBufList[i].Defaultvalue;

                long curValue = 0;

                // A missing key leaves GlobalVar.ErrorValue in curValue, which is compared against
                // the baseline like any stored value.
                GetData(FinGMBufID, out curValue);

                if (curValue > DefaultValue)
                {
                    // The result shares its GMBufInfo objects with the interest list, and a new
                    // list is built on each call.
                    resultBufInfoList.Add(InterestedGMBufList[i]);
                }
            }
            return resultBufInfoList;
        }

        // 전역변수   업데이트 할때 호출 됨
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            // Old values must be read before base.UpdateDataPair overwrites them. Each handler
            // below compares against this pre-batch snapshot, so a key sent twice in one batch is
            // compared with the old value both times.
            long Old_ConsInfo;
            GetData(GlobalVar.FIN_GLOVAR_CONS_INFO, out Old_ConsInfo);

            long OldGuildWarID;
            GetData(GlobalVar.FIN_GLOVAR_ENTER_GUILD_ID, out OldGuildWarID);

            long Old_ContAgainstInvader;
            GetData(GlobalVar.FIN_GLOVAR_CONT_AGANST_INVADER, out Old_ContAgainstInvader);

            base.UpdateDataPair(DataList);

            // The batch is already stored by this point, but no UI or map handler runs until
            // CSPlayer reports the DB download finished.
            if (CSPlayer.Instance.IsDBDataDownLoaded == false)
                return;

            for (int i = 0, Count = DataList.Count; i < Count; ++i)
            {
                VarDataPair DataPair = DataList[i];

                if (DataPair.Var == GlobalVar.FIN_GLOVAR_ECON_WAR_CONSTR)  // 경제전쟁: 오픈/마감 여부(0/1)
                {
                    // Value 1 also resets the guild sum before the UI refresh; any other value
                    // only refreshes the UI.
                    if (DataPair.Value == 1)
                    {
                        GuildManager.Instance.ResetGuildCwarPSum();
                    }
                    MelbeTra.GUIManager.Instance.UpdateCWarUI();
                }
                else if (DataPair.Var == GlobalVar.FIN_GLOVAR_GUILD_WAR)    // 공세전쟁: BattleStage.(0: Clear)
                {
                    MelbeTra.GUIManager.Instance.UpdateGwarHUDUI();
                    MelbeTra.GUIManager.Instance.UpdateGuildWar();
                }
                else if (DataPair.Var == GlobalVar.FIN_GLOVAR_NCASH_INCOME) //글로벌용 파밍힌트
                {
                    MelbeTra.GUIManager.Instance.Update_5577_LBL_CommissionSell();
                }
                else if (DataPair.Var == GlobalVar.FIN_GLOVAR_CONS_INFO) //전지 버프  체크후 적재 HUD에 출력 하기 위함
                {
                    long NewThreeLearningBuf = DataPair.Value;

                    // The HUD is rebuilt only if the old value was non-negative and has changed,
                    // and only while the player's special state is NONE or the current special
                    // state is VIEW.
                    if (Old_ConsInfo >= 0 && Old_ConsInfo != NewThreeLearningBuf)
                    {
                        // 대화중이 아니면
                        if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NONE || CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.VIEW)
                        {
                            MelbeTra.GUIManager.Instance.InitHUDMenu();
                        }
                    }
                }
                else if (DataPair.Var == GlobalVar.FIN_GLOVAR_ENTER_GUILD_ID)
                {
                    long NewCheckGuildEnterUnid = DataPair.Value;

                    // A negative or unchanged guild ID leaves the map sprite as it is.
                    if (NewCheckGuildEnterUnid >= 0
                        && OldGuildWarID != NewCheckGuildEnterUnid)
                    {
                        CSLocalMapViewController.Instance.UpdateEnterGuildSprite(NewCheckGuildEnterUnid);
                    }
                }
                else if (DataPair.Var == GlobalVar.FIN_GLOVAR_CONT_AGANST_INVADER)
                {
                    // Acts only on change. Switching to 1 first clears all free war user info, and
                    // the info group is refreshed with the new value either way.
                    if (DataPair.Value != Old_ContAgainstInvader)
                    {
                        if (DataPair.Value == 1)
                        {
                            CSFreeWar.Instance.ClearAllFreeWarUserInfo();
                        }
                        MelbeTra.GUIManager.Instance.Update_5800_GRP_FreeWarInfo(DataPair.Value);
                    }
                }
                else if (DataPair.Var == GlobalVar.FIN_GLOVAR_SHARE_SERVER_CONSTR)
                {
                    // Runs only on the map scene while the background shows the player's own city;
                    // elsewhere the value is stored but no sprite is added or removed.
                    if (CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map &&
                    CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
                    {
                        if (DataPair.Value == 1)
                        {
                            CSLocalMapViewController.Instance.AddShareServerSprite();
                        }
                        else
                        {
                            CSLocalMapViewController.Instance.DeleteShareServerSprite();
                        }
                    }
                }
            }

        }


        public string GetFIN_GLOVAR_COMPE_ENDTIME()  // 경제전쟁 종료시간
        {
            long timeLine = 0;
            GetData(GlobalVar.FIN_GLOVAR_COMPE_ENDTIME, out timeLine);

            if (CSUtils.IsDebug())
            {
                Debug.Log("FIN_GLOVAR_COMPE_ENDTIME = " + timeLine);
            }

            System.DateTime dt = CSUtils.GetConvertedDateTimeFromLong(timeLine);
            // Two-digit month and day around " / ", then a comma and 24-hour hour and minute; the
            // flag war and guild raid getters use the same pattern.
            return string.Format("{0:MM / dd , HH:mm}", dt);
        }

        public string GetFIN_GLOVAR_FLAGWAR_ENDTIME() // 길드전쟁 종료시간
        {
            long timeLine = 0;
            GetData(GlobalVar.FIN_GLOVAR_FLAGWAR_ENDTIME, out timeLine);

            if (CSUtils.IsDebug())
            {
                Debug.Log("FIN_GLOVAR_FLAGWAR_ENDTIME = " + timeLine);
            }
            System.DateTime dt = CSUtils.GetConvertedDateTimeFromLong(timeLine);
            return string.Format("{0:MM / dd , HH:mm}", dt);
        }

        public string GetFIN_GLOVAR_GUILDRAID_ENDTIME() // 길드레이드 종료시간
        {
            long timeLine = 0;
            GetData(GlobalVar.FIN_GLOVAR_GUILDRAID_ENDTIME, out timeLine);

            System.DateTime dt = CSUtils.GetConvertedDateTimeFromLong(timeLine);
            return string.Format("{0:MM / dd , HH:mm}", dt);
        }
        // Next TimeLine과 Max Cool Time에서 Next Cool TIme을 구할 수 있게한다.
        public long GetMaxCoolTime(long TimeID)
        {
            // Each timeline group spans ten IDs, base through base + 9 inclusive, tested in the
            // order tax, order, construct. An ID outside all of them returns 0. Example:
            // GainTax_TimeLine_UNIQUEID + 3 reads FIN_GLOVAR_TAX_COOLTIME.
            long maxCoolTime = 0;

            if (TimeID >= GlobalVar.GainTax_TimeLine_UNIQUEID && TimeID <= (GlobalVar.GainTax_TimeLine_UNIQUEID + 9))
            {
                GetData(GlobalVar.FIN_GLOVAR_TAX_COOLTIME, out maxCoolTime);
            }
            else if (TimeID >= GlobalVar.Order_TimeLine_UNIQUEID && TimeID <= (GlobalVar.Order_TimeLine_UNIQUEID + 9))
            {
                GetData(GlobalVar.FIN_GLOVAR_ORDER_COOLTIME, out maxCoolTime);
            }
            else if (TimeID >= GlobalVar.Construct_TimeLine_UNIQUEID && TimeID <= (GlobalVar.Construct_TimeLine_UNIQUEID + 9))
            {
                GetData(GlobalVar.FIN_GLOVAR_CONT_COOLTIME, out maxCoolTime);
            }

            return maxCoolTime;
        }


        public long GetPassedDay(long LastTurn)
        {
            long CurServerTurn;
            GetData(GlobalVar.FIN_GLOVAR_TURN, out CurServerTurn);
            // Any earlier turn returns 1 however many turns have passed, so the result is only
            // ever 0 or 1.
            if (LastTurn < CurServerTurn)
            {
                return 1; // 어제 하루가 지났을 경우
            }
            return 0; // 오늘인 경우
        }

        public bool IsPresentIng()
        {
            long PresentEndTime;
            // Reads the same FIN_GLOVAR_CONS_INFO key that UpdateDataPair watches for the HUD; any
            // positive value counts as ongoing.
            GetData(GlobalVar.FIN_GLOVAR_CONS_INFO, out PresentEndTime);

            if (PresentEndTime <= 0)
                return false;

            return true;
        }
    }
}
