using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
#if GameClient   
#else
#endif

using LitJson;
using System.Security.Cryptography;
using MelbeTra;

namespace MelbeTra
{
    public partial class GUIManager
    {
        const long CONST_HALIDOM_INFO_TYPE = 22352;

        #region AssetUIManager

        #region 5281_WIN_WorldCity

        public void OpenAssetUI_5281_WIN_WorldCity(long ProID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5281_WIN_WorldCity");
            BitWindow window = AddGUIObject(path, 0, 0);
            if (window != null)
            {
                BitDrawTexture cityCastle = window.GetControlByType<BitDrawTexture>("5281_PIC_CityCastle");
                UpdateContentsControl(cityCastle, null, 0, ProID);
            }

            window.Param.Set(ProID);

            long ProvinceFlag = GetProIDtoCountryFlagID(ProID);
            string strCityIcon = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", ProvinceFlag);
            string strFlagName = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", ProvinceFlag);

            BitDrawTexture cityFlag = window.GetControlByType<BitDrawTexture>("5281_PIC_CityFlag");
            cityFlag.Image = ImgFactory.LoadImage("Img/" + strCityIcon);
            
            BitLabel FlagName = window.GetControlByType<BitLabel>("5281_LBL_CityFlag");
            FlagName.Text = strFlagName;

            long LeaderCommanderID = CSPlayer.Instance.GetLeaderCommander();

            if( LeaderCommanderID > 0 )
            {
                BitDrawTexture leaderCmd = window.GetControlByType<BitDrawTexture>("5281_PIC_Cmd");
                string strCmdpath = CSVDataParser.Instance.GetCSVData("Commander", "CMD_PORTRAIT_FR", LeaderCommanderID);
                leaderCmd.Image = ImgFactory.LoadImage("Img/" + strCmdpath);
            }

            BitLabel desc = window.GetControlByType<BitLabel>("5281_LBL_CityDesc");
            desc.Text = CSVDataParser.Instance.GetKoreanName("WorldProvince", "WP_DESC", ProID);

            // 도시 이름.
            long cityName = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_NAME", ProID);
            BitLabel name = window.GetControlByType<BitLabel>("5281_LBL_CityName");
            name.Text = StringManager.Instance.GetString_KR(cityName.ToString());

            // 밭자리별로 필요한 레벨.
            long reqLowLv = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_REQ_LOW_LV", ProID);
            long reqLv = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_REQ_LV", ProID);

            // 행성 개척레벨.
            long PlanetLv = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.PDT_PLANET_LEVEL);

            // 필요한 국가.
            long clearNation = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_REQ_CLEAR_NAT", ProID);

            

            bool IsReqLV = false;
            bool IsReqMission = false;

            long pos = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.PDT_WP_POSITION);

            long PCcountry = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.FIN_PC_COUNTRY);

            long WPGroup = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_GROUP", ProID);
            
            if( pos == ProID )
            {
                window.SetEnableControl<BitButton>("5281_BTN_CityMigration", false);
            }
            else
            {
                // 옮길 수 있는 레벨인지 체크.
                if (PlanetLv >= reqLowLv && PlanetLv < reqLv)
                {
                    IsReqLV = true;
                }

                // 옮길수 있는 미션인지 체크.
                if( PlanetLv > 20 )
                {
                    IsReqMission = true;
                }
                else if( clearNation > 0 )
                {
                    long value = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(clearNation, (long)FindVariableType.FIN_COUNTRY_CLEAR);
                    if (value == 1)
                    {
                        IsReqMission = true;
                    }
                }

                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log(CSPlayer.Instance.GetAID() + " FIN_PC_COUNTRY WP_GROUP  " + PCcountry + "   " + WPGroup);
                }
                bool WPGroupFlag = true;
                if (PCcountry != WPGroup)
                {
                    WPGroupFlag = false;
                }

                if (IsReqLV && IsReqMission && WPGroupFlag)
                {
                    BitButton MigButton = window.GetControlByType<BitButton>("5281_BTN_CityMigration");
                    MigButton.Enabled  = true;
                    HighLightControl(window, MigButton, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5281_BTN_CityMigration", false);
                }
            }


            BitLabel askLevelLabel = window.GetControlByType<BitLabel>("5281_LBL_AskLv");
            askLevelLabel.Text = StringManager.Instance.GetString_KR(3900397);

            // 레벨필요.
            BitGroup lvGroup = window.GetControlByType<BitGroup>("5281_GRP_ReqLevel");
            BitLabel lvLabel = window.GetControlByType<BitLabel>("5281_LBL_ReqLevel");

            BitGroup reqNationGroup = window.GetControlByType<BitGroup>("5281_GRP_ReqNation");
            BitLabel reqNation = window.GetControlByType<BitLabel>("5281_LBL_ReqNation");

            // 우주 개척 레벨.
            lvLabel.Text = reqLowLv.ToString() + " Lv";

            bool IsTalbetModel = false;
            if(GlobalConfig.Instance.IsMobile())
            {
                IsTalbetModel = true;
            }

            if (IsReqLV)
            {
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("레벨 조건 만족");
                }
                lvLabel.Style.normal.textColor = CSColors.GreenColor;
            }
            else
            {
                // Constraint_Text(우주개척 레벨)표시는 먼저 만족해야 한다.
                if (PlanetLv >= reqLv)
                {
                    // 완료된건 애니 효과 제거.
                    lvGroup.Style.normal.background = lvGroup.Style.active.background;

                    lvLabel.Style.normal.textColor = CSColors.BeigeColor;
                    
                }
                else
                {
                    if (pos != ProID )
                    {
                        // 일단 미션과 2가지 조건을 충족못했다면 레벨 그룹을 Disable 또는 Enable 표시.
                        lvGroup.Style.normal.background =  lvGroup.Style.onActive.background;
                        if (!IsTalbetModel)
                        {
                            lvLabel.Style.normal.textColor = CSColors.BrightRedColor;
                        }
                        else
                        {
                            reqNation.Style.normal.textColor = CSColors.BeigeColor;
                        }
                    }
                    else
                    {
                        // 완료된건 애니 효과 제거.
                        lvGroup.Style.normal.background = lvGroup.Style.active.background;
                        lvLabel.Style.normal.textColor = CSColors.BeigeColor;
                        
                    }
                    

                }
                
            }

            // 마지막 위치가 우위 or 슈라 or 초코라면 이동 가능.
           long targetpro = pos;

           if(PCcountry == GlobalVar.CONST_COUNTRY_YUI )
           {
               targetpro += 2;
           }
           else if (PCcountry == GlobalVar.CONST_COUNTRY_CHOC)
           {
               targetpro += 1;
           }

            

            // 식민지중계지가 아닌경우.
           if (GlobalVar.CONST_COUNTRY_Share != GetCountryIDtoCountryFlagID(PCcountry) || PlanetLv > 20)
           {
               reqNationGroup.Visible = false;
           }
           else
           {


               reqNation.Text = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_NAME", clearNation) + " " + StringManager.Instance.GetString_KR(3900142);


               if (clearNation > 0)
               {
                   // 미션조건 충족.
                   // 같은국가인 경우.
                   if (ProID <= targetpro )
                   {
                       reqNation.Style.normal.textColor = CSColors.BeigeColor;
                       reqNationGroup.Style.normal.background = reqNationGroup.Style.active.background;
                   }
                   else if (IsReqMission)
                   {
                       {
                           reqNation.Style.normal.textColor = CSColors.GreenColor;
                           reqNationGroup.Style.normal.background = reqNationGroup.Style.active.background;
                       }
                   }
                   else
                   {
                       reqNationGroup.Style.normal.background = reqNationGroup.Style.onActive.background;
                       if( !IsTalbetModel )
                        {
                            reqNation.Style.normal.textColor = CSColors.BrightRedColor;
                        }
                        else
                        {
                            reqNation.Style.normal.textColor = CSColors.BeigeColor;
                        }

                   }
               }
           }
        }
        #endregion

        #region 5286_WIN_WorldFarm

        public void OpenAssetUI_5286_WIN_WorldFarm(long ProID)
        {

        }
        #endregion

        #endregion



        #region 5365_WIN_Probability
        void CheckResultAdviceUI(LanvoTra.BattleWinType windType)
        {
            // 내가이기고 다 끝난경우
            if (windType == BattleWinType.Win || windType == BattleWinType.Worst || windType == BattleWinType.Lose || windType == BattleWinType.WorstLose)
            {
                long buildinglv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

                // 주성이 있고 6씹 인 경우.
                if (buildinglv > 5 && buildinglv < 60)
                {
                    SGTimer.ReserveFunctions(6.0f, "AddAdviceUI", null);
                }
            }

        }
        #endregion

        #region 5265_WIN_StarSystem
        public void StartGaugeEffectUI(float playtime)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5365_WIN_Probability");
            BitWindow window = AddGUIObject(path,0, 0);

            if (window != null)
            {
                BitGauge gauge = window.GetControlByType<BitGauge>("5365_GAU_BuildUp");
                if( gauge != null )
                {
                    gauge.Max_Value = 100.0f;
                    gauge.CurrentValue = 0.0f;
                    gauge.UpdateCurValueWithAni(0.0f, playtime, 100.0f);
                }
            }
        }

        public void DeleteGauseEffectUI()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5365_WIN_Probability");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                DeleteGUIObject(path);
            }
        }
        #endregion


        #region 5560_WIN_Nation
        public void Open_5560_WIN_Nation()
        {

            if (CSPlayer.Instance.IsSelectableCountry())
            {
                CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable = false;
                string path = UIPathInfo.Instance.GetGUIPath("GUI/NationUI/5560_WIN_Nation");
                BitWindow window = AddGUIObject(path,0, 0);

                Update5560_WIN_NationButtons(window);
            }
        }

        public void Delete_5560_WIN_Nation()
        {
            if (DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/NationUI/5560_WIN_Nation")))
            {
                CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable = true;
            }

            

        }

        void Update5560_WIN_NationButtons(BitWindow window)
        {
            if (window == null) return;

            long value = 0;
            CSCountry csCountry = CSCountryManager.Instance.FindCountry(1);
            if (csCountry != null)
            {
                csCountry.GetData((long)FindVariableType.FIN_COUNTRY_ADJUST, out value);

                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("FIN_COUNTRY_ADJUST" + value);
                }
                if (value > 0)
                {
                    window.SetVisibleControl<BitButton>("5560_BTN_YuiConstraint", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5560_BTN_YuiSelect", false);                
                    window.SetVisibleControl<BitButton>("5560_BTN_YuiConstraint", true);
                }
            }

            CSCountry choco = CSCountryManager.Instance.FindCountry(2);
            if (choco != null)
            {
                choco.GetData((long)FindVariableType.FIN_COUNTRY_ADJUST, out value);
                if (value > 0)
                {
                    window.SetVisibleControl<BitButton>("5560_BTN_ChocConstraint", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5560_BTN_ChocSelect", false);
                    window.SetVisibleControl<BitButton>("5560_BTN_ChocConstraint", true);
                }
            }

            CSCountry o = CSCountryManager.Instance.FindCountry(3);
            if (o != null)
            {
                o.GetData((long)FindVariableType.FIN_COUNTRY_ADJUST, out value);
                if (value > 0)
                {
                    window.SetVisibleControl<BitButton>("5560_BTN_OConstraint", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5560_BTN_OSelect", false);
                    window.SetVisibleControl<BitButton>("5560_BTN_OConstraint", true);
                }
            }
        }

        public void Update5560_WIN_NationButtons()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/NationUI/5560_WIN_Nation");
            Update5560_WIN_NationButtons(FindGUIWindow(path));
        }
        #endregion


        #region VassalHall
        void Add_5420_WIN_VassalHall()
        {
            long AID = CSPlayer.Instance.GetAID();
            long masterAID = CSPlayer.Instance.GetPlayerInfo(AID).MasterAID;
            string path = UIPathInfo.Instance.GetGUIPath("GUI/VassalHallUI/5420_WIN_VassalHall");
            BitWindow window = AddGUIObjectWithoutUpdate(path);
            window.SetHidableControl<BitGroup>("5420_GRP_LordInfo", false);
            window.SetHidableControl<BitGroup>("5420_GRP_LordNon", false);

            if (masterAID > 0)
            {
                window.SetHidableControl<BitGroup>("5420_GRP_LordInfo", true);
            }
            else
            {
                window.SetHidableControl<BitGroup>("5420_GRP_LordNon", true);
            }

            // 명예.
            UpdateContents(window, (long)PlayerDataType.FIN_PC_HONOR, AID);

            if (GlobalConfig.Instance.IsMobage)
            {
                window.SetHidableControl<BitButton>("5420_BTN_LordBribeReceipt", false);
            }
            CSPlayer.Instance.RequestOtherUserinfo(CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_CITY, masterAID);
        }

        void Update_5420_TXT_VassalLst(BitTextureTable table)
        {
            List<long> VassalList = CSPlayer.Instance.GetPlayerInfo(0).GetMyCourtierList();
            if (VassalList == null) return;

            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("VassalList.Count = " + VassalList.Count);
            }

            table.InitDataWithoutDelete();

            for (int i = 0; i < VassalList.Count; ++i)
            {
                long AID = VassalList[i];
                if (AID > 0)
                {
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("AID = " + AID);
                    }
                    table.AddData(i, null, AID, SortingDataType.SDT_Normal, true);

                }
            }
            table.PossibleCount = VassalList.Count;
            table.ReMakeTable();
        }
        #endregion
        // 유물게임 관련코드

        #region CollectUI

        void Open5421_WIN_Halidom()
        {
            // 유물 윈도우를 다시눌러도 꺼지게.
            


            string path = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                window = AddGUIObject(path,0, 0);
                window.SetSelectedGridGroupDefaultKeyValue("5421_LST_HalidomList", GlobalVar.NonSelectedValue);
            }
            else
            {
                DeleteGUIObject(window);
            }
        }

        public void Update5421_WIN_Halidom()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom");
            BitWindow window = FindGUIWindow(path);
            if (window == null) return;

            long list_value = window.GetSelectedGridGroupValue("5421_LST_HalidomList");
            UpdateContentsGroup(window, "5421_GRP_HalidomList", 0, 0);

            window.SetSelectedGridGroupDefaultKeyValue("5421_LST_HalidomList", list_value);
        }

        public void UpdateReturnHalidomBox(long ItemID)
        {
            // 돌려받은게 아니라면 NOP
            if (!CheckHalidomItem(ItemID)) return;

            string path = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                BitBox swapItemBox = window.GetControlByType<BitBox>("5421_BOX_SwapBox_1");
                if (swapItemBox != null)
                {
                   string icon = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", ItemID);
                   swapItemBox.SetImage(ImgFactory.LoadImage("Img/" + icon));
                }
            }
        }

        public List<long> GetHalidomList()
        {
            List<long> ResultList = new List<long>();

            List<string> KeyList = CSVDataParser.Instance.GetCSVTable("HalidomSet").GetKeyList();
            for (int i = 0, count = KeyList.Count; i < count; ++i)
            {
                long ID = CSVStream.GetInt(KeyList[i]);
                ResultList.Add(ID);
            }
            KeyList = null;
            ResultList.Sort(); // 오름 차순으로 정렬.
            return ResultList;
        }

        public void OnClickHalidomSetList(BitWindow window, long halidomSetID)
        {
            UpdateContentsGroup(window, "5421_GRP_HalidomInfo", CONST_HALIDOM_INFO_TYPE, halidomSetID);

            // 완성여부에 따라 찾기, 맞추기 버튼 변환.
            UpdateHalidomSearchBtn(window);
        }

        void UpdateHalidomSearchBtn(BitWindow window)
        {
            if (window == null) return;

            long halidomSetID = window.GetSelectedGridGroupValue("5421_LST_HalidomList");

            // 미리 비활성 시킨다.
            window.SetHidableControl<BitButton>("5421_BTN_Search", false);

            if (halidomSetID >= 0)
            {
                long halidomCount = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetHalidomSetCount(halidomSetID);

                if (halidomCount == GlobalVar.CONST_MAX_BALLIDOMCOUNT)
                {
                    window.SetEnableControl<BitButton>("5421_BTN_Gain", true);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5421_BTN_Gain", false);
                }
            }
        }

        public void UpdateHalidomSearchBtn()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                UpdateHalidomSearchBtn(window);
            }
        }

        public void OnClickHalidomTable(long halidomID)
        {
            if(CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("클릭 했다 할리덤을");
            }
        }

        public void Update_5421_TXT_HalidomSet(BitTextureTable table, long halidomSetID)
        {
            // halidomSetID가 0이거나 0보다 작은경우는 NOP
            if (halidomSetID > 0)
            {
                List<long> halidomSetList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetHalidomSetList(halidomSetID);
                
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("halidomSetID = " + halidomSetID + " halidomSetList.Count " + halidomSetList.Count);
                }
                

                table.InitDataWithoutDelete();

                int index = 0;
                int count = halidomSetList.Count;
                long realID = halidomSetID + 1;

                // 우선 테이블을 만든다.
                for (int i = 0; i < GlobalVar.CONST_MAX_BALLIDOMCOUNT; ++i)
                {
                    long id = 0;
                    // 파싱 예정 테이블이 비었고 id값이 연결될 테이블칸이 존재한다면..
                    if (index < count && i+1 == (halidomSetList[index] % halidomSetID))
                    {
                        id = halidomSetList[index];
                        ++index;
                    }

                    table.AddData(i, null, realID, id, 0, 0, SortingDataType.SDT_Normal, true);
                    ++realID;
                }
                table.ReMakeTable();
            }
        }

        public void RequestBuyHalidom(long halidomID)
        {
            long aid = CSPlayer.Instance.GetAID();

            // 할리덤 구매 요청.
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_WANT_ITEM, VarOwnerType.CommandOwnerType, aid);
        }

        public void RequestMixHalidom(long halidomSetID)
        {
            long aid = CSPlayer.Instance.GetAID();

            // 조각맞추기 요청.
            CSGameConnector.Instance.SendVarOne((long)UserVariableType.PUVT_MIX_SERCH_HALIDOM_SET, halidomSetID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_HALIDOM_COMPLETE, VarOwnerType.CommandOwnerType, aid);
            
        }

        public void RequestSearchHalidom(long halidomID)
        {
            long aid = CSPlayer.Instance.GetAID();

            // 화랑수 찾기 시도.
            CSGameConnector.Instance.SendVarOne((long)UserVariableType.PUVT_MIX_SERCH_HALIDOM_SET, halidomID, VarOwnerType.DataVarValueList, aid);

            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_WANT_HALIDOM, VarOwnerType.CommandOwnerType, aid);
            
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("UpdateHalidomSearchBtn(0) 찾아 달라고 요청 했다. halidomID = " + halidomID);
            }
            UpdateHalidomSearchBtn();
        }

        #endregion

        #region 5335_WIN_DayEvent

        string GetEventCompensation(long order)
        {
            string str;
            PresentReturnInfo info = CSPlayer.Instance.FindPresentReturnInfo(order);
            switch ((long)info.Type)
            {
                case (long)PresentReturnType.PRT_MONEY:
    		        str = StringManager.Instance.GetString_KR(3900475) + "{N}";
                    str += CSUtils.Instance.GetString_Currency(info.Val_1);				
    			    return str;
    		    case (long)PresentReturnType.PRT_SILVER:
    				if(info.Val_1 <= 1)
    				    return string.Empty;
    		        str = StringManager.Instance.GetString_KR(3900054) + "{N}";
                    str += CSUtils.Instance.GetString_Currency(info.Val_1);
    			    return str;
    		    case (long)PresentReturnType.PRT_POWER:
    		        str = StringManager.Instance.GetString_KR(3900185) + "{N}";
                    str += CSUtils.Instance.GetString_Currency(info.Val_1);
    			    return str;
    		    case (long)PresentReturnType.PRT_ORDER:
    		        str = StringManager.Instance.GetString_KR(3900186) + "{N}";
                    str += CSUtils.Instance.GetString_Currency(info.Val_1);
    			    return str;
    		    case (long)PresentReturnType.PRT_ITEM:
                    str = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", info.Val_1);
                    if (CSItemBasicInfo.Instance.IsOverlapItemCounts(info.Val_1) && info.Val_2 > 0)
                    {
                        str += "{N}" + info.Val_2 + StringManager.Instance.GetString_KR(3900166);
                    }
    			    return str;
    		    case (long)PresentReturnType.PRT_COIN:
    		        str = StringManager.Instance.GetString_KR(3900187);
                    str += CSUtils.Instance.GetString_Currency(info.Val_1);
    			    return str;
    		    default:
    			    return string.Empty;
    	    }	
        }

        string GetEventIconPath(long order)
        {
            PresentReturnInfo info = CSPlayer.Instance.FindPresentReturnInfo(order);
            switch ((long)info.Type)
            {
                case (long)PresentReturnType.PRT_MONEY:
                    return "CompulsoryImg/Icon/Icon_64_Check";
                case (long)PresentReturnType.PRT_SILVER:
                    if (info.Val_1 <= 1)
                    {
                        return "CompulsoryImg/UI/Box_Lock_01";
                    }
                    return "CompulsoryImg/Icon/Icon_64_Silver";
                case (long)PresentReturnType.PRT_POWER:
                    return "CompulsoryImg/Icon/Icon_64_Food";
                case (long)PresentReturnType.PRT_ORDER:
                    return "CompulsoryImg/Icon/Icon_64_Order";
                case (long)PresentReturnType.PRT_ITEM:
                    return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", info.Val_1);
                case (long)PresentReturnType.PRT_COIN:
                    return "CompulsoryImg/Icon/Icon_64_Iron";
                default:
                    return string.Empty;
            }	
        }

        public void Update_5335_TXT_DayEventList(BitTextureTable table)
        {
            List<PresentReturnInfo> list = CSPlayer.Instance.GetReturnInfoList();

            table.InitDataWithoutDelete();

            int total = list.Count;
            for (int i = 0; i < total; ++i)
            {
                PresentReturnInfo info = list[i];
                // PresentReturnInfo CSwd_Present_Return 참조
                table.AddData(i, null, info.Order, SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();

            BitWindow window = GetWindow(table);
            if (window != null)
            {
                int addHeight = window.Style.margin.top + window.Style.margin.bottom*(total/7 - 1);
                window.ForceSetSize(window.Position.width, addHeight);
            }
        }

        #endregion

        public void OnReceiveCoupon(long result)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/5584_WIN_Coupon");
            DeleteGUIObject(path);

    	    switch (result)
    	    {
                case (long)CouponResultLabelType.CRL_SUCCESS:
                case (long)CouponResultLabelType.CRL_SUCCESS + 1:
                case (long)CouponResultLabelType.CRL_SUCCESS + 2:
                    break;
                case (long)CouponResultLabelType.CRL_FAIL:
                    Delete_5609_WIN_Coupon();
                    break;
                case (long)CouponResultLabelType.CRL_FAIL + 1:			
                case (long)CouponResultLabelType.CRL_FAIL + 2:
                case (long)CouponResultLabelType.CRL_ERROR	:
                default:
                    break;
    	    }
        }

        #region 5312_5313 WIN_ConquestReady

        public void RequestAttackOrder(BitWindow window)
        {
            if(window == null)
            {
                return;
            }

            long occupationLackType, arg1, arg2, arg3;
            window.Param.GetValue(out occupationLackType, out arg1, out arg2, out arg3);

            // 보급을 요청하는 쪽에서 정의하는 타입.
            if (occupationLackType == GlobalVar.CONST_LACKTROOPS_SCENARIO)
            {
                GoToWarOnScenario(arg1, arg2);
            }        
            else if(occupationLackType == GlobalVar.CONST_LACKTROOPS_RESOURCE)
            {
                CSGameConnector.Instance.RequestOccupation(arg1, arg2, arg3, CSCurLocalMapInfo.Instance.LastRequestProID);
            }
            else if(occupationLackType == GlobalVar.CONST_LACKTROOPS_USERRESOURCE)
            {
                CSGameConnector.Instance.RequestRefreshResource(CSCurLocalMapInfo.Instance.LastRequestProID, arg1, arg2, arg3);
                // 1초 후에 Occupation 타입 진행 요청
                SGTimer.ReserveFunctions(1.0f, "ReRequestOccupation", CSPlayer.Hash("ResourceType", arg1, "Floor", arg2,  "SubIndex", arg3, "LastRequestProID", CSCurLocalMapInfo.Instance.LastRequestProID));
            }
            else if(occupationLackType == GlobalVar.CONST_LACKTROOPS_USERATTACK)
            {
                CSGameConnector.Instance.RequestOccupation(arg1, arg2, arg3, CSCurLocalMapInfo.Instance.LastRequestProID);            
            }
            else if (occupationLackType == GlobalVar.CONST_LACKTROOPS_COMPETE)
            {
                CSGameConnector.Instance.AttackCompeteTarget(arg1, arg2);
            }
            else if (occupationLackType == GlobalVar.CONST_LACKTROOPS_MAILUSERATTACK)
            {
                RequestAttackPopularWar(arg1);
            }
            else if (occupationLackType == GlobalVar.CONST_LACKTROOPS_SUBJECTUSERATTACK)
            {
                //좌표공격시 planettype(1), floor, pos
                //기지공격시 uid, floor, pos
                CSGameConnector.Instance.RequestOccupation(1, arg1, arg2, arg3);
            }
        }

        #endregion

        #region 5106_WIN_Event

        // 이벤트 효과
        public void Update_5106_BOX_EvemtEffect(bool isEnable)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event");

            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                return;
            }

            window.SetPalyBitAniBox<BitAniBox>("5106_BOX_EvemtEffect", isEnable);
        }

        public void Update_6003_BOX_RewardEffect(bool isEnable)
        {
            // 6003_WIN_Guide
            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide");

            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                return;
            }

            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("6003_BOX_RewardEffect " + isEnable.ToString());
            }

            window.SetPalyBitAniBox<BitAniBox>("6003_BOX_RewardEffect", isEnable);
        }

        #endregion

        #region 5593, 5594, 5595

        void Init_RecommendCompenstionList()
        {
            // (비버 사장) 소개인 추천창의 지급리스트에 6종류 Item저장.
            m_CompenIntrodList.Add(53065); // 비버 사장
            m_CompenIntrodList.Add(53066); // 비버 사장
            m_CompenIntrodList.Add(53067); // 비버 사장
            m_CompenIntrodList.Add(53068); // 비버 사장
            m_CompenIntrodList.Add(53069); // 비버 사장
            m_CompenIntrodList.Add(53070); // 비버 사장

            // (비버 자필 편지) 피추천인 추천창의 수령리스트에 6종류 Item저장.
            m_CompensRecommList.Add(53059); // 비버 자필 편지
            m_CompensRecommList.Add(53060); // 비버 자필 편지
            m_CompensRecommList.Add(53061); // 비버 자필 편지
            m_CompensRecommList.Add(53062); // 비버 자필 편지
            m_CompensRecommList.Add(53063); // 비버 자필 편지
            m_CompensRecommList.Add(53064); // 비버 자필 편지
        }

        // 5593_WIN_Recommend의 CSV Col
        long GetRecommendCompenstionItemLevel(long itemID)
        {
            // 비버 사장, 비버 자필 편지 구분없이 Level15에 할당된 추천 아이템.
            if (itemID == 53065 || itemID == 53059)
            {
                return 15;
            }
            // 비버 사장, 비버 자필 편지 구분없이 Level50에 할당된 추천 아이템.
            else if (itemID == 53066 || itemID == 53060)
            {
                return 50;
            }
            // 비버 사장, 비버 자필 편지 구분없이 Level80에 할당된 추천 아이템.
            else if (itemID == 53067 || itemID == 53061)
            {
                return 80;
            }
            // 비버 사장, 비버 자필 편지 구분없이 Level100에 할당된 추천 아이템.
            else if (itemID == 53068 || itemID == 53062)
            {
                return 100;
            }
            // 비버 사장, 비버 자필 편지 구분없이 Level120에 할당된 추천 아이템.
            else if (itemID == 53069 || itemID == 53063)
            {
                return 120;
            }
            // 비버 사장, 비버 자필 편지 구분없이 Level140에 할당된 추천 아이템.
            else if (itemID == 53070 || itemID == 53064)
            {
                return 140;
            }
            return 0;
        }

        public void Open_5593_WIN_Recommend()
        {
            long FIN_Pc_Recommand_AID = GetPlayerInfo().GetPlayerData(0, (long)PlayerDataType.FIN_PC_RECOMMAND_AID);
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend");
                BitWindow window = FindGUIWindow(path);
                if (window == null)
                {
                    window = AddGUIObject(path, CSPlayer.Instance.GetAID(), FIN_Pc_Recommand_AID);
                }
                else
                {
                    window.SetVisibleControl<BitGroup>("5593_GRP_Compensation", true);
                    window.SetVisibleControl<BitGroup>("5593_GRP_Introduction", true);
                    window.SetVisibleControl<BitGroup>("5593_GRP_Recommend", true);
                    UpdateContents(window, CSPlayer.Instance.GetAID(), FIN_Pc_Recommand_AID);
                }
                Update_5593_WIN_Recommend(window, FIN_Pc_Recommand_AID);
            }
        }

        public void Delete_5593_WIN_Recommend()
        {
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend");
                DeleteGUIObject(path);
            }
        }

        void Update_5593_WIN_Recommend(BitWindow window, long fin_Pc_Recommand_AID)
        {
            if (window == null)
            {
                return;
            }

            {
                long FIN_Level = GetPlayerData(0, (long)UserVariableType.FIN_LEVEL);
                if (fin_Pc_Recommand_AID > 0)
                {
                    window.SetVisibleControl<BitGroup>("5593_GRP_IntrodImPossible", false);
                    window.SetVisibleControl<BitGroup>("5593_GRP_IntrodPossible", false);
                }
                else if (FIN_Level > 140)
                {
                    window.SetVisibleControl<BitGroup>("5593_GRP_IntrodComplete", false);
                    window.SetVisibleControl<BitGroup>("5593_GRP_IntrodPossible", false);
                }
                else // 소개인 추천 가능.
                {
                    window.SetVisibleControl<BitGroup>("5593_GRP_IntrodComplete", false);
                    window.SetVisibleControl<BitGroup>("5593_GRP_IntrodImPossible", false);
                }

                // (추천인 보상) 소개한 유저가 있으면 Group 비활성화. - 피추천인.
                if (CSPlayer.Instance.GetRecommenderListCount() > 0)
                {
                    window.SetVisibleControl<BitGroup>("5593_GRP_RecommDefault", false);
                }
                else // 소개인 추천 가능.
                {
                    window.SetVisibleControl<BitGroup>("5593_GRP_RecommUser", false);
                }

            }
        }

        public void Update_5593_TXT_CompenIntrodList(BitTextureTable table)
        {
            // Table 전부 초기화.        
            table.InitDataWithoutDelete();

            // 비버 사장 - 소개인 추천창의 지급리스트에 6종류 Item저장.
            for (int i = 0; i < m_CompenIntrodList.Count; ++i)
            {
                long ItemID = m_CompenIntrodList[i];
                table.AddData(i, null, ItemID, SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        public void Update_5593_TXT_CompensRecommList(BitTextureTable table)
        {
            // Table 전부 초기화.        
            table.InitDataWithoutDelete();


            // 비버 자필 편지 - 피추천인 추천창의 수령리스트에 6종류 Item저장.
            for (int i = 0; i < m_CompensRecommList.Count; ++i)
            {
                long ItemID = m_CompensRecommList[i];
                table.AddData(i, null, ItemID, SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        public void Update_5593_TXT_RecommUserList(BitTextureTable table)
        {
            BitWindow window = GetWindow(table);

            if (window == null)
            {
                return;
            }

            List<long> RecommUserList = CSPlayer.Instance.GetRecommenderList();
            // Table 전부 초기화.        
            table.InitDataWithoutDelete();
            // 피추천인 5개중 추천자 현황.
            int eIndex = RecommUserList.Count;
            int dataCount = eIndex + 6;
            if (eIndex < 1)
            {
                dataCount += 1;
            }

            for (int i = 0; i < eIndex; ++i)
            {
                long UserID = RecommUserList[i];
                table.AddData(i, null, UserID, SortingDataType.SDT_Normal, true);
            }
            for (int i = eIndex; i < dataCount; ++i)
            {
                table.AddData(i, null, 0, SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();

            // (비버 자필 편지) max 수령하였기에 피추천인의 인원이 추가로 생기지 않음.
            BitLabel recommCount = window.GetControlByType<BitLabel>("5593_LBL_RecommenderCount");
            if (recommCount != null)
            {
                UpdateContentsControl(recommCount, null, 0, 0);
            }
        }
        #endregion

        #region 5594_WIN_RecommendName

        void Open_5594_WIN_RecommendName()
        {
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5594_WIN_RecommendName");
                BitWindow window = FindGUIWindow(path);
                if (window == null)
                {
                    window = AddGUIObject(path,0, 0);
                }
                else
                {
                    Delete_5594_WIN_RecommendName();
                }
            }
        }
        #endregion
    }
}
