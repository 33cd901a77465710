/*
 * A Unity singleton view that stages the battle on screen. Init fills TroopActionClasses with one
 * IBattleAction per TroopType. Each OnView override first runs the base BattleView step. It then
 * looks up the skill's ASK_RANGETYPE and forwards the message to the matching action, which may
 * overwrite the time the base reported. The class also shows the start and end banners, arms
 * tutorial scripts through SGTimer, and toggles season and weather objects on the loaded
 * background. It keeps a name-keyed table of effect objects, which it removes either at once or
 * after a delay through a scheduled "DeleteEffectInBattle" call.
 */
using System.Collections;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using BattleAction;

/// <summary>
/// 세피로스의 OnView를 제공하는 클래스.
/// 전투 화면 연출만 담당한다.
/// 단에는 각 스킬별 공격방식에 대한 연출 예가 있다.(S_Skill Type별 Effect)
/// </summary>
public class BattleViewForDesign : BattleView
{

    private static BattleViewForDesign _instance;

    /// <summary>
    /// Keys are the int values of TroopType and values are the IBattleAction objects built in Init.
    /// </summary>
    private Hashtable TroopActionClasses = new Hashtable();
    /// <summary>
    /// Maps an effect name or converted path to its live GameObject. A key is filled through
    /// AddEffect and emptied by DeleteEffect(string) or ClearAllEffects.
    /// </summary>
    private Hashtable EffectHT = new Hashtable();

    public BattleViewForDesign()
    {
    }

    /// <summary>
    /// Looks for an existing component in the scene first and creates a new GameObject only if
    /// there is none.
    /// </summary>
    public static new BattleViewForDesign Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BattleViewForDesign>();
                if (_instance == null)
                {
                    _instance = (new GameObject("BattleViewForDesign")).AddComponent<BattleViewForDesign>();
                }
                // Init runs only in the branch where _instance was null. Hashtable.Add throws on a
                // duplicate key, so each key is added once for each cached instance.
                _instance.Init();

            }
            return _instance;
        }
    }

    void Init()
    {
        TroopActionClasses.Add((int)TroopType.myself, new BattleActionForMySelf());
        TroopActionClasses.Add((int)TroopType.myTeamMem, new BattleActionForMyTeamMember());
        TroopActionClasses.Add((int)TroopType.myteam, new BattleActionForMyTeam());
        TroopActionClasses.Add((int)TroopType.shortMelee, new BattleActionForShort());
        TroopActionClasses.Add((int)TroopType.shortRow, new BattleActionForRow());
        TroopActionClasses.Add((int)TroopType.shortCol, new BattleActionForColumn());
        TroopActionClasses.Add((int)TroopType.shortAll, new BattleActionForShortAll());
        TroopActionClasses.Add((int)TroopType.longRange, new BattleActionForLong());
        TroopActionClasses.Add((int)TroopType.longRow, new BattleActionForLongRow());
        TroopActionClasses.Add((int)TroopType.longCol, new BattleActionForLongColumn());
        TroopActionClasses.Add((int)TroopType.longAll, new BattleActionForLongAll());
    }

    /// <summary>
    /// Returns null when the range type has no entry. Every caller checks for null and then simply
    /// keeps the time set by the base step.
    /// </summary>
    IBattleAction GetBattleAction(long SkillID)
    {
        long lVal = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_RANGETYPE", SkillID);
        // The CSV value is a long but the table keys are ints. Without this narrowing, the boxed
        // long would never equal a stored int key.
        int nVal = (int)lVal;
        if (TroopActionClasses.Contains(nVal))
        {
            return TroopActionClasses[nVal] as IBattleAction;
        }

        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("CriticalError 없는 타입임. 스킬 아이디: " + SkillID.ToString());

        return null;
    }

    bool _isMasterofOtherUser;
    public bool IsMasterofOtherUser
    {
        get { return _isMasterofOtherUser; }
        set { _isMasterofOtherUser = value; }
    }

    public void OnBattleStart()
    {
        // The banner's life is 2.5 times the speed factor; with a factor of 2 it stays 5 seconds.
        // The same value is passed to the tutorial check as its start time.
        float time = 2.5f * CSBattleObjectMgr.Instance.BattleAccParameter;
        if (!GlobalConfig.IsSmartPhone())
        {
            string EffectPath = "CompulsoryEffect/BattleStart/BattleStart";
            // Outside smartphones, the start effect is centered horizontally 244 units below the
            // top edge. It is then scheduled for removal after the same scaled time.
            CSCharacterObjectInfoManager.Instance.ShowEffect(EffectPath, MainScreenController.DefaultXResolution / 2, MainScreenController.DefaultYResolution - 244, -5);
            Instance.DeleteEffect(EffectPath, time);
        }
        else
        {
            CSCameraManager.Instance.MCam.InitMainCameraPosition();
            CSCameraManager.Instance.MCam.InitMainCameraSize();
        }

        ServerType eServerType = GlobalConfig.Instance.GetServerType();
        if (eServerType == ServerType.CHINA)
        {
            float imageScale = 0.6f;
            string image = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/Battle_Start_Vs_text");
            int xScale = 190;
            // Swaps in the lord banner with its own width. Halving the leftover width centres the
            // image: with a 1280 wide screen, 190 gives x = 545.
            if (IsMasterofOtherUser)
            {
                image = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/Battle_Start_Lord_top");
                xScale = 253;
            }

            GameObject imageObj = ResourceMgr.Instance.AllocImage(null, image, (MainScreenController.DefaultXResolution - xScale) / 2, 110, 10, 0, 0, false, imageScale);
            if (imageObj != null)
            {
                float sec = 2.7f * CSBattleObjectMgr.Instance.BattleAccParameter;
                // Only this server type also slides the banner during its first 0.1 seconds. Both
                // branches snap the scale to 0.4 and then grow it after 0.1 seconds.
                iTween.MoveTo(imageObj, iTween.Hash("x", 0f, "y", 26f, "time", 0.1f));
                iTween.ScaleTo(imageObj, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0f));
                iTween.ScaleTo(imageObj, iTween.Hash("x", 0.8f, "y", 0.8f, "delay", 0.1f, "time", 1f));

                Destroy(imageObj, sec);
            }
        }
        else
        {
            float imageScale = 0.6f;
            string image = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/Battle_Start_Vs_text");
            int xScale = 190;
            float dScale = 1.4f;
            if (IsMasterofOtherUser)
            {
                image = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/Battle_Start_Lord_top");
                xScale = 253;
                // The lord banner grows to 0.8 here, while the text banner grows to 1.4.
                dScale = 0.8f;
            }

            GameObject imageObj = ResourceMgr.Instance.AllocImage(null, image, (MainScreenController.DefaultXResolution - xScale) / 2, 110, 10, 0, 0, false, imageScale);
            if (imageObj != null)
            {
                float sec = 2.7f * CSBattleObjectMgr.Instance.BattleAccParameter;
                iTween.ScaleTo(imageObj, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0f));
                iTween.ScaleTo(imageObj, iTween.Hash("x", dScale, "y", dScale, "delay", 0.1f, "time", 1f));

                Destroy(imageObj, sec);
            }
        }

        // The flag is cleared once used, so it affects only the next battle start. It has to be
        // set again before each later battle.
        IsMasterofOtherUser = false;
        CSBattleObjectMgr.Instance.IsDocWuWinForTutorial = false;

        CheckBattleTutorials(time);

        StartCoroutine(CSBattleObjectMgr.Instance.StartUpdateASPE());

        // These values are set after the tutorials are armed and the ASPE coroutine has started.
        // The turn counter starts from 0 each battle.
        CSBattleObjectMgr.Instance.IsBattleStarted = true;
        CSBattleObjectMgr.Instance.CurbattleTurn = 0;
    }

    /// <summary>
    /// Arms one of two tutorial scripts when the saved tutorial troop ID matches. Either match also
    /// blocks battle mouse input and locks the entrust toggle.
    /// </summary>
    private void CheckBattleTutorials(float StartEffectTime)
    {
        long nExceptedTroopsID = 0;
        CSBattleObjectMgr.Instance.GetVarValue((int)VAR_GLOBAL_SAVED_SLOT.STRENGTHENING_TUTORIAL_PRETROOPSID, out nExceptedTroopsID);

        bool bDelUnlockBtn = false;
        //도끼병 전투튜토리얼의 재생 설정
        if (nExceptedTroopsID == GlobalVar.CONST_TUTORIAL_TROOPSID_01)
        {
            CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = true;
            // StartEffectTime already includes the speed factor, and the sum is scaled again. A
            // factor of 1 fires at 4.0 seconds; a factor of 0.5 fires at (1.25 + 1.5) × 0.5 =
            // 1.375.
            SGTimer.ReserveFunctions((StartEffectTime + 1.5f) * CSBattleObjectMgr.Instance.BattleAccParameter, "CallESS", CSPlayer.Hash("ESSName", "TPhase_dongTak"));
            bDelUnlockBtn = true;
        }
        //동탁군 도끼->활 변경 튜토리얼의 재생 설정
        else if (nExceptedTroopsID == GlobalVar.CONST_TUTORIAL_TROOPSID_02)
        {
            bDelUnlockBtn = true;
            CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = true;
            SGTimer.ReserveFunctions((StartEffectTime + 1.5f) * CSBattleObjectMgr.Instance.BattleAccParameter, "CallESS", CSPlayer.Hash("ESSName", "TPhase_dongTak2"));
        }

        if (bDelUnlockBtn == true)
        {
            //도끼병에서 활로 변경하는 부분의 튜토리얼일 경우 Unlock버튼이 보이지 않도록 처리
            string windowName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfo");
            BitWindow bWin = MelbeTra.GUIManager.Instance.FindGUIWindow(windowName);
            if (bWin != null)
            {
                BitToggle unlockToggle = bWin.GetControlByType<BitToggle>("WIN_TGL_Entrust");
                if (unlockToggle != null)
                {
                    // Shows the focused background as the disabled look before disabling the
                    // toggle.
                    unlockToggle.SetDisableImage(unlockToggle.Style.onFocused.background);
                    unlockToggle.Enabled = false;
                }
            }
        }
    }

    public void ShowSuccessFlagwarEffect()
    {
        string EffectPath = "CompulsoryEffect_Kor/gawar/gawar_success";
        CSCharacterObjectInfoManager.Instance.ShowEffect(EffectPath, MainScreenController.DefaultXResolution / 2, MainScreenController.DefaultYResolution - 400, -5);
        // This path is passed raw, while the fail effect goes through GetGUIPath first. In both
        // cases DeleteEffect adds the "Effect/" prefix before the lookup.
        Instance.DeleteEffect(EffectPath, 4.0f);
    }

    public void ShowFailFlagwarEffect()
    {
        string EffectPath = UIPathInfo.Instance.GetGUIPath("CompulsoryEffect_Kor/gawar/gawar_fail");
        CSCharacterObjectInfoManager.Instance.ShowEffect(EffectPath, MainScreenController.DefaultXResolution / 2, MainScreenController.DefaultYResolution - 400, -5);
        Instance.DeleteEffect(EffectPath, 2.0f);
    }

    public void ShowWinEffect()
    {
        float time = 2f * CSBattleObjectMgr.Instance.BattleAccParameter;
        string EffectPath = "CompulsoryEffect/BattleWin/BattleWin";
        CSCharacterObjectInfoManager.Instance.ShowEffect(EffectPath, MainScreenController.DefaultXResolution / 2, MainScreenController.DefaultYResolution - 244, -5);
        Instance.DeleteEffect(EffectPath, time);

        float imaTime = 1f;
        string idleFonts = UIPathInfo.Instance.GetGUIPath("Effect/CompulsoryEffect_Kor/Materials/Battle/PIC_Win");
        UnityEngine.GameObject imageObj = ResourceMgr.Instance.AllocImage(null, idleFonts, (MainScreenController.DefaultXResolution - 240) / 2, 60, 10, 0, 0, false, imaTime);
        // The win picture is enlarged by 1.4. It is destroyed after the same scaled time as the
        // win effect.
        imageObj.transform.localScale *= 1.4f;
        Destroy(imageObj, time);
    }

    public void ShowLoseEffect()
    {
        string EffectPath = UIPathInfo.Instance.GetGUIPath("CompulsoryEffect_Kor/BattleLose/BattleLose");
        CSCharacterObjectInfoManager.Instance.ShowEffect(EffectPath, MainScreenController.DefaultXResolution / 2, MainScreenController.DefaultYResolution - 244, -5);
        Instance.DeleteEffect(EffectPath, 2.0f);
    }

    /// <summary>
    /// A winner value of 1 shows the win effects and 2 shows the loss effect. Any other value runs
    /// the cleanup but shows neither.
    /// </summary>
    public void OnEndBattle(long winner)
    {
        // Clearing the flag first marks the battle as over before the sprites, buffs, sound and
        // camera are reset.
        CSBattleObjectMgr.Instance.IsBattleStarted = false; // 전투 끝나는 시점에 수정되도록 함.

        CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.LeftCommanderID);
        CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.RightCommanderID);

        ResourceMgr.Instance.FreeLoadBattleBuffObj();

        Instance.DeleteLastMoveEffectSound();
        CSSoundController.Instance.EndBGM();

        CSCameraManager.Instance.MCam.SetMainCamPosCenter();
        
        if (winner == 1)
        {
            ShowWinEffect();
        }
        else if (winner == 2)
        {
            ShowLoseEffect();
        }
        
        CSPlayer.Instance.ResetOtherAINationInfoInMyNation();
    }

    /// <summary>
    /// Starts from the rain path. Season 1 picks peach particles, 3 picks leaves and 4 picks snow,
    /// and every other value keeps the rain path.
    /// </summary>
    public string GetSeasonPath()
    {
        string path = UIPathInfo.Instance.GetGUIPath("StartView/TitleSky/FXRain/FXRain");

        long nVal = 0;
        GlobalInfo.Instance.GetData((int)Global_SavedSlot.SEASON_TYPE, out nVal);

        if (nVal == 1)//가을
        {
            path = "Environment/PeachParticles/PeachPS";
        }
        else if (nVal == 3)//겨울
        {
            path = "Environment/LeavesParticles/LeavePS";
        }
        else if (nVal == 4)//눈
        {
            path = "Background/Snow/Snow";
        }
        else
        {
            //봄, 여름은 하드코딩된 것을 그대로씀
        }

        return path;
    }

    /// <summary>
    /// Unlike GetSeasonPath, only season 4 changes the result; every other season gives the rain
    /// effect.
    /// </summary>
    public string GetWeatherPath()
    {
        string path = UIPathInfo.Instance.GetGUIPath("StartView/TitleSky/FXRain/FXRain");//날씨

        long nVal = 0;
        GlobalInfo.Instance.GetData((int)Global_SavedSlot.SEASON_TYPE, out nVal);


        if (nVal == 4)//눈
        {
            path = "Background/Snow/Snow";
        }

        return path;
    }

    /// <summary>
    /// Turning on creates the effect only if FindEffect finds none, so repeated calls create
    /// nothing more. Turning off schedules the removal with no delay.
    /// </summary>
    public void OnShowWeatherEffect(bool turnOn, string EffectPath)
    {
        if (turnOn)
        {
            GameObject effect = FindEffect(EffectPath);
            if (effect == null)
            {
                effect = MakeEffect(EffectPath);
            }
        }
        else if (!turnOn)
        {
            GameObject effect = FindEffect(EffectPath);
            if (effect != null)
            {
                DeleteEffect(EffectPath, 0f);
            }
        }
    }

    public void OnShowBattleWeather(bool isShow)
    {
        // Before the background exists, a show request is retried after 2 seconds through the
        // timer, and a hide request is dropped.
        if (CSBattleObjectMgr.Instance.BackgroundGO == null)
        {
            if (isShow)
                SGTimer.ReserveFunctions(2.0f, "StartShowBattleWeather", null);

            return;
        }

        //배경에 날씨관련 셋팅을 직접 처리함.
        string RainSet = "RainSet";//날씨

        string RainFog = "RainFog";
        long nVal = 0;
        GlobalInfo.Instance.GetData((int)Global_SavedSlot.SEASON_TYPE, out nVal);

        // Season 4 switches both the set and its fog child to their snow names. Every other season
        // uses the rain objects.
        if (nVal == 4)//눈
        {
            RainSet = "SnowSet";

            RainFog = "SnowFog";
        }

        Transform Rain = CSBattleObjectMgr.Instance.BackgroundGO.transform.Find(RainSet);
        Transform Clear = CSBattleObjectMgr.Instance.BackgroundGO.transform.Find("ClearSet");

        if (Rain != null && Clear != null)
        {
            // The weather set and ClearSet are always in opposite states, and only when both
            // children exist.
            Rain.transform.gameObject.SetActive(isShow);
            Clear.transform.gameObject.SetActive(!isShow);

            //안개는 제외한다. //모바일에서의 경우만
            if (GlobalConfig.Instance.IsMobile())
            {
                Rain.Find(RainFog).gameObject.SetActive(false);
            }
        }

        Transform DLightObj = CSBattleObjectMgr.Instance.BackgroundGO.transform.Find("DLight_01");
        if (DLightObj != null)
        {
            SGFieldLightEffect FLE = (SGFieldLightEffect)DLightObj.GetComponent(typeof(SGFieldLightEffect));
            if (FLE != null)
            {
                // The field light is turned on only while the weather set is hidden.
                FLE.ShowLight(!isShow);
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    //연출실행부분
    /////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
    {
        // The base sets time first. A matched action then overwrites it, and an unknown range type
        // keeps the base value.
        base.OnViewAttacked(lmsg, out time);

        long nAMT = lmsg.GetIntPar("Amount");
        // A negative amount plays death effects on both the target and the attacker.
        if (nAMT < 0)//타겟이 모각드인 경우만
        {
            ShowDeadEffectOfMOS(lmsg.GetIntPar("TargetID"));
            ShowDeadEffectOfMOS(lmsg.GetIntPar("AttackerID"));
        }

        // SkillID로 범위타입을 구해, 연출 처리 가능한 객체를 실행시킵니다.
        IBattleAction attackedAction = GetBattleAction(lmsg.GetIntPar("SkillID"));
        if (attackedAction != null)
            attackedAction.OnViewAttacked(lmsg, out time);
    }

    /// <summary>
    /// Lost share = (first − current) / first. With 1000 and 600 that is 0.4, so 20 child soldiers
    /// gives 8 deaths. At a factor of 1 the 1.2 second spread gives a 0.15 gap, so they fall at
    /// 0.15, 0.30 … 1.2.
    /// </summary>
    void ShowDeadEffectOfMOS(long cmdid)
    {
        //-- 예비영역 해제됨과 동시에 서버 값에서 예비 수치를 차감해서 보내고 있음.
        long curForce = GetPlayerData(cmdid, (int)INT.BTL_RESULT_R_AFT);
        long firstForce = GetPlayerData(cmdid, (int)INT.BTL_RESULT_L);

        float LostPercent = 0;
        if (firstForce - curForce > 0)
            LostPercent = (float)(firstForce - curForce) / (float)firstForce;

        // No loss, or a gain, returns here. This also avoids dividing by a zero first force.
        if (firstForce - curForce <= 0)
            return;

        GameObject spGo = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmdid));
        if (spGo == null)
            return;

        CSObjectSprite spritSC = (CSObjectSprite)spGo.GetComponent(typeof(CSObjectSprite));
        if (spritSC != null)
        {
            //이번 공격으로 이 영역이 죽어야 하는 병사수 구하기
            float deadCount = spritSC.ChildSoldiers * LostPercent;
            if (deadCount <= 0)
                return;

            // Truncation drops the fraction, so 7.5 deaths kill 7 soldiers. The gap is still taken
            // from 7.5.
            long nDeadCount = (long)deadCount;

            float delay = 1.2f * CSBattleObjectMgr.Instance.BattleAccParameter;
            float indent = delay / (float)deadCount;

            // Once the force reaches zero, the whole unit sprite also plays its death over the
            // full delay.
            if (curForce == 0 && spritSC.gameObject.activeInHierarchy)
            {
                spritSC.ShowDeadEffect(delay);
            }

            Transform currGo;
            int count = spGo.transform.childCount;

            long nIndex = 0;

            for (int i = count - 1; i >= 0; i--)//행열배치상 0,0 이 가장 멀리 있으므로 역으로 돌려 연출하도록 한다.
            {
                currGo = spGo.transform.GetChild(i);

                // Soldiers that are already hidden are skipped without using up any of the death
                // count.
                if (!currGo.gameObject.activeSelf)
                    continue;

                if (nDeadCount <= 0)
                    return;

                nDeadCount--;
                nIndex++;
                CSObjectSprite dieSprit = (CSObjectSprite)currGo.GetComponent(typeof(CSObjectSprite));
                if (dieSprit != null)
                {
                    if (dieSprit.gameObject.activeInHierarchy)
                        dieSprit.ShowDeadEffect(nIndex * indent);
                }
            }
        }
    }

    /// <summary>
    /// 공격자의 스킬사용 연출
    /// </summary>
    public override void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
    {
        base.OnViewUseSkillDirect(lmsg, out time);

        // SkillID로 범위타입을 구해, 연출 처리 가능한 객체를 실행시킵니다.
        IBattleAction battleAction = GetBattleAction(lmsg.GetIntPar("SkillID"));
        if (battleAction != null)
            battleAction.OnViewUseSkillDirect(lmsg, out time);
    }

    /// <summary>
    /// 피해자의 스킬사용 연출
    /// </summary>
    public override void OnViewUseSkill(SkillUSE_TMSG lmsg, out float time)
    {
        // The defender's staging reuses the direct path, including its base call and action
        // lookup.
        OnViewUseSkillDirect(lmsg, out time); // 피해자의 연출처리는 직접 처리를 호출하면 됩니다.
    }

    /// <summary>
    /// 공격자의 스킬재사용 연출
    /// </summary>
    public override void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
    {
        // Each call writes time again, so the caller gets the value from the last call,
        // OnViewUseSkillDirect. Both follow-up calls are the overrides in this class and run their
        // own base steps.
        base.OnViewReUseSkill(lmsg, out time);
        OnViewAttacked(lmsg, out time);    //공격자->피해자 연출
        OnViewUseSkillDirect(lmsg, out time);    //피해자의 연출 처리
    }

    /// <summary>
    /// 공격자의 이동 시작
    ///  1타 이동 또는 2종 스킬의 경우, 1타 이동 연출 처리.
    /// </summary>
    public override void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
    {
        base.OnViewStartMoveFirst(lmsg, out time);

        // SkillID로 범위타입을 구해, 연출 처리 가능한 객체를 실행시킵니다.
        IBattleAction battleAction = GetBattleAction(lmsg.GetIntPar("SkillID"));
        if (battleAction != null)
            battleAction.OnViewStartMoveFirst(lmsg, out time);
    }

    /// <summary>
    /// 공격자의 2타 이동 또는 3종스킬 이동.
    /// </summary>
    public override void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
    {
        base.OnViewStartMoveSecond(lmsg, out time);

        // SkillID로 범위타입을 구해, 연출 처리 가능한 객체를 실행시킵니다.
        IBattleAction battleAction = GetBattleAction(lmsg.GetIntPar("SkillID"));
        if (battleAction != null)
            battleAction.OnViewStartMoveSecond(lmsg, out time);
    }

    public override void ProcessBattleCameraOnNewTurn(bool IsLeft, long cmd_id)
    {
        base.ProcessBattleCameraOnNewTurn(IsLeft, cmd_id);

        Vector3 targetPos;
        float xMaxPos = 0;
        if (IsLeft)
        {
            // The left side targets a fixed x of 70 and a negative limit. The right side uses 760
            // plus XTransformIndent and a positive limit.
            targetPos = new Vector3(MainScreenController.GetXLength(70), -18, -10);

            //화면의 반을 X 최대 위치로 놓음.
            xMaxPos = -CameraXMaxPos;
        }
        else
        {
            targetPos = new Vector3(MainScreenController.GetXLength(760 + XTransformIndent), -18, -10);//실제 사이즈 1600 + 240으로 설계되어 있음.

            //화면의 반을 X 최대 위치로 놓음.
            xMaxPos = CameraXMaxPos;
        }
        CSCameraManager.Instance.Move_ProcessBattleCameraOnNewTurn(targetPos, xMaxPos);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    //기타
    /////////////////////////////////////////////////////////////////////////////////////////////

    public void AddEffect(string eftName, GameObject effectGo)
    {
        // An old object under the same name is destroyed first, so Hashtable.Add does not throw on
        // a repeated name.
        DeleteEffect(eftName);

        EffectHT.Add(eftName, effectGo);
    }

    /// <summary>
    /// This does not remove anything directly. It looks up the object and schedules
    /// "DeleteEffectInBattle" with the object's name. If nothing is found, nothing is scheduled.
    /// </summary>
    public void DeleteEffect(string EffectPath, float time)
    {
        //NetworkMap의 EffcetPath값의 처리가 이렇게 다름.
        if (EffectPath.Contains("StartView/") || EffectPath.Contains("SmartStartView/"))
        {
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("StartView Effect " + EffectPath);
        }
        else
        {
            // Other paths get the "Effect/" prefix and the platform conversion before the lookup.
            // StartView paths are looked up as given.
            EffectPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + EffectPath);
        }

        GameObject EffectObj = FindEffect(EffectPath);
        if (EffectObj != null)
        {
            SGTimer.ReserveFunctions(time, "DeleteEffectInBattle", CSPlayer.Hash(
                        "EffectName", EffectObj.name));
        }
    }

    /// <summary>
    /// Destroys and unregisters at once. Returns false when the name was never added.
    /// </summary>
    public bool DeleteEffect(string eftName)
    {
        if (EffectHT.Contains(eftName))
        {
            GameObject go = EffectHT[eftName] as GameObject;
            Destroy(go);
            EffectHT.Remove(eftName);

            return true;
        }

        return false;
    }

    public void ClearAllEffects()
    {
        foreach (DictionaryEntry entry in EffectHT)
        {
            GameObject delGo = entry.Value as GameObject;
            if (delGo != null)
            {
                Destroy(delGo);
            }
        }

        // The table is cleared after the loop, because changing a Hashtable while enumerating it
        // throws.
        EffectHT.Clear();
    }

    /// <summary>
    /// Tries the name as given, then its converted "Effect/" path, so either form finds the same
    /// entry.
    /// </summary>
    public GameObject FindEffect(string eftName)
    {
        if (EffectHT.Contains(eftName))
        {
            return EffectHT[eftName] as GameObject;
        }

        string name = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + eftName);
        if (EffectHT.Contains(name))
        {
            return EffectHT[name] as GameObject;
        }

        return null;
    }

public void UpdateOnlyHP(long cmd_id, float delay)
{
    CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(cmd_id);
    if (bo != null && bo.BattleWindow != null)
    {
        long force = CSBattleObjectMgr.Instance.GetCurForceOrHp(cmd_id);
        // The battle object's stored force is updated before the gauge, even when the window has
        // no gauge.
        bo.Cur_Force = force;

        BitGauge HPBar = bo.BattleWindow.GetControlByType<BitGauge>();
        if (HPBar != null)
        {
            float BgCut = 1.25f * CSBattleObjectMgr.Instance.BattleAccParameter;
            // The bar animates to the new force after the given delay, with a trailing-cut time of
            // 1.25 times the speed factor.
            HPBar.UpdateCurValueWithAni(delay, BgCut, force);
        }
    }
}

}
