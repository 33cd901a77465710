using UnityEngine;
using System.IO;

using System;

#if DEBUG
using UnityEngine.UI;
#endif

namespace MelbeTra
{
	public partial class GUIManager
	{
        #region ToolTip 관리

        void CheckToolTipBoxSpecialProcessMouseOver(BitBox box)
		{
			BitWindow mainWindow = GetWindow(box);
			if(null == mainWindow)
				return;

            if (m_toolTipHandler.ContainsKey(box.name))
                m_toolTipHandler[box.name](mainWindow, box);

			if(box.name.Contains("5800_BOX_Compensation_0")) {
                if (box.VarkeyValue > 0)
                    OpenIDItemTooltip(box);
			} else if(box.name.Contains("5800_BOX_Compensation2_0")) {
                if (box.VarkeyValue > 0)
                    OpenIDItemTooltip(box);
			} else if(box.name.Contains("5520_BOX_Return")) {
				OpenMissionReturnType(box);
			}
        }

        void Open_6011_TLT_AVFormTooltip(BitBox box)
        {
            if (false == (box.VarkeyValue > 0))
                return;

            BitWindow mainWindow = GetWindow(box);
            if (null == mainWindow)
                return;

            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/6011_TLT_AVFormTooltip");

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
        }

        void Open_5398_TLT_BattleBuffInfo(BitBox box)
        {
            if (null == box || false == (box.VarkeyValue > 0))
                return;

            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5398_TLT_BattleBuffInfo");

            BitWindow mainWindow = AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
            if (null == mainWindow)
                return;

            var labelTitle = mainWindow.GetControlByType<BitLabel>("5398_LBL_BuffToolTip");
            var labelInfo = mainWindow.GetControlByType<BitLabel>("5398_LBL_BuffToolTipValue");
            if (null == labelTitle || null == labelInfo)
                return;

            int titleFontsize = labelTitle.Style.margin.top;

            bool isAwaken = false;

            if (box.VarKeyName == 11)
            {
                isAwaken = true;

                _strHeadB.Append("<size=");
                _strHeadB.Append(titleFontsize);
                _strHeadB.Append(">");
                _strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", box.VarkeyValue));
                _strHeadB.Append("</size>\n");

                //특성 버프 가져오기.
                _strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", box.VarkeyValue));

                string[] splitData = _strHeadB.ToString().Split(new string[] { "{N}" }, StringSplitOptions.RemoveEmptyEntries);

                if (null != splitData)
                {
                    _strHeadB.Length = 0;
                    for (int i = 0, max = splitData.Length; i < max; i++)
                    {
                        _strHeadB.Append(splitData[i]);
                        if (i < max - 1)
                        {
                            _strHeadB.Append("\n");
                        }
                    }
                }
            }
            else
            {
                CSBattleObject target = CSBattleObjectMgr.Instance.GetBattleObject(box.VarkeyValue);
                if (null != target)
                {
                    BTLBuff.BBuffInfo buff = target.GetBBuffInfo((BTLBuff.BBuffinfoType)box.VarKeyName);
                    if (null != buff)
                    {
                        buff.GetString_ToBuffProperty(ref _strHeadB, ref _strValueB, titleFontsize);
                    }
                }
            }
            labelTitle.Text = _strHeadB.ToString();
            labelInfo.Text = _strValueB.ToString();

            //특성인 경우 크기 조절
            if (isAwaken)
            {
                float lblwidth = labelTitle.Style.CalcSize(new GUIContent(_strHeadB.ToString())).x + labelTitle.Style.fontSize * 2.0f;
                float lblHeight = labelTitle.Style.CalcHeight(new GUIContent(_strHeadB.ToString()), lblwidth) + labelTitle.Position.y + labelTitle.Style.fontSize;

                mainWindow.ForceSetSize(lblwidth, lblHeight);
                labelTitle.ForceSetSize(lblwidth, lblHeight);
            }
            else
            {
                float width = labelTitle.Position.width + labelInfo.Position.width;
                float height = labelTitle.Style.CalcHeight(new GUIContent(_strHeadB.ToString()), width) + labelTitle.Position.y + labelTitle.Style.fontSize;

                mainWindow.ForceSetSize(mainWindow.Size.Width, height);
                labelTitle.ForceSetSize(labelTitle.Size.Width, height);
                labelInfo.ForceSetSize(labelInfo.Size.Width, height);
            }

            _strHeadB.Length = 0;
            _strHeadB.Capacity = 0;
            _strValueB.Length = 0;
            _strValueB.Capacity = 0;
        }

        void Open_5364_TLT_IDCmdInfo_Chowol(BitBox box)
        {
            if(null == box)
                return;
            var cmdEID = box.VarkeyValue;

            if(0 == cmdEID) {
                if(CSUtils.IsDebug())
                    Debug.Log("Open_5364_TLT_IDCmdInfo_Chowol. cmdEID is zero");

                return;
            }
            if(CSUtils.IsDebug())
                Debug.Log("Open_5364_TLT_IDCmdInfo_Chowol. ");
            if(CSUtils.IsDebug())
                Debug.Log("cmdEID: " + cmdEID);

            var commander = CSPlayer.Instance.GetCommander(cmdEID);
            long orgID;
            commander.GetData(22103, out orgID);
            if(CSUtils.IsDebug())
                Debug.Log("originID: " + orgID);

            var Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5364_TLT_IDCmdInfo");
            AddTooltip(box, Path, 0, orgID, 20, 10);
        }

        void Open_5364_TLT_IDCmdInfo_Revival_Awake(BitBox box)
        {
            if (null == box)
                return;
            var cmdEID = box.VarkeyValue;

            if (0 == cmdEID)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Open_5364_TLT_IDCmdInfo_Chowol. cmdOID is zero");

                return;
            }
            if (CSUtils.IsDebug())
                Debug.Log("Open_5364_TLT_IDCmdInfo_Chowol. ");
            if (CSUtils.IsDebug())
                Debug.Log("cmdEID: " + cmdEID);

            var Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5364_TLT_IDCmdInfo");
            AddTooltip(box, Path, 0, cmdEID, 20, 10);
        }
        void Open_5364_TLT_IDCmdInfo_GaResolution(BitBox box, int index)
        {
            if (null == box)
                return;

            long itemid = box.Parent.Parent.VarKeyName;
            long tagid = box.Parent.Parent.VarkeyValue;

            long retCmdID;
            if (!CSVDataParser.Instance.GetGaResolution_Mat(itemid, tagid, (GaResolutionValueType)index, out retCmdID))
            {
                var Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5364_TLT_IDCmdInfo");
                AddTooltip(box, Path, box.VarKeyName, retCmdID, 20, 10);
            }
        }
        void Open_IDItemTooltip_GaResolution(BitBox box, GaResolutionValueType type)
        {
            long itemid = box.Parent.Parent.VarKeyName;
            long tagid = box.Parent.Parent.VarkeyValue;

            long retCmdID;
            CSVDataParser.Instance.GetGaResolution_Mat(itemid, tagid, type, out retCmdID);

            var Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
            AddTooltip(box, Path, box.VarKeyName, retCmdID, 20, 10);
        }
        void Open_5364_TLT_IDCmdInfo_MosSpecial(BitBox box, int index)
        {
            if (null == box)
                return;

            long itemid = box.Parent.Parent.VarKeyName;
            long tagid = box.Parent.Parent.VarkeyValue;

            long retCmdID;
            if (!CSVDataParser.Instance.GetMosSpecial_Mat(itemid, tagid, (GaResolutionValueType)index, out retCmdID))
            {
                var Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5364_TLT_IDCmdInfo");
                AddTooltip(box, Path, box.VarKeyName, retCmdID, 20, 10);
            }
        }
        void Open_IDItemTooltip_MosSpecial(BitBox box, GaResolutionValueType type)
        {
            long itemid = box.Parent.Parent.VarKeyName;
            long tagid = box.Parent.Parent.VarkeyValue;

            long retCmdID;
            CSVDataParser.Instance.GetMosSpecial_Mat(itemid, tagid, type, out retCmdID);

            var Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
            AddTooltip(box, Path, box.VarKeyName, retCmdID, 20, 10);
        }

        void Open_5387_TLT_EventAccount()
        {
            string Path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5387_TLT_EventAccount");
            AddGUIObjectWithFullPath(Path, 0, 0);
        }

        void Delete_5387_TLT_EventAccount()
        {
            string Path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5387_TLT_EventAccount");
            DeleteGUIObject(Path);
        }

		void Open_ItemEIDTooltipBy5597_BOX_SlotItemOver(BitBox box)
		{
			if(false == (box.VarkeyValue > 0))
				return;

			BitWindow mainWindow = GetWindow(box);
			if(null == mainWindow)
				return;

			long itemEID = mainWindow.VarkeyValue;
			
			//아이템 EID가 있는 경우
			if(0 < itemEID){
				string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo");
				AddTooltip(box, Path, box.VarKeyName, itemEID, 20, 10);
			} else {
				string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
				AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
			}
		}

		void Open_5370_TLT_IDItemInfo(BitBox box)
		{
			if(false == (box.VarkeyValue > 0))
				return;

			BitWindow mainWindow = GetWindow(box);
			if(null == mainWindow)
				return;

            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
		}

		void Open_5391_TLT_GDunInfo(BitBox box)
		{
			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5391_TLT_GDunInfo");

            float xPos = MainScreenController.GetXLength(768);
			float yPos = MainScreenController.GetYLength(212.0f);

			AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
		}

		void Open_5392_TLT_GDunCompensInfo(BitBox box)
		{
			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5392_TLT_GDunCompensInfo");

            float xPos = MainScreenController.GetXLength(730);
			float yPos = MainScreenController.GetYLength(140.0f);

			AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
		}

		void Open_5393_TLT_GDunBuffInfo(BitBox box)
		{
			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5393_TLT_GDunBuffInfo");

            float xPos = MainScreenController.GetXLength(762);
			float yPos = MainScreenController.GetYLength(276.0f);

			AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
		}

        void Open_5386_TLT_GAgitRouletteInfo(BitBox box)
        {
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5386_TLT_GAgitRouletteInfo");

            float xPos = MainScreenController.GetXLength(224);
            float yPos = MainScreenController.GetYLength(402.0f);

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
        }

        void Open_5384_TLT_GAgitBldInfo(BitBox box)
        {
            string Path = "ToolTips/5384_TLT_GAgitBldInfo";

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
        }

        void Open_5385_TLT_GAgitPropertyInfo(BitBox box)
        {
            string Path = "ToolTips/5385_TLT_GAgitPropertyInfo";

            float xPos = MainScreenController.GetXLength(360);
            float yPos = MainScreenController.GetYLength(390.0f);

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
        }

		void Open_5355_TLT_RecommendDesc(BitBox box, ReCommendTooltipType type)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5355_TLT_RecommendDesc");
			AddTooltip(box, Path, box.VarKeyName, (long)type, 20, 10);
		}

		void Open_5354_TLT_SupportDesc(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");
			if(null != FindGUIObject(Path))
				return;

			Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5354_TLT_SupportDesc");

			float xPos = MainScreenController.GetXLength(550);
			float yPos = MainScreenController.GetYLength(88.0f);

			AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
		}

		void Open_5383_TLT_PrivateDunInfo(BitBox box)
		{
			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5383_TLT_PrivateDunInfo");

            float xPos = MainScreenController.GetXLength(766);
			float yPos = MainScreenController.GetYLength(328.0f);

			var mainWindow = AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
			if(null != mainWindow) {

				var desc2 = mainWindow.GetControlByType<BitLabel>("5383_LBL_Desc_02");
				if(null != desc2) {

					long nextSettleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.PDUN);

					if(nextSettleTime > 0) {
						var dt = CSUtils.GetConvertedDateTimeFromLong(nextSettleTime);

						desc2.Text = "(" + dt.Month + "/" + dt.Day + " " + dt.ToString("HH:mm:ss") + " 초기화 및 우편으로 보상 지급)";
					}
				}
			}
		}

		void Open_5351_TLT_PubShadowCmdInfo(BitBox box)
		{
			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5351_TLT_PubShadowCmdInfo");

			float xPos = MainScreenController.GetXLength(328);
			float yPos = MainScreenController.GetYLength(268.0f);

			AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
		}

		void Open_5341_TLT_DunCompensationInfo(BitBox box)
		{
			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5341_TLT_DunCompensationInfo");

			float xPos = MainScreenController.GetXLength(793);
			float yPos = MainScreenController.GetYLength(92.0f);

			AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, (int)xPos, (int)yPos, true);
		}
		void Open_5341_TLT_DunCompensationInfo(BitTextureTable table, BitDrawTexture drawTexture)
		{
			drawTexture.Image = drawTexture.Style.hover.background;

			long dungeonID = GetChannelIDToDungeonID(drawTexture.VarkeyValue);

			string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5341_TLT_DunCompensationInfo");

			float xPos = MainScreenController.GetXLength(793);
			float yPos = MainScreenController.GetYLength(92.0f);

			AddTooltip(table, Path, drawTexture.VarKeyName, dungeonID, (int)xPos, (int)yPos, true);
		}

		void Open_5585_TLT_GWarManual(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/ToolTips/5585_TLT_GWarManual");

			float xPos = 0;
			float yPos = 0;
            if (box.name == "5580_BOX_RewardHelpQ")
            {
                xPos = MainScreenController.GetXLength(256);
                yPos = MainScreenController.GetYLength(60.0f);
            }
            else
            {
                xPos = MainScreenController.GetXLength(156);
                yPos = MainScreenController.GetYLength(40.0f);
            }

			AddTooltipWithFullPath(box, Path, box.VarKeyName, 0, (int)xPos, (int)yPos, true);
		}

		void Open_5586_TLT_GWarReward(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/ToolTips/5586_TLT_GWarReward");

			float xPos = MainScreenController.GetXLength(256);
			float yPos = MainScreenController.GetYLength(226.0f);

            BitWindow tooltip = AddTooltipWithFullPath(box, Path, box.VarKeyName, 0, (int)xPos, (int)yPos, true);
            if (null == tooltip)
                return;

            if (GlobalConfig.Instance.IsPKServer)
            {
                tooltip.SetHidableControl<BitBox>("5586_BOX_GWarReward_01", false);
            }
            else
            {
                tooltip.SetHidableControl<BitBox>("5586_BOX_GWarReward_02", false);
            }
		}

		void OpenTLTCwarCompensationCountry(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5338_TLT_CwarCompenCountry");

            float xPos = MainScreenController.GetXLength(266);
            float yPos = MainScreenController.GetYLength(186.0f);

            AddTooltip(box, Path, 0, 0, (int)xPos, (int)yPos, true);
		}

		void OpenTLTCwarCompensationGuild(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5339_TLT_CwarCompenGuild");

            float xPos = MainScreenController.GetXLength(266);
            float yPos = MainScreenController.GetYLength(186.0f);

            AddTooltip(box, Path, 0, 0, (int)xPos, (int)yPos, true);
		}

		void OpenTLTTradeRegistration(BitBox box)
		{
			if(box.VarkeyValue > 0)
			{
                string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo");
				bool isItem = false;

				long keyvalue = box.VarkeyValue;
				
				if(box.VarKeyName == 22302) {
					isItem = true;
					Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo");
				}else if(box.VarKeyName == 22102) {
					Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo");
				}

				var mainWindow = AddTooltip(box, Path, box.VarKeyName, keyvalue, 20, 10);
				if(mainWindow != null && isItem == true) {
					var itemComponent = CSPlayer.Instance.GetItemByEID(keyvalue);

					if(itemComponent != null) {
						long itemCount = 0;
						itemComponent.GetData(22303, out itemCount);

						if(CSItemBasicInfo.Instance.IsOverlapItemCounts(itemCount)) {
                            var labelCount = mainWindow.GetControlByType<BitLabel>("5371_LBL_ItemCount");
							if(null != labelCount) {
								labelCount.Text = CSUtils.Instance.GetString_Currency(1L);
							}
						}
					}
				}
			}
		}


		void Open_5394_TLT_GAWarInfo(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/ToolTips/5394_TLT_GAWarInfo");

			AddTooltipWithFullPath(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
		}

		void Open_5395_TLT_GAWarReward(BitBox box)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5395_TLT_GAWarReward");

            BitWindow tooltip = AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
            if (null == tooltip)
                return;

            if (GlobalConfig.Instance.IsPKServer)
            {
                tooltip.SetHidableControl<BitBox>("5395_BOX_Chart_01", false);
            }
            else
            {
                tooltip.SetHidableControl<BitBox>("5395_BOX_Chart_02", false);
            }
		}

        void Open_5388_TLT_RaidReward(BitBox box)
        {
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5388_TLT_RaidReward");

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
        }

		void Open_5403_TLT_SkillBookCmd(BitBox box, long tooltipType)
		{
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5403_TLT_SkillBookCmd");

            AddTooltip(box, Path, tooltipType, box.VarkeyValue, 20, 10);
		}

        void Open_6017_TLT_SkillBookCmd(BitBox box, long tooltipType)
        {
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/6017_TLT_SkillBookCmd");

            AddTooltip(box, Path, tooltipType, box.VarkeyValue, 20, 10);
        }

        void Open_6016_TLT_FORMATION_PLUS(BitBox box)
        {
            string Path = UIPathInfo.Instance.GetGUIPath("Tooltips/6016_TLT_FORMATION_PLUS");

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
            if (CSUtils.IsDebug())
                Debug.Log("KeyName, KeyValue: " + box.VarKeyName + "," +  box.VarkeyValue);
        }

        void Open_6005_TLT_CMDReinforceInfo(BitBox box)
        {
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/6005_TLT_CMDReinforceInfo");

            AddTooltip(box, Path, box.VarKeyName, box.VarkeyValue, 20, 10);
        }

		void OpenTLTCmdDetailInfo(BitBox box)
		{
			long cmdOID = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5571_TLT_CmdDetailInfo");

			float xPos = 0f;
			float yPos = 0f;

			if (box.name == "5554_BOX_DetailQuestion")
			{
                string fullPath = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");
				GameObject winObject = FindGUIObject(fullPath);
				if(null != winObject)
					return;

				BitWindow parentWindow = GetWindow(box);

				xPos = MainScreenController.GetXLength(64);
				if(null != parentWindow)
					yPos = parentWindow.Position.y + MainScreenController.GetYLength(16);
			}
			else
			{
				xPos = MainScreenController.GetXLength(506);
				yPos = MainScreenController.GetYLength(180.0f);
			}

			AddTooltip(box, Path, box.VarKeyName, cmdOID, (int)xPos, (int)yPos, true);

			UpdateCmdDetailInfoGrade((long)cmdOID);
		}

		void OpenTLTCmdDetailInfo6006(BitBox box)
		{
			long cmdOID = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/6006_TLT_CmdDetailInfo");

			float xPos = 0;
			float yPos = 0;

            xPos = MainScreenController.GetXLength(360);
            yPos = MainScreenController.GetYLength(180.0f);

			AddTooltip(box, Path, box.VarKeyName, cmdOID, (int)xPos, (int)yPos, true);

			UpdateCmdDetailInfoGrade_OID((long)cmdOID);
		}

		void OpenTLTCmdMixBuffInfo(BitBox box)
		{
			long cmdOID = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5337_TLT_CmdMixBufInfo");

			float xPos = MainScreenController.GetXLength(782);
			float yPos = MainScreenController.GetYLength(182.0f);

			AddTooltip(box, Path, box.VarKeyName, cmdOID, (int)xPos, (int)yPos, true);
		}

		void OpenMissionReturnType(BitBox box)
		{
			long retType = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5377_TLT_MissionReturnType");

			AddTooltip(box, Path, box.VarKeyName, retType, 20, 10);
		}

		void OpenEIDCmdInfo(BitBox box, long CmdID)
		{
			if(CmdID > 0)
			{
                string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo");
				AddTooltip(box, Path, box.VarKeyName, CmdID, 20, 10);
			}
		}

		void OpenCorpsRewardGear(BitBox box)
		{
			long itemid = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5376_TLT_ItemSymbolicDesc");

			AddTooltip(box, Path, box.VarKeyName, itemid, 20, 10);
		}

		void OpenCompeteTooltipOnDec(BitBox box)
		{
			var window = GetWindow(box);
			if(window == null)
			{
				return;
			}

            long keyValue = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("ToolTips/5336_TLT_CompeteInfo");

            float xPos = box.AbsolutePosition.x + box.Position.width;
            float yPos = window.Position.y + box.Position.height;

            AddTooltip(box, Path, box.VarKeyName, keyValue,(int)xPos,(int)yPos, true);
		}

        void OpenBuildingTooltipOnDec(BitBox box)
		{
			long keyValue = box.VarkeyValue;

			float xPos = box.AbsolutePosition.x + box.Position.width;
			float yPos = box.AbsolutePosition.y + 0;

            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5369_TLT_BildingExplanation");

			BitWindow parentWindow = AddTooltip(box, Path, box.VarKeyName, keyValue,(int)xPos,(int)yPos, true);
			if(null == parentWindow)
				return;
			BitLabel titleComent = parentWindow.GetControlByType<BitLabel>("5369_LBL_BildingComentName");
			BitLabel detailComent = parentWindow.GetControlByType<BitLabel>("5369_LBL_BildingExplanation");

			if(titleComent == null || detailComent == null)
			{
				return;
			}

			if(box.name == "5561_BOX_PeopleLevyQuestion")
			{
				titleComent.Text = LanvoTra.StringManager.Instance.GetString_KR(3900374);
				detailComent.Text = LanvoTra.StringManager.Instance.GetString_KR(3900375);
			}
			else if(box.name == "5561_BOX_StipendQuestion")
			{
				titleComent.Text = LanvoTra.StringManager.Instance.GetString_KR(3900376);
				detailComent.Text = LanvoTra.StringManager.Instance.GetString_KR(3900377);
			}
			else if(box.name == "5561_BOX_VassalTaxQuestion")
			{
				titleComent.Text = LanvoTra.StringManager.Instance.GetString_KR(3900378);
				detailComent.Text = LanvoTra.StringManager.Instance.GetString_KR(3900379);
			}

			float detailComentHeight = detailComent.Style.CalcHeight(new GUIContent(detailComent.Text), parentWindow.Size.Width);
			detailComentHeight += detailComent.Position.y;

			detailComentHeight += detailComent.Position.y + titleComent.Size.Height;
			parentWindow.ForceSetSize(parentWindow.Size.Width, detailComentHeight);
		}

		void OpenCorpsRewardAddGear(BitBox box)
		{
			long retCmdID = box.VarkeyValue;
			long retItemID = 0;
			if(CheckCorpRewardAddGear(retCmdID, out retItemID))
			{
                string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
				AddTooltip(box, Path, box.VarKeyName, retItemID, 20, 10);
			}
		}

		void OpenCorpsRewardAddGear2(BitBox box)
		{
			long retCmdID = box.VarkeyValue;
			long retItemID = 0;
			if(CheckCorpRewardAddGear2(retCmdID, out retItemID))
			{
                string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
				AddTooltip(box, Path, box.VarKeyName, retItemID, 20, 10);
			}
		}

		void OpenIDItemTooltipOfPVE(BitBox box)
		{
			long refItemID = box.VarkeyValue;
            string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");

            float xPos = MainScreenController.GetXLength(758);
			float yPos = MainScreenController.GetYLength(402.0f);

            AddTooltip(box, Path, box.VarKeyName, refItemID, (int)xPos, (int)yPos, true);
		}

		void OpenIDItemTooltipByKeyName(BitBox box)
		{
			long refItemID = box.VarkeyValue;
			
			if(refItemID > 0)
			{
                if (box.VarKeyName == 22303)
                {
                    string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
                    AddTooltip(box, Path, box.VarKeyName, refItemID, 20, 10);
                }
                else
                {
                    string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo");
                    AddTooltip(box, Path, box.VarKeyName, refItemID, 20, 10);
                }
			}
		}

        void OpenIDItemTooltip(BitControl box)
        {
            long refItemID = box.VarkeyValue;

            if (refItemID > 0)
            {
                
                    string Path = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
                    AddTooltip(box, Path, box.VarKeyName, refItemID, 20, 10);
                
            }
        }
		#endregion

		
    }
}
