using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using MelbeTra;
#if DP_ANDROID
#endif
namespace MelbeTra
{
    public partial class GUIManager
    {
        public void ButtonClicked_5554_BTN_DispositionCancel(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            long cmdid = window.GetSelectedKeyValueInTable("5554_TST_Disposition");
            if (CSUtils.IsDebug())
            {
                Debug.Log("ButtonClicked_5554_BTN_DispositionCancel cmdid:" + cmdid);
            }

            if (cmdid > 0)
                SubDispositionCmd(cmdid);
            else
            {
                cmdid = window.GetSelectedKeyValueInTable("5554_TXT_DispositionSupport");
                if (CSUtils.IsDebug())
                {
                    Debug.Log("DispositionCancel cmdid:" + cmdid);
                }
                if (cmdid > 0)
                   SubDispositionSupportorCmd(cmdid);
            }
        }

        public void ButtonClicked_5554_BTN_MixCancel(BitControl source)
        {
            MIX_5554_PIC_Card_CMD_1_Minus();
            MIX_5554_PIC_Card_CMD_2_Minus();
        }

        public void ButtonClicked_5554_BTN_MixSelect(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            CSPlayer.Instance.SourceKeyValue = window.GetSelectedKeyValueInTable("5554_TXT_General");
            OnRightClickMIX_5554_PIC_Card_CMD_Add(window);
        }

        public void ButtonClicked_5157_BTN_SelectDaum(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;
            CSSecuritySocketPolicy.CheckLoginSockPolicy();

            bool isAutoLogin = true;
            GameObject gameobj = GetRootGameObject(source);
            if (null != gameobj)
            {
                BitToggle toggle_AutoLogin = window.GetControlByType<BitToggle>("5157_TGL_AutoLogin");
                if (null != toggle_AutoLogin)
                {
                    isAutoLogin = toggle_AutoLogin.Value;
                }
            }

            if (isAutoLogin)
            {
                RequestOpenWebView(UniWebDemo.UniWebOpenOption.UniWeb_AutoLoginPage);
            }
            else
            {
                RequestOpenWebView(UniWebDemo.UniWebOpenOption.UniWeb_ReqLoginPage);
            }

            GlobalConfig.Instance.IsSkipLoginWindow = true;
        }

        public void ButtonClicked_5150_BTN_ChangeAccount(BitControl source)
        {
            CSLoginConnector.Instance.IsAlreadyLoginConnecting = false;

            if (GlobalConfig.IsSmartPhone())
            {
                CSGlobalGameServerInfo.Instance.ResetGameServerList();
                DeleteGUIObject(GetWindow(source));
            }

            RequestOpenWebView(UniWebDemo.UniWebOpenOption.UniWeb_ReqLoginPage);
        }

        public void ButtonClicked_5157_BTN_Register(BitControl source)
        {
            string strSelectCreateAccountURL = @"https://member.publisher.example/join/join_step1.asp?url=tka.publisher.example";
            Application.OpenURL(strSelectCreateAccountURL);
        }

        void RequestOpenWebView(UniWebDemo.UniWebOpenOption openOption)
        {
            GlobalConfig.Instance.AddDebugString("RequestOpenWebView:" + openOption.ToString() + "\n");
            WWebViewInterface.Instance.OpenWebView(openOption);
        }

        public void ButtonClicked_5157_BTN_SelectSmart(BitControl source)
        {
            DeleteGUIObject(GetWindow(source));
            CSSecuritySocketPolicy.CheckLoginSockPolicy();

            Instance.Open_5152_WIN_Login();
        }

        public void ButtonClicked_5479_BTN_Speed01(BitControl source)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("ButtonClicked_BattleSpeedx1 ");
            }
            SetForceBattleSpeedx2();
        }

        public void ButtonClicked_5479_BTN_Speed02(BitControl source)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("ButtonClicked_BattleSpeedx2 ");
            }
            SetForceBattleSpeedx1();
        }

        public void SetForceBattleSpeedx1()
        {
            Update_5479_BTN_Speed(1);
            CSBattleObjectMgr.Instance.BattleAccParameter = CSBattleObjectMgr.BattleSpeedx1;
        }

        public void SetForceBattleSpeedx2()
        {
            Update_5479_BTN_Speed(2);
            CSBattleObjectMgr.Instance.BattleAccParameter = CSBattleObjectMgr.BattleSpeedx2;
        }

        public void ButtonClicked_5479_BTN_Speed03(BitControl source)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("ButtonClicked_BattleSpeedx3 ");
            }

            Update_5479_BTN_Speed(1);
            CSBattleObjectMgr.Instance.BattleAccParameter = CSBattleObjectMgr.BattleSpeedx1;
        }

        private void Update_5479_BTN_Speed(int number)
        {
            string strGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5479_WIN_ActSequnce");
            BitWindow window = this.FindGUIWindow(strGUIPath);
            if (window != null)
            {
				BitButton btn01 = window.GetControlByType<BitButton>("5479_BTN_Speed01");
				BitButton btn02 = window.GetControlByType<BitButton>("5479_BTN_Speed02");
				BitButton btn03 = window.GetControlByType<BitButton>("5479_BTN_Speed03");

                if (null != btn01 && null != btn02 && null != btn03)
                {
                    switch (number)
                    {
                        case 1:
                            btn01.Visible = true;
                            btn02.Visible = false;
                            btn03.Visible = false;
                            break;

                        case 2:
                            btn01.Visible = false;
                            btn02.Visible = true;
                            btn03.Visible = false;
                            break;

                        case 3:
                            btn01.Visible = false;
                            btn02.Visible = false;
                            btn03.Visible = true;
                            break;
                    }
                }
            }
        }

        public void ButtonClicked_5537_BTN_End(BitControl source)
        {
            DeleteNormalDunInfoUI();
        }

        /// <summary>
        /// 5539 windows button of searching near enemy
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5539_BTN_SerchNearEnemy(BitControl source)
        {
            if (CSPlayer.Instance.PlayerSpecialState == LanvoTra.SPECIALSTATE.SKILLFORMATIONING)
            {
                CSLocalMapViewController.Instance.SelectOtherNPC();
            }
        }

        public void ButtonClicked_5148_BTN_EndApp(BitControl source)
        {
            if (GlobalConfig.Instance.IsMobile())
                MsgSystem.Instance.OnMsg("SYS_Exit_Game");
        }

        public bool WebViewNoticeOpenedFlag
        {
            get { return _WebViewNoticeOpenedFlag; }
            set { _WebViewNoticeOpenedFlag = value; }
        }
        public void ButtonClicked_5148_BTN_ViewNotice(BitControl source)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                if (GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE ||
                    GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE_Test)
                {
                    Application.OpenURL("https://tka.publisher.example/news/news_notice_list.asp");
                }
                else
                {
                    Application.OpenURL("https://tka.publisher.example/news/news_notice_list.asp");
                }
            }            
        }

        public void ButtonClicked_6003_BTN_C_Goto(BitControl source)
        {
            string url = null;
            switch (source.name)
            {
                case "6003_BTN_C_kakao_Goto":
                    url = @"https://open.kakao.com/o/example";
                    break;
                case "6003_BTN_C_Guide_Goto":
                    url = @"https://imagecdn.publisher.example/yamang/doc/3yaGuide260809.pdf";
                    break;
                case "6003_BTN_C_Notice_Goto":
                    url = @"https://tka.publisher.example/news/news_notice_list.asp";
                    break;
                case "6003_BTN_C_FreeBoard_Goto":
                    url = @"https://tka.publisher.example/community/com_free_list.asp";
                    break;
                case "6003_BTN_C_StrategyBoard_Goto":
                    url = @"https://tka.publisher.example/community/com_add_list.asp";
                    break;
                case "6003_BTN_C_Support_Goto":
                    url = @"https://member.publisher.example/login/member_login.asp?url=https%3A%2F%2Fcs.publisher.example%2Fconsult%2Fconsult_write.asp";
                    break;
                case "6003_BTN_C_SupportReply_Goto":
                    url = @"https://member.publisher.example/login/member_login.asp?url=https%3A%2F%2Fcs.publisher.example%2Fmypage%2Fmypage_consult_list.asp";
                    break;
                case "6003_BTN_C_BuyGold_Goto":
                    url = @"https://tka.publisher.example/itemshop/shop_item_list.asp";
                    break;
            }

            if (false == string.IsNullOrEmpty(url))
            {
                Application.OpenURL(url);
            }

        }
        
        public void ButtonClicked_163_BTN_Confirm(BitControl source)
        {
            if (GlobalConfig.IsSmartPhone())
            {
                DeleteGUIObject(GetWindow(source));
                ResourceMgr.Instance.LoadAssetCleanCache();
            }
        }

        public void ButtonClicked_164_BTN_EndApp(BitControl source)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                Application.Quit();
            }
        }

        public void ButtonClicked_164_BTN_GotoTitle(BitControl source)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                ResourceMgr.Instance.LoadLevelTitleScene();
            }
        }

        public void ButtonClicked_165_BTN_Confirm(BitControl source)
        {

            if (GlobalConfig.Instance.IsMobile())
            {
                Application.OpenURL(ResourceMgr.Instance.CurAppVersionInfo.AppUrl);
            }
        }

        public void ButtonClicked_166_BTN_Confirm(BitControl source)
        {
            DeleteNoticeWindow();
        }

        public void ButtonClicked_5157_BTN_ViewNotice(BitControl source)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                RequestOpenWebView(UniWebDemo.UniWebOpenOption.UniWeb_NoticePage);
            }
        }

        public void ButtonClicked_5700_BTN_End(BitControl source)
        {
            Delete_GuildAgitRoulette();
        }

        public void ButtonClicked_5700_BTN_Start(BitControl source)
        {
             { 
                string strGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5701_WIN_GuildRoulettePlane01");
                BitWindow window = this.FindGUIWindow(strGUIPath);
                if (null != window)
                {
                    this.SetEffectByAgitResourceType(window, window.VarkeyValue, false);
                    window.VarkeyValue = 0;
                }
             }

            {
                string strGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5702_WIN_GuildRoulettePlane02");
                BitWindow window = this.FindGUIWindow(strGUIPath);
                if (null != window)
                {
                    this.SetEffectByAgitResourceProbability(window, window.VarkeyValue, false);
                    window.VarkeyValue = 0;
                }
            }

            BitWindow win = GetWindow(source);
            if (win == null) return;

            win.SetEnableControl<BitButton>("5700_BTN_End", false);
            source.Enabled = false;
            StrRouletteResult = null;
            BitLabel lbl = win.GetControlByType<BitLabel>("5700_LBL_GainResult");
            if (null != lbl)
            {
                lbl.Text = this.StrRouletteResult;
            }

            this.RequestStartGuildAgitJob(304, 0, 0);
        }

        public void ButtonClicked_5158_BTN_Select(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            long nAID = window.GetSelectedKeyValueInTable("5158_TXT_AccountList");
            if (nAID > 0)
            {
                CSGlobalGameServerInfo.UserCharacterData data = CSGlobalGameServerInfo.Instance.GetUserCharacterData(nAID);
                if (null != data)
                {
                    CSGameConnector.Instance.SendSelectAID((int)(data.AID));
                    window.SetEnableControl<BitButton>("5158_BTN_End", false);
                }
            }
        }

        public void ButtonClicked_5158_BTN_End(BitControl source)
        {
            CSGameConnector.Instance.Disconnect();

            DeleteGUIObject(GetWindow(source));
            Delete_5387_TLT_EventAccount();

            string strGUIPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List");
            BitWindow window = FindGUIWindow(strGUIPath);
            if (null != window)
            {
                GameObject rootUI = GetRootGameObject(window);

                rootUI.SetActive(true);
                window.SetEnableControl<BitButton>("5150_BTN_Confirm", true);
            }
        }
        
        public void ButtonClicked_5148_BTN_LogOut(BitControl source)
        {
        }

        public void ButtonClicked_5148_BTN_SignUp(BitControl source)
        {
        }

        public void ButtonClicked_5148_BTN_Delete(BitControl source)
        {
        }

        public void ButtonClicked_5148_BTN_AskQuestion(BitControl source)
        {
            CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.FindServerData(GlobalConfig.Instance.CurGameServerID);
            if (null == serverData)
            {
                return;
            }

            long aid = CSPlayer.Instance.GetAID();
            
            StringBuilder sb = new StringBuilder(32, 64);
            sb.Append(serverData.ServerName);
            sb.Append("_");
            sb.Append(aid.ToString());
            sb.Append("_");
            sb.Append(CSUsersInfo.Instance.GetPlayerName(aid));

            sb.Length = 0;
            sb.Capacity = 0;
        }

        public void ButtonClicked_5800_BTN_End(BitControl source)
        {
            Delete_5800_WIN_HallofFame();
        }

        public void ButtonClicked_5800_BTN_stViewCover(BitControl source)
        {
            SetGroupToggle(GetWindow(source), source.VarkeyValue, true);
        }

        public void ButtonClicked_5800_BTN_stViewDetail(BitControl source)
        {
            SetGroupToggle(GetWindow(source), source.VarkeyValue, false);
        }

        public void ButtonClicked_5800_BTN_FreeWarStart(BitControl source)
        {
            RequestJoinFreeWar(1);
        }

        public void ButtonClicked_5800_BTN_FreeWarCancel(BitControl source)
        {
            RequestJoinFreeWar(0);
            CSGameConnector.Instance.SendAutoCWarFreewarJoin(false);
        }

        public void ButtonClicked_5800_BTN_Refresh(BitControl source)
        {
            RequestFreeWarBasicInfo();
        }

        public void ButtonClicked_5554_BTN_Link(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            long cmd = window.GetSelectedKeyValueInTable("5554_TXT_General");
            if (cmd > 0)
            {
                this.SetActive_5101_WIN_ChatingOutput(true);
                this.SetActive_5100_WIN_ChatingInput(true);

                LinkChat_Commander(cmd);
            }            
        }

        public void ButtonClicked_5202_BTN_Link(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            SortingData data;
            if (window.GetSelectedItemInTable("5202_TXT_Gear", out data) == true)
            {
                if (data.KeyValue > 0)
                {
                    this.SetActive_5101_WIN_ChatingOutput(true);
                    this.SetActive_5100_WIN_ChatingInput(true);

                    LinkChat_Item(data.KeyValue, data.par3);
                }
            }
        }        

        public void ButtonClicked_5596_BTN_Select(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            long chosenItem = window.GetSelectedKeyValueInTable("5596_TXT_MaterialItemList");
            if (chosenItem > 0)
            {
                OnDropUpdate_5596_GRP_DecomposeInfo(chosenItem, window);
            }
        }
        public void ButtonClicked_5597_BTN_SelectMaterial(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null) return;

            long chosenItem = window.GetSelectedKeyValueInTable("5597_TXT_MaterialItemList");
            if (chosenItem > 0)
            {
                OnDropUpdate_5597_GRP_MakingInfo(chosenItem, window);
            }
        }

		void Btn_Plunder_Sub(BitControl source, GUILD_AGITBLDG bldgid)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.IsStartRobAniGAgit() == false &&
					LanvoTra.PlayerData.GuildManager.Instance.CanRobGAgit(bldgid))
			{
                if (this.IsPlayerInRangeInDungeon(bldgid))
				{
					LanvoTra.PlayerData.GuildManager.Instance.StartRobAniGAgit(bldgid);
					source.Enabled = false;
				}
				else
				{
					MsgSystem.Instance.OnMsg("TEXTBOX_NoAttack_Distance");
				}
			}
		}

        public bool IsPlayerInRangeInDungeon(GUILD_AGITBLDG bldgid)
        {
            long xpos = CSVDataParser.Instance.GetCSVIntData("GaBldgList", "GA_BLD_BASE_XPOS", (int)bldgid+1);
            long ypos = CSVDataParser.Instance.GetCSVIntData("GaBldgList", "GA_BLD_BASE_YPOS", (int)bldgid + 1);
            if (CSUtils.IsDebug())
            {
                Debug.Log("IsPlayerInRangeInDungeon " +xpos + ","+ypos);
            }
            if (LanvoTra.PlayerData.DungeonManager.Instance.IsPlayerInRangeInDungeonInScreenPosition(xpos, ypos, Max_CWarRankDisplayCount))
            {
                return true;
            }

            return false;
        }

		public void ButtonClicked_5907_BTN_Plunder(BitControl source)
		{
			Btn_Plunder_Sub(source, GUILD_AGITBLDG.GA_BLDG_BILLBOARD);
		}

		public void ButtonClicked_5908_BTN_Plunder(BitControl source)
		{
			Btn_Plunder_Sub(source, GUILD_AGITBLDG.GA_BLDG_SUNKENSHIP);
		}

		public void ButtonClicked_5909_BTN_Plunder(BitControl source)
		{
			Btn_Plunder_Sub(source, GUILD_AGITBLDG.GA_BLDG_LIVINGSHIP);
		}

		public void ButtonClicked_5910_BTN_Plunder(BitControl source)
		{
			Btn_Plunder_Sub(source, GUILD_AGITBLDG.GA_BLDG_WATERMILL);
		}

		public void ButtonClicked_5515_BTN_Before(BitControl source)
        {
            Update_5515_GRP_LogPageSelect(GetWindow(source), PageDataInven.RequestPageType.RPType_Before);
        }
		public void ButtonClicked_5515_BTN_Next(BitControl source)
		{
			Update_5515_GRP_LogPageSelect(GetWindow(source), PageDataInven.RequestPageType.RPType_After);
		}

        public void ButtonClicked_5511_BTN_End(BitControl source)
        {
            Delete_5511_WIN_AgitCastle();
        }

        public void ButtonClicked_5511_BTN_Upgrade(BitControl source)
        {
            long jobtype = 1;

            long cooltime = 0;
            long itemoid = 0;
            long nBldgLevel = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(0, 24303);
            long reqfood = CSVDataParser.Instance.GetCSVIntData("GaCastle", "GA_CASTLE_REQFOOD", nBldgLevel);
            long getexp = CSVDataParser.Instance.GetCSVIntData("GaCastle", "GA_CASTLE_GETEXP", nBldgLevel);
			long getitemcnt = CSVDataParser.Instance.GetCSVIntData("GaCastle", "GA_CASTLE_GETITEM_COUNT", nBldgLevel);
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_BUILD_GACASTLE", 0, 3, jobtype, cooltime, itemoid, reqfood, getexp, getitemcnt);
        }

        public void ButtonClicked_5511_BTN_UpgradeSkip(BitControl source)
        {
            long jobtype = 1;
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_INIT_COOLTIME_USINGGOLD", 0, 1, jobtype);
        }

        public void ButtonClicked_5512_BTN_End(BitControl source)
        {
            Delete_5512_WIN_AgitMine();
        }

        public void ButtonClicked_5512_BTN_Mininig(BitControl source)
        {
            long nSlotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            long jobtype = source.VarKeyName + nSlotIndex;
            long cooltime = 0;
            long itemoid = 0;
            long nBldgLevel = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(1, 24303);

            long reqfood = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_REQFOOD" + (nSlotIndex + 1).ToString(), nBldgLevel);

            if (nSlotIndex > 1)
            {
                long reqitemoid = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_ITEM" + (nSlotIndex + 1).ToString(), nBldgLevel);
                MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_MINE_GAMINE_FORIRON", 0, 3, jobtype, cooltime, itemoid, reqfood, reqitemoid);
            }
            else
            {
                long reqsilver = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_SILVER" + (nSlotIndex + 1).ToString(), nBldgLevel);
                MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_MINE_GAMINE_FORSILVER", 0, 3, jobtype, cooltime, itemoid, reqfood, reqsilver);
            }
        }

        public void ButtonClicked_5512_BTN_MiningSkip(BitControl source)
        {
            long nSlotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            long jobtype = source.VarKeyName + nSlotIndex;

			if (GuiUtil.IsClickGoldUseBtn("5512_BTN_MiningSkip") == true)
			{
				return;
			}

            Instance.RequestCompleteGuildAgitJob(jobtype);
        }

        public void ButtonClicked_5513_BTN_End(BitControl source)
        {
            Delete_5513_WIN_AgitWorkshop();
        }

        public void ButtonClicked_5513_BTN_Decompose(BitControl source)
        {
            long slotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            Open_5596_WIN_AgitDecompose(slotIndex);
        }

        public void ButtonClicked_5513_BTN_DecomposeSkip(BitControl source)
        {
            long nSlotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            long payingGold = 10;
            long jobtype = source.VarKeyName + nSlotIndex;

            AgitBldgSlot agitBldgSlot = GetAgitBldgSlotInAgitBldgInfo(source, (JOB_TYPE)jobtype);
            if (null != agitBldgSlot)
            {
                payingGold = CSItemBasicInfo.Instance.GetReqGoldByGAgitDecomposeSkip(agitBldgSlot.itemOID);
            }
           
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_INIT_COOLTIME_USINGGOLD_GACRAFT", 0, 1, jobtype, payingGold);

		}

        public void ButtonClicked_5513_BTN_DecomposeCancel(BitControl source)
        {
            long nSlotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            long jobtype = source.VarKeyName + nSlotIndex;
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_DECOMPOSE_CANCEL", 0, 1, jobtype);

        }

        public void ButtonClicked_5513_BTN_Make(BitControl source)
        {
            long slotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            Open_5597_WIN_AgitMaking(slotIndex);
        }

        public void ButtonClicked_5513_BTN_MakeSkip(BitControl source)
        {            
            long nSlotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            long payingGold = 10;
            long jobtype = source.VarKeyName + nSlotIndex;

            AgitBldgSlot agitBldgSlot = GetAgitBldgSlotInAgitBldgInfo(source, (JOB_TYPE)jobtype);
            if (null != agitBldgSlot)
            {
                payingGold = CSItemBasicInfo.Instance.GetReqGoldByGAgitMakingSkip(agitBldgSlot.itemOID);
            }

            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_INIT_COOLTIME_USINGGOLD_GACRAFT", 0, 1, jobtype, payingGold);
		}

        public void ButtonClicked_5513_BTN_MakeCancel(BitControl source)
        {
            long nSlotIndex = BitTextureTable.GetRowFromName(source.Parent.Parent.name);
            long jobtype = source.VarKeyName + nSlotIndex;
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_MANUFACTURE_CANCEL", 0, 1, jobtype);

        }

        public void ButtonClicked_5516_BTN_End(BitControl source)
        {
            Delete_5516_WIN_AgitResolution();
        }

        public void ButtonClicked_5802_BTN_End(BitControl source)
        {
            Delete_5802_WIN_AgitResolution();
        }

        public void ButtonClicked_6010_BTN_End(BitControl source)
        {
            Delete_6010_WIN_FormSpecial();
        }


        public void ButtonClicked_5516_BTN_Search(BitControl source)
        {
            BitTextureTable commanderTable = source.ParentWindow.GetControlByType<BitTextureTable>("5516_TXT_TargetCmdList");

            if (null != commanderTable)
            {
                Update_5516_TXT_TargetCmdList(commanderTable);
                int x, y;
                commanderTable.SelectFirstNotEmptyChild(out x, out y);
            }
        }

        public void ButtonClicked_5802_BTN_Search(BitControl source)
        {
            BitTextureTable commanderTable = source.ParentWindow.GetControlByType<BitTextureTable>("5802_TXT_TargetCmdList");

            if (null != commanderTable)
            {
                Update_5802_TXT_TargetCmdList(commanderTable);
                int x, y;
                commanderTable.SelectFirstNotEmptyChild(out x, out y);
            }
        }

        public void ButtonClicked_5516_BTN_Resolution(BitControl source)
        {
            source.Enabled = false;
            RequestGAResolutionUI();
        }

        public void ButtonClicked_5516_BTN_Reward(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            int currentResolID = GetCurrentResolID(window);
            if (currentResolID <= 0 || GetResolutionRewardItemID(currentResolID) <= 0)
                return;

            int rewardState = GetResolutionRewardState(currentResolID);
            if (rewardState == 2)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("Resolution reward already claimed. resolID=" + currentResolID);
                }
                return;
            }
            if (rewardState == 1)
            {
                RequestResolutionReward(currentResolID);
            }
            else if (CSUtils.IsDebug())
            {
                Debug.Log("Resolution reward not claimable yet. resolID=" + currentResolID);
            }
        }

        public void ButtonClicked_5516_BTN_SelectMaterial(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            long commandID = window.GetSelectedKeyValueInTable("5516_TXT_MyCmdList");
            if (commandID > 0)
            {
                OnRightClicked_5516_BOX_Material(source, commandID);
            }
        }

        public void ButtonClicked_5516_BTN_AllFree(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            long commandID = window.GetSelectedKeyValueInTable("5516_TXT_MyCmdList");
            bool isCommanding = false;

            List<long> lstValidTargetPos = CSPlayer.Instance.RequestAllSubCmdPos(commandID, out isCommanding);
            foreach(long targetPos in lstValidTargetPos)
            {
                CSGameConnector.Instance.RequestConfirmCMDPOS(-1, commandID, targetPos);
            }

            if (isCommanding)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM");
            }

            CSPlayer.Instance.EquipCancelAll(commandID);
        }

        public void ButtonClicked_5802_BTN_Resolution(BitControl source)
        {
            source.Enabled = false;
            Request_5802_Make_MosSpecial();
        }

        public void ButtonClicked_6010_BTN_Resolution(BitControl source)
        {
            source.Enabled = false;
            Request_6010_Make_FormSpecial();
        }

        public void ButtonClicked_5802_BTN_SelectMaterial(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            long commandID = window.GetSelectedKeyValueInTable("5802_TXT_MyCmdList");
            if (commandID > 0)
            {
                OnRightClicked_5802_BOX_Material(source, commandID);
            }
        }

        public void ButtonClicked_6010_BTN_SelectMaterial(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            long commandID = window.GetSelectedKeyValueInTable("6010_TXT_MyCmdList");
            if (commandID > 0)
            {
                OnRightClicked_6010_BOX_Material(source, commandID);
            }
        }

        public void ButtonClicked_5802_BTN_AllFree(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            long commandID = window.GetSelectedKeyValueInTable("5802_TXT_MyCmdList");
            bool isCommanding = false;

            List<long> lstValidTargetPos = CSPlayer.Instance.RequestAllSubCmdPos(commandID, out isCommanding);
            foreach (long targetPos in lstValidTargetPos)
            {
                CSGameConnector.Instance.RequestConfirmCMDPOS(-1, commandID, targetPos);
            }

            if (isCommanding)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM");
            }

            CSPlayer.Instance.EquipCancelAll(commandID);
        }

        public void ButtonClicked_6010_BTN_AllFree(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null == window)
                return;

            long commandID = window.GetSelectedKeyValueInTable("6010_TXT_MyCmdList");
            bool isCommanding = false;

            List<long> lstValidTargetPos = CSPlayer.Instance.RequestAllSubCmdPos(commandID, out isCommanding);
            foreach (long targetPos in lstValidTargetPos)
            {
                CSGameConnector.Instance.RequestConfirmCMDPOS(-1, commandID, targetPos);
            }

            if (isCommanding)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM");
            }

            CSPlayer.Instance.EquipCancelAll(commandID);
        }

        public void ButtonClicked_5590_BTN_Confirm(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (null != window)
            {
                BitTextField textBox = window.GetControlByType<BitTextField>("5590_TXF_InputText");
                if (false == String.IsNullOrEmpty(textBox.Text))
                {
                    // 명장해고는 "해고"를 입력하도록합니다.
                    if (textBox.Text == LanvoTra.StringManager.Instance.GetString_KR(3900880))
                    {
                        RequestFireCommander(source.VarkeyValue);

                        DeleteGUIObject(window);
                    }
                    else
                    {
                        DeleteGUIObject(window);
                        MsgSystem.Instance.OnMsg("NSYS_NODISMISS_DISCORD");
                    }
                }
                else
                {
                    DeleteGUIObject(window);
                    MsgSystem.Instance.OnMsg("NSYS_NODISMISS_DISCORD");
                }
            }
        }
    }
}
