/*
 * Supplies display callbacks for one GUI: equipment and gem slot images, deployment-slot buttons,
 * formation and buff labels, server group and server list rows, levy and tax figures, master and
 * courtier figures, and a battle panel. Every handler has the same signature. It receives the
 * control being drawn, two key values and a table row. It sets the out resultType to say whether
 * the returned string is display text (StringName) or an image path (ImageName), and returns that
 * string. Some handlers also change the control's visibility, text colour, alignment or background
 * texture as a side effect. Values are read from shared singletons such as CSPlayer, CSUsersInfo,
 * CSGlobalGameServerInfo, StringManager and CSVDataParser, and no handler here keeps state between
 * calls.
 */
using UnityEngine;
using LanvoTra;

namespace MelbeTra
{
	public partial class GUIManager
	{
				/// <summary>
				/// Each equipment BOX handler ignores its control, KeyVar and row. It marks the
				/// result as an image name and returns the grade background path that
				/// GetCmdEquipItemGradeBgPath computes for keyValue in that slot's ItemType. Only
				/// the ItemType argument differs between the five handlers.
				/// </summary>
				string Onxxx_5554_BOX_Helmet(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.HELMET);
				}

				string Onxxx_5554_BOX_Jewelry(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.JEWELRY);
				}
				
				string Onxxx_5554_BOX_Armor(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.ARMOR);
				}
				
				string Onxxx_5554_BOX_Horse(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.HORSE);
				}
				
				string Onxxx_5554_BOX_Weapon(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.WEAPON);
				}
			
			
				
				////
				// 젬 
				////
				string Onxxx_5554_PIC_Gem_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					// The PIC gem handlers leave resultType to OnEquipItemUI, which assigns it
					// through its out parameter. The six handlers differ only in the gem slot they
					// pass, GEM_1 to GEM_6.
					return OnEquipItemUI(  ItemType.GEM_1, keyValue, out resultType);
				}
				string Onxxx_5554_PIC_Gem_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					return OnEquipItemUI(  ItemType.GEM_2, keyValue, out resultType);
				}
				string Onxxx_5554_PIC_Gem_03(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					return OnEquipItemUI(  ItemType.GEM_3, keyValue, out resultType);
				}
				string Onxxx_5554_PIC_Gem_04(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					return OnEquipItemUI(  ItemType.GEM_4, keyValue, out resultType);
				}
				string Onxxx_5554_PIC_Gem_05(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					return OnEquipItemUI(  ItemType.GEM_5, keyValue, out resultType);
				}
				string Onxxx_5554_PIC_Gem_06(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					return OnEquipItemUI(  ItemType.GEM_6, keyValue, out resultType);
				}
				
				/// <summary>
				/// The gem BOX handlers follow the equipment BOX pattern: an image name plus the
				/// grade background for keyValue in the matching gem slot.
				/// </summary>
				string Onxxx_5554_BOX_Gem_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.GEM_1);
				}

				string Onxxx_5554_BOX_Gem_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.GEM_2);
				}
				
				string Onxxx_5554_BOX_Gem_03(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.GEM_3);
				}
				
				string Onxxx_5554_BOX_Gem_04(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.GEM_4);
				}
				
				string Onxxx_5554_BOX_Gem_05(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.GEM_5);
				}
				
				string Onxxx_5554_BOX_Gem_06(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					return GetCmdEquipItemGradeBgPath(keyValue, ItemType.GEM_6);
				}
			    
				string Onxxx_5554_BTN_InSupportorActive(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					// The column is parsed from the parent control's name rather than passed in,
					// so this button has to sit inside a cell whose name BitTextureTable can
					// parse.
					long col = BitTextureTable.GetColumnFromName(c.Parent.name);
					
					// Slots are numbered three per row. Row 1, column 2 gives index 5, and row 0
					// covers indices 0 to 2.
					long activePosIndex = row * 3 + col;
					// Player data 21179 is compared with the slot index below. Any slot whose
					// index is below this value is hidden outright.
					long currentMaxOpenPosIndex = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21179L);
					
					if(currentMaxOpenPosIndex > activePosIndex)
					{
						c.Visible = false;
					}
					else
					{
						// isAllOpen only becomes false for indices above 2 whose level requirement
						// is not met. Indices 0 to 2 have no level check here.
						bool isAllOpen = true; 
						
						if(activePosIndex > 2)
						{
							// 3 based position
							long charLv = CSUsersInfo.Instance.GetPlayerLevel(0);
							// 140 is the requirement for indices 6 and above. Index 3 needs 81,
							// and indices 4 and 5 need 91. Example: index 4 with character level
							// 90 fails because 90 < 91, so the button stays hidden.
							long reqCharLv = 140;
							
							if(activePosIndex == 3)
							{
								reqCharLv = 81;
							}
							else if(activePosIndex == 4)
							{
								reqCharLv = 91;
							}
							else if(activePosIndex == 5)
							{
								reqCharLv = 91;
							}
							
							if(charLv < reqCharLv)
							{
								isAllOpen = false;
							}
						}
						
						// The button shows only in the cell whose index equals the stored value,
						// and only when that value is positive. With a stored value of 0, no cell
						// shows it. Example: stored 3, level 85, row 1 column 0 gives index 3, so
						// the button appears and is re-enabled. Index 4 in the same table stays
						// hidden because 3 ≠ 4.
						if(isAllOpen && currentMaxOpenPosIndex > 0 && currentMaxOpenPosIndex == activePosIndex)
						{
							c.Visible = true; 
							c.Enabled = true; // 혹시 비활성화 되있으면 활성화
						}
						else
						{
	    					c.Visible = false; // 직접 출전자리를 여는 버튼은 평상시에 가려져 있어야함
						}
					}
					
					// Whatever the visibility outcome, the label text is the same localized
					// string.
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3900400); // "배치"
				}
			    
			///////
				string Onxxx_5150_LBL_InDesc_01 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					// For the 5150 InDesc labels the third argument is a server group index. The
					// text for that group comes from CSGlobalGameServerInfo.
					resultType = ScriptNameType.StringName;
					return CSGlobalGameServerInfo.Instance.GetString_ServerGroupName(serverGroupIndex);
				}
				
				string Onxxx_5150_LBL_InDesc_02 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3901173); // "그룹내 플레이 가능 지역"
				}
				
				string Onxxx_5150_LBL_InDesc_03 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return CSGlobalGameServerInfo.Instance.GetLeadingCountry(serverGroupIndex);
				}
				
				string Onxxx_5150_BOX_InIcon_01 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					// kor receives a string table ID from the flag lookup. It is used only when a
					// path comes back.
					int kor = 0;
					string pathName = CSGlobalGameServerInfo.Instance.GetPath_FlagIcon_State(serverGroupIndex, out kor);
					
					// 텍스쳐 세팅
					if(pathName != null)
					{
						((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
						// Unlike the other flag icons, this handler marks its result as a string
						// and returns a localized label, while the texture goes straight into the
						// box style. A null path leaves the current background untouched and
						// returns null.
						return StringManager.Instance.GetString_KR(kor);
					}

					return null;
				}
				
				string Onxxx_5150_BOX_InIcon_02 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					// The image reaches the control through the box style background. The returned
					// value is GlobalVar.CONST_STR_NULL whether or not a path was found.
					resultType = ScriptNameType.ImageName;
					string pathName = CSGlobalGameServerInfo.Instance.GetPath_FlagIcon_Trade(serverGroupIndex);
					
					// 텍스쳐 세팅
					if(pathName != null)
					{
						((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					}
					
					return GlobalVar.CONST_STR_NULL;
				}
				
				string Onxxx_5150_BOX_InIcon_03 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					// Same pattern as the trade flag above, using the commander flag path for the
					// group.
					string pathName = CSGlobalGameServerInfo.Instance.GetPath_FlagIcon_Commander(serverGroupIndex);
					
					// 텍스쳐 세팅
					if(pathName != null)
					{
						((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					}
					
					return GlobalVar.CONST_STR_NULL;
				}
				
				// 리더십 1위 국가
				string Onxxx_5150_PIC_InIcon_04 (BitControl c, long KeyVar, long serverGroupIndex, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					// Here the path itself is returned as the image name instead of being loaded
					// into the style. The log line runs only when CSUtils.IsDebug() is true.
					string pathName = CSGlobalGameServerInfo.Instance.GetLeadingCountryFlag(serverGroupIndex);
					if(CSUtils.IsDebug())
					{
						Debug.Log("Onxxx_5150_PIC_InIcon_04: " + pathName);
					}
					return pathName;
				}
				
				///////
				
				string Onxxx_5150_LBL_ServerName (BitControl c, long serverDataType, long serverID, out ScriptNameType resultType, int row )
				{
					// For server list rows the two key arguments are the server data type and the
					// server ID. The name is fetched by ID alone, while the colour check needs
					// both.
					string serverName = string.Empty;
					
					serverName = CSGlobalGameServerInfo.Instance.GetString_ServerName(serverID);
					
					// This lookup passes the data type and the server ID, as the user level label
					// does. Missing server data shows the name in bright yellow.
					CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.FindServerData(serverDataType, serverID);	
					if(serverData != null && serverData.ServerFlag == 2)
					{
						// A ServerFlag of 2 is the only case that turns the name green.
						c.Style.normal.textColor = CSColors.GreenColor;
					}
					else
					{
						c.Style.normal.textColor = CSColors.BrightYellowColor;
					}
					resultType = ScriptNameType.StringName;
					
					return serverName;
				}
				
				string Onxxx_5150_LBL_UserLevel (BitControl c, long serverDataType, long serverID, out ScriptNameType resultType, int row )
				{
					CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.FindServerData(serverDataType, serverID);	
					string strLv = string.Empty;
					
					if(serverData != null)
					{
						long lv = serverData.playerLv;
						if(lv > 0)
						{
							// Example: playerLv 37 gives "(Lv 37)". A missing entry, or a level of
							// 0 or below, leaves the label empty.
							strLv = "(Lv " + lv.ToString() + ")";
						}
					}
					
					resultType = ScriptNameType.StringName;
					return strLv;
				}
				
				string Onxxx_5150_BOX_Icon_01 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					// Each of the six BOX_Icon handlers loads one fixed texture from
					// StartView/Image into the box background and returns null as its string,
					// ignoring both keys and the row.
					string pathName = "StartView/Image/Box_Img_02";
					((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					return null;
				}
				
				string Onxxx_5150_BOX_Icon_02 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string pathName = "StartView/Image/Box_Img_04";
					((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					return null;
				}
				
				string Onxxx_5150_BOX_Icon_03 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string pathName = "StartView/Image/Box_Img_05";
					((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					return null;
				}
				
				string Onxxx_5150_BOX_Icon_04 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string pathName = "StartView/Image/Box_Img_06";
					((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					return null;
				}
				
				string Onxxx_5150_BOX_Icon_05 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string pathName = "StartView/Image/Box_Img_07";
					((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					return null;
				}
				
				string Onxxx_5150_BOX_Icon_06 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string pathName = "StartView/Image/Box_Img_08";
					((BitBox)c).Style.normal.background = ResourceMgr.Instance.NoLoadBundle(pathName, typeof(Texture2D)) as Texture2D;
					return null;
				}
				
				string Onxxx_5150_LBL_Desc_01 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					// The six Desc labels each return one fixed localized string. Their key and
					// row arguments are unused.
					return StringManager.Instance.GetString_KR(3901004); // "각각의 서버는 다국어입니다."
				}
				
				string Onxxx_5150_LBL_Desc_02 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3901005); // "각 서버별로 당신의 군주의 신분을 얻으세요."
				}
				
				string Onxxx_5150_LBL_Desc_03 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3901006); // "한 서버에서 당신의 캐릭터를 성장시키기 위해 실시간 국가전쟁, 이벤트 및 기타 이색적인 목표를 경험 할 수 있습니다."
				}
				
				string Onxxx_5150_LBL_Desc_04 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3901097); // "국가 간 전쟁을 중심으로 게임이 전개됩니다."
				}
				
				string Onxxx_5150_LBL_Desc_05 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3901098); // "매일 강력한 신하 이벤트 맵에 도전할 수있는 월드 보스 이벤트가 있습니다."
				}
				
				string Onxxx_5150_LBL_Desc_06 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(3901099); // "주기적으로 서버를 이동하면서 새로운 서버에서 캐릭터를 시작할 수 있습니다."
				}

                //

				string Onxxx_5107_LBL_Season(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
				{
					resultType = ScriptNameType.StringName;
                    // sunIndex is filled from global data 20002. It is then used as the row key
                    // into the SUN_NAME column of the Sun CSV table.
                    long sunIndex;
                    LanvoTra.PlayerData.GlobalInfo.Instance.GetData(20002L, out sunIndex);
					return StringManager.Instance.GetStringFromCSVTable("Sun", "SUN_NAME", sunIndex);
				}

				string Onxxx_5107_LBL_Year(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
				{
					resultType = ScriptNameType.StringName;
					// The long from player data 20003 is concatenated directly with a localized
					// suffix, so 12 becomes "12" followed by that suffix with no separator.
					return CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 20003L) + StringManager.Instance.GetString_KR(3900059);
				}
				
				string Onxxx_5107_PIC_Profile(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
				{
					resultType = ScriptNameType.ImageName;
					
					long commanderID = CSPlayer.Instance.GetLeaderCommander();
					
				    // The portrait column defaults to CMD_PORTRAIT_MR and switches to
				    // CMD_PORTRAIT_FR on mobile. The row key is the leader commander ID from
				    // CSPlayer.
				    string Portrait_id = "CMD_PORTRAIT_MR";
					if (GlobalConfig.Instance.IsMobile())
					{
					    Portrait_id = "CMD_PORTRAIT_FR";    
					}
					
					return CSVDataParser.Instance.GetCSVData("Commander", Portrait_id, commanderID);
				}

				///////////
				
				string Onxxx_5554_BOX_InFormationIcon (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					// Row 0 gets the offense icon and every other row gets the defense icon,
					// regardless of keyValue.
					if(row == 0)
					{
						return "CompulsoryImg/Icon/Icon_64_Offense_01";
					}
					else
					{
						return "CompulsoryImg/Icon/Icon_64_Defense_01";   //KeyValue에 대한 처리가 귀찮아서 일단 분리시켰음.
					}
				}
				
				string Onxxx_5554_LBL_InFormationName (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					// keyValue is a formation ID. It serves as the row key for both the name and
					// the description columns of the Formation table.
					return StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", keyValue);
				}
				
				string Onxxx_5554_LBL_InFormationDesc (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_DESC", keyValue);
				}
				
				string Onxxx_5554_LBL_InFormationPower (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					
					// Row 0 reads player data 21208 and any other row reads 21168. Both use the
					// same localized prefix, a " : " separator and GetString_Currency formatting.
					// Both show 0 when there is no player info for the current AID.
					if(row == 0) // 공격
					{
						resultType = ScriptNameType.StringName;
						long attackPower = 0;
						
						LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
						if (playerInfo != null)
						{
							attackPower = playerInfo.GetPlayerData(0, 21208L);
						}
						
						return StringManager.Instance.GetString_KR(3900658) + " : " + CSUtils.Instance.GetString_Currency( attackPower );
					}
					else // 수비
					{
						resultType = ScriptNameType.StringName;
						long defensPower = 0;
						LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
						if (playerInfo != null)
						{
							defensPower = playerInfo.GetPlayerData(0, 21168L);
						}
						
						return StringManager.Instance.GetString_KR(3900658) + " : " + CSUtils.Instance.GetString_Currency( defensPower );
					}
				}
				
				string Onxxx_5554_LBL_BufName (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					
					// Only positive keys are treated as buff entries. Anything else resets the
					// text to the hover colour and yields null text.
					if(keyValue > 0)
					{
						// 글자 색깔 변경
			            BitTextureTable table = c.Parent.Parent as BitTextureTable;
						int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
            			int col = BitTextureTable.GetColumnFromName(c.Parent.name);
            			SortingData cullData;
            			
            			// posIndex stays 0 when the table has no sort data for the cell, so the
            			// position check below then tests position 0.
            			long posIndex = 0;
						if(table.GetSortData(row_, col, out cullData))
            			{
							posIndex= cullData.par3;
						}
            					
            			bool isExistBuff = CSCMDSetBufInfo.Instance.IsBuffCmdInDisposition(keyValue, KeyVar);
						if(CSPlayer.Instance.IsCMDInPos(posIndex, KeyVar) && isExistBuff)
            			{
            				// The style's active and hover colours act as the two states. The
            				// active colour applies when commander KeyVar sits in posIndex and
            				// buff keyValue exists for it in the disposition; the hover colour
            				// applies otherwise. The normal colour is overwritten on each call.
            				c.Style.normal.textColor = c.Style.active.textColor;
            			}
            			else
            			{
            				c.Style.normal.textColor = c.Style.hover.textColor;
            			}
				        
				        return CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_NAME", keyValue);
					}
					else 
					{
            			c.Style.normal.textColor = c.Style.hover.textColor;
						return null;
					}
				}	

				string Onxxx_5554_LBL_CmdBuf (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{			
					string title = string.Empty;
					
					// The title comes from the key currently selected in the window's
					// 5554_TXT_General table. With no window, or a key of 0 or less, the label is
					// an empty string.
					BitWindow masterWindow = GetWindow(c);
					if(masterWindow != null)
					{
						long LBL_5554_OUI_General_Img = masterWindow.GetSelectedKeyValueInTable("5554_TXT_General");

						if(LBL_5554_OUI_General_Img > 0)// 최근 선택된 버프 인덱스를 타일 정보로 검색
						{
							title = CSVDataParser.Instance.GetKoreanName("Commander", "CMD_STRING", LBL_5554_OUI_General_Img);
						}
					}
					
					resultType = ScriptNameType.StringName;
					
					return title;
				}	
				
				
				// 지속성 표시
				string Onxxx_5554_LBL_Duration (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					
					// Each of the three skill and duration labels picks one string ID when
					// GlobalConfig reports mobile and a different ID otherwise.
					if(GlobalConfig.Instance.IsMobile())
					{
						return StringManager.Instance.GetString_KR(3900817);
					}
					
					return StringManager.Instance.GetString_KR(3900815);
				}
				
				string Onxxx_5554_LBL_OwnSkill (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					
					if(GlobalConfig.Instance.IsMobile())
					{
						return StringManager.Instance.GetString_KR(3900818);
					}
					
					return StringManager.Instance.GetString_KR(3900190);
				}
				
				string Onxxx_5554_LBL_TroopsSkill (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					
					if(GlobalConfig.Instance.IsMobile())
					{
						return StringManager.Instance.GetString_KR(3900819);
					}
					
					return StringManager.Instance.GetString_KR(3900816);
				}	
				
				
				string Onxxx_5559_LBL_DispositionBuff (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					
					// Only the first space-separated word of the formation name is kept, followed
					// by a space and a localized suffix, so a name "X Y" gives "X " plus the
					// suffix. String.Split returns at least one element, so split[0] is the whole
					// name when it has no spaces.
					long formationid = GetSelectedFormationID();
					string formationName = StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", formationid);
				    string[] split = formationName.Split(' ');
				    string result;
				    if (split.Length > 0)
				    {
				        result = split[0];
				    }
				    else
				    {
				        result = formationName;
				    }
				    result = result + ' ' + StringManager.Instance.GetString_KR(3900369);
				        
				    return result;
				}
				
				string Onxxx_5559_LBL_BufName (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string title = string.Empty;
		
					// Positive keys look up the name in CommanderSetInfo. Other keys give an empty
					// string.
					if(keyValue > 0)
            		{
				        title = CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_NAME", keyValue);
					}
					
					return title;
				}
    			string Onxxx_5559_LBL_Property_1 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					// The seven property labels differ only in the index, 1 to 7, passed to
					// GetString_CommanderSetInfo along with the control and keyValue.
					return GetString_CommanderSetInfo(c, keyValue, 1);
				}		
    			string Onxxx_5559_LBL_Property_2 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return GetString_CommanderSetInfo(c, keyValue, 2);
				}
    			string Onxxx_5559_LBL_Property_3 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return GetString_CommanderSetInfo(c, keyValue, 3);
				}
    			string Onxxx_5559_LBL_Property_4 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return GetString_CommanderSetInfo(c, keyValue, 4);
				}
    			string Onxxx_5559_LBL_Property_5 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return GetString_CommanderSetInfo(c, keyValue, 5);
				}
    			string Onxxx_5559_LBL_Property_6 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return GetString_CommanderSetInfo(c, keyValue, 6);
				}
    			string Onxxx_5559_LBL_Property_7 (BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return GetString_CommanderSetInfo(c, keyValue, 7);
				}
    			
    			///////
    			
    			string Onxxx_5561_BTN_CoercionLevy( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string str = string.Empty;
					
					// Player data 21031 is truncated to int, incremented and capped at 5. A count
					// of 2 shows 3, and a count of 4 or more shows 5, followed by two spaces and a
					// localized unit.
					long LEVY_COUNT = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21031L);
		
				    str =  (Mathf.Min((int)LEVY_COUNT + 1 , 5)) + "  " + StringManager.Instance.GetString_KR(3900518);// 회
					
					return str;
				}
    			
    			///
    			
    			string Onxxx_5561_LBL_LevyCount( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
				    long LEVY_COUNT = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21030L);
				    long CURR_DAY_LEVY_COUNT = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21131L);
				    // Example: values 2 and 5 produce "2 / 5". The first value comes from player
				    // data 21030 and the second from 21131.
				    string title = LEVY_COUNT.ToString() + " / " + CURR_DAY_LEVY_COUNT.ToString();
					resultType = ScriptNameType.StringName;
					return title;
				}			
    			
    			///
    			string Onxxx_5561_LBL_LevyMoney( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					// The amount from CSPlayer.GetCollectTaxAmount is shown as a plain number with
					// no currency formatting.
					long levy_money = CSPlayer.Instance.GetCollectTaxAmount();
					string title = levy_money.ToString();
		
					resultType = ScriptNameType.StringName;
					return title;
				}    			
    			///
    			
    			string Onxxx_5561_LBL_VassalTaxMoney( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					// Player data 21042 is shown unformatted, and in debug mode it is also logged.
					long tax = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21042L);
					
					string title = tax.ToString();
		
				 	if(CSUtils.IsDebug())
				    {
					    Debug.Log("신하 징수 가능 금액 : " + title);
					}
			
					resultType = ScriptNameType.StringName;
					
					return title;
				}
				
				string Onxxx_5561_BTN_VassalTax( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(718); // 뇌물 징수
				}   			
    			///
    			
    			string Onxxx_5561_LBL_StipendMoney( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
                    // The amount from CSPlayer.GetPlusStipendMoney is shown with plain ToString
                    // formatting.
                    return CSPlayer.Instance.GetPlusStipendMoney().ToString();
				}      
    			
    			///
    			
    			string Onxxx_5561_LBL_General( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
				    // Player data 21043 selects the row of the Stipend table whose STIPEND_NAME is
				    // shown.
				    long stipend_index = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21043L);
					resultType = ScriptNameType.StringName;
					return CSVDataParser.Instance.GetKoreanName("Stipend", "STIPEND_NAME", stipend_index);
				}    			
    			
    			///
    			
    			string Onxxx_5420_PIC_LordCmd( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					
					string picture = null;
		
					// keyValue가 MyaID가 될 수도 있다.
					long aid = CSPlayer.Instance.GetPlayerInfo(keyValue).MasterAID;
					// The portrait belongs to the master of the player identified by keyValue.
					// That master's info is looked up, and its data 21075 picks the row in the
					// CMD_PORTRAIT_MR column of Commander2. A missing master info or a
					// non-positive ID returns null.
					LanvoTra.PlayerData.PlayerInfoManager pid = CSPlayer.Instance.GetPlayerInfo(aid);
					if(pid != null)
					{
						long ORI_CommendID = pid.GetPlayerData(0, 21075L); // 회원가입 네이션 커맨다 인덱스
						if(ORI_CommendID > 0)
						{
							if(CSUtils.IsDebug())
						    {
							    Debug.Log("FIN_PC_LEADER_ORI_CMDID = " + ORI_CommendID);
							}
							picture = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", ORI_CommendID);
						}
					}
					
					return picture;
				}    			
				
				string Onxxx_5420_LBL_LordName( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string title = string.Empty;
					
					// Negative keys skip the lookup and leave an empty name. Otherwise the name
					// shown is that of the MasterAID recorded in keyValue's player info.
					if(keyValue >= 0)
					{
						long aid = CSPlayer.Instance.GetPlayerInfo(keyValue).MasterAID;
        				title = CSUsersInfo.Instance.GetPlayerName(aid);
					
						if(CSUtils.IsDebug())
					    {
							Debug.Log(title + keyValue);
						}
					}

					return title;
				}
    			
    			string Onxxx_5420_LBL_LordAccumulateBribeMoney( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					long gold = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21041L);
					
					// Zero or negative values are clamped, so the label never shows a negative
					// figure.
					if(gold <= 0) // 노 데이터
					{
						gold = 0;
					}

					resultType = ScriptNameType.StringName;
					
					return gold.ToString();
				}
    			
    			string Onxxx_5420_LBL_AllVassalHall( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					string title = StringManager.Instance.GetString_KR(3900401);
					
					// Example: with 3 courtiers the label reads the localized title, then " (3/",
					// then CONST_MAX_VASSAL_COUNT, then ")". A non-positive count shows 0.
					long courtierCount = CSPlayer.Instance.GetPlayerInfo(0).GetCountOfCourtier();
                    if (courtierCount <= 0) // 노 데이터
                    {
                        courtierCount = 0;
                    }
					
					title += " (" + courtierCount.ToString() + "/" + GlobalVar.CONST_MAX_VASSAL_COUNT.ToString() + ")";
					
					return title;
				}    			

    			string Onxxx_5420_LBL_AccumulateBribeMoney( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					// GetGainedTax is asked for keyValue's amount on the local player's info.
					// Non-positive results are shown as 0.
					long gold = CSPlayer.Instance.GetPlayerInfo(0).GetGainedTax(keyValue);
					
					if(gold <= 0) // 노 데이터
					{
						gold = 0;
					}
					
					return gold.ToString();
				}  			    		

				string Onxxx_5420_BTN_BribeReceipt( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					// When IsMobage is true the button is hidden but still receives its label.
					// Nothing in this handler makes it visible again.
					if (GlobalConfig.Instance.IsMobage == true)
					{
						c.Visible = false; // 현재 기능이 구현되어 있지 않기 때문에 버튼비활성 처리
					}
					resultType = ScriptNameType.StringName;
					return StringManager.Instance.GetString_KR(327); // 뇌물 수령
				}
				
				
				/////////////////
				
				
				string Onxxx_780_LBL_Cmd(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
				{
					resultType = ScriptNameType.StringName;
					// The four 780 handlers share one source: CSBattleObjectMgr variable 23004
					// supplies the AID of the player they describe.
					long aid = 0;
					CSBattleObjectMgr.Instance.GetVarValue (23004, out aid); // 역공당할 
					return CSUsersInfo.Instance.GetPlayerName(aid);
				}
				
				string Onxxx_780_LBL_CmdLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
				{
					resultType = ScriptNameType.StringName;
					
					long aid = 0;
					CSBattleObjectMgr.Instance.GetVarValue (23004, out aid); // 역공당할 
					
					long playerLv = 0;
					// In PVP the level belongs to the AID from variable 23004. Outside PVP it is
					// the local player's own level, whatever that variable holds. Example output:
					// "Lv.45".
					if(CSBattleObjectMgr.Instance.IsPVP())
					{
						playerLv = CSUsersInfo.Instance.GetPlayerLevel(aid);
					}
					else
					{
						playerLv = CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetAID());
					}

					return "Lv." + playerLv.ToString();
				}
				
				string Onxxx_780_PIC_CmdFlag( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.ImageName;
					
					long aid = 0;
					CSBattleObjectMgr.Instance.GetVarValue(23004, out aid); // 역공당할
					
					// The flag path for that AID comes from GetCountryFlagPathFromAID and is
					// returned as an image name.
					return GetCountryFlagPathFromAID(aid);
				}    			
			
    			string Onxxx_780_LBL_CmdFlag( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
				{
					resultType = ScriptNameType.StringName;
					long aid = 0;
					CSBattleObjectMgr.Instance.GetVarValue (23004, out aid); // 역공당할
					
					string name = GetCountryNameFromAID(aid);
					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					int nameLen = name.Length;
                    // Names longer than 4 characters are reordered rather than split into lines,
                    // then aligned upper right with 4 units of right padding. The reorder
                    // alternates a character from the back part of the name with one from the
                    // front. Traced: "ABCDE" becomes "DAEBC", "ABCDEF" becomes "DAEBFC", and
                    // "ABCDEFG" becomes "EAFBGCD".
                    if (nameLen > 4)
                    {
                        c.Style.alignment = TextAnchor.UpperRight;
                        c.Style.padding.right = 4;
                        // start marks where the back part begins: 3 for 5 or 6 characters, 4 for 7
                        // or more. Even steps take name[start + u], and start-- makes that index
                        // advance by one per pair. Odd steps take name[u - loop] from the front.
                        int start = nameLen > 6 ? 4 : 3;
                        int loop = 1;
                        for (int u = 0; u < nameLen; ++u)
                        {
                            bool condition = start + u < nameLen;
                            bool even = condition && u % 2 == 0;
                            if (even)
                            {
                                builder.Append(name[start + u]);
                                start--;
                            }
                            else
                            {
                                // Once start + u runs past the end, loop is stepped back so the
                                // odd branch takes the next unused front character. For 5
                                // characters, u = 4 reads name[2].
                                if (!condition)
                                    loop--;
                                builder.Append(name[u - loop]);
                                loop++;
                            }
                        }
                    }
                    else
                    {
                        // Names of 4 characters or fewer are centred with no padding and stacked
                        // one character per line. "ABC" becomes A, B and C separated by newlines,
                        // with none after the last character. An empty name gives an empty string.
                        c.Style.alignment = TextAnchor.MiddleCenter;
                        c.Style.padding.right = 0;
                        for (int u = 0; u < nameLen; ++u)
                        {
                            if (u + 1 < nameLen)
                            {
                                // 원본은 8개정도
                                // 가독성을 높이기 위해.
                                // 테스트해서 펼침
                                builder.AppendLine(name[u].ToString());
                            }
                            else
                            {
                                builder.Append(name[u]);
                            }
                        }
                    }
					return builder.ToString();
				}
	}
}
