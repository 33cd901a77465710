/*
 * Handles mail and quest dialogs for GUIManager. For received mail, handlers read the selected
 * cell of a table and find the mail through the owning window's VarkeyValue in CSMailManager. They
 * then ask CSGameConnector to move an attached commander (code 3) or item (code 4) out, and
 * OnReceiveMoveAttatchedData later updates the mail record and redraws the receive window.
 * Outgoing attachments pass a chain of checks before entering CSMailManager's attach lists, and
 * MakeMailPacket serializes the mail into a byte buffer. Quest prompts are GUI windows tracked by
 * name in m_CurDialogList on desktop, or alarm sprites on mobile, with the Add and Clear entry
 * points choosing by GlobalConfig.IsMobile.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
	public partial class GUIManager
	{
		#region  GUI MAIL 

		/// <summary>
		/// Takes the right-clicked cell recorded on CSPlayer and uses its column as the commander's
		/// order inside the mail whose ID is the owning window's VarkeyValue, then requests that
		/// commander be moved out. Returns true whether or not a request was sent.
		/// </summary>
		private bool OnRightClickMailReceiveGeneral()
		{
			int Row = CSPlayer.Instance.SourceRow;
			int Column = CSPlayer.Instance.SourceColumn;

			SortingData sortdata;
			
			// The cast requires SourceContainer to be a BitTextureTable; any other container type
			// throws InvalidCastException here.
			BitTextureTable table = (BitTextureTable)CSPlayer.Instance.SourceContainer;
			table.GetSortData( Row,  Column, out sortdata);

			
			BitWindow bitwindow = GetWindow(table);
			if (bitwindow != null)
			{
				long MailID = bitwindow.VarkeyValue;
				if(CSUtils.IsDebug())
					Debug.Log("EID " + MailID);

					CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(MailID);
					if (mailInfo != null)
					{
						// Column, not Row, is the index passed to the mail record, so the same
						// column number is also sent to the server as the slot.
						Commander cmdInfo = mailInfo.GetCommanderByOrder(Column);
						if (cmdInfo != null)
						{
							long CMDID = cmdInfo.GetCMDID();
							
							if(CSUtils.IsDebug())
								Debug.Log("CMDID " + CMDID);
							
							// Code 3 travels with a commander ID, both here and in
							// MailReceiveItem.
							CSGameConnector.Instance.SendRequestMoveAttatchedData(MailID, 3, CMDID, Column);
						}
					}
			}

			return true;
		}

		/// <summary>
		/// Same flow as OnRightClickMailReceiveGeneral, but the column picks an attached item, and
		/// code 4 is sent with the item's EID.
		/// </summary>
		private bool OnRightClickMailReceiveItem()
		{
			int Row = CSPlayer.Instance.SourceRow;
			int Column = CSPlayer.Instance.SourceColumn;

			SortingData sortdata;
			
			BitTextureTable table = (BitTextureTable)CSPlayer.Instance.SourceContainer;
			table.GetSortData( Row,  Column, out sortdata);
			
			
			if(CSUtils.IsDebug())
				Debug.Log("ClickMail column " + Column);
			
			BitWindow bitwindow = GetWindow(table);
			if (bitwindow != null)
			{
				long MailID = bitwindow.VarkeyValue;

					CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(MailID);
					if (mailInfo != null)
					{
						ItemComponent itemInfo = mailInfo.GetItemByOrder(Column);
						if (itemInfo != null)
						{
							long ITEMEID = itemInfo.GetEID();
							
							if(CSUtils.IsDebug())
								Debug.Log("ITEMEID " + ITEMEID);
							if(CSUtils.IsDebug())
								Debug.Log("mail move item column " + Column);
							
							CSGameConnector.Instance.SendRequestMoveAttatchedData(MailID, 4, ITEMEID, Column);
						}
					}
			}
			return true;
		}

		/// <summary>
		/// Adds a held item to the outgoing attach list. The identity stored is the value read
		/// under key 22302, not ITEMID. A duplicate shows MSYS_ITEM_ATTACHED, and a refused add
		/// shows MSYS_ATTACH_FULL. Only a successful add redraws the item table and returns true.
		/// </summary>
		private bool OnRightClickAttatchItem(long ITEMID, long ITEM_INDEX)
		{
			ItemComponent itemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(ITEMID, ITEM_INDEX);
			
			long eid = 0;
			// itemInfo is used without a null check, so ITEMID and ITEM_INDEX are expected to
			// match an item the nation holds.
			itemInfo.GetData(22302, out eid);
			if(CSUtils.IsDebug())
				Debug.Log("ITEMID " + ITEMID);
			if (CSMailManager.Instance.IsAlreadyAttatchedItem(eid))
			{
				MsgSystem.Instance.OnMsg("MSYS_ITEM_ATTACHED");

				return false;
			}

			if (CSMailManager.Instance.AddItemAttatchedList(eid))
			{
				Update_5556_TST_ItemGoods();
				return true;
			}
			else
			{
				MsgSystem.Instance.OnMsg("MSYS_ATTACH_FULL");
			}

			return false;
		}

		/// <summary>
		/// Button-driven counterpart of OnRightClickAttatchGeneral, taking the commander selected
		/// in 5262_TST_General of the attach window. It runs the same checks in the same order. It
		/// returns silently when the window is not open, when the key is negative, or when the
		/// commander is not found.
		/// </summary>
		private void AttatchGeneral()
		{
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5262_WIN_MailAttachItem");
			BitWindow window = FindGUIWindow(sWindowPathName);
			if (window == null)
			{
				return;
			}

			long CMDID = window.GetSelectedKeyValueInTable("5262_TST_General");
			if(CMDID<0 )
				return;
			
			Commander cmdInfo = CSPlayer.Instance.GetCommander(CMDID); 
			if (cmdInfo == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log(" commander is null ");
				return;
			}
			
			// The checks run in order: training, placed in a formation position, carrying
			// equipment, already attached, then list capacity. The first failing check shows its
			// message and stops, so a commander failing several checks reports only the first.
			Nation nation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation();
			if(nation.IsTraingingCMD(CMDID))
			{ 
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_TRAINING", new object[]{});
				return;
			}
			if (CSPlayer.Instance.IsCMDInAllPos(CMDID))
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_FORMATION");
				return;
			}
			
			if (cmdInfo.IsEquipedItem())
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_EQUIPITEM"); 
				return ;
			}

			if (CSMailManager.Instance.IsAlreadyAttatchedCmd(CMDID))
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_ATTACHED");
				return;
			}

			if (CSMailManager.Instance.AddCmdAttatchedList(CMDID))
			{
				Update_5556_TST_GeneralGoods();
				return ;
			}
			else
			{
				MsgSystem.Instance.OnMsg("MSYS_ATTACH_FULL");
			}
			return ;
		}

		/// <summary>
		/// Right-click path for attaching a commander to outgoing mail. It returns true only when
		/// the commander was added and the general table redrawn; every rejection shows its message
		/// and returns false.
		/// </summary>
		private bool OnRightClickAttatchGeneral(long CMDID)
		{
			Commander cmdInfo = CSPlayer.Instance.GetCommander(CMDID); 
				
			if (cmdInfo == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log(" commander is null ");
				return false;
			}
				
			Nation nation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation();
			if(nation.IsTraingingCMD(CMDID))
			{ 
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_TRAINING", new object[]{});
				return false;
			}
			if (CSPlayer.Instance.IsCMDInAllPos(CMDID))
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_FORMATION");
				return false;
			}
			
			if (cmdInfo.IsEquipedItem())
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_EQUIPITEM"); 
				return false ;
			}

			if (CSMailManager.Instance.IsAlreadyAttatchedCmd(CMDID))
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_ATTACHED");
				return false;
			}

			if (CSMailManager.Instance.AddCmdAttatchedList(CMDID))
			{
				Update_5556_TST_GeneralGoods();
				return true;
			}
			else
			{
				MsgSystem.Instance.OnMsg("MSYS_ATTACH_FULL");
			}
			return false;
		}

		/// <summary>
		/// Refills the mailbox table from CSMailManager's EID list, using list position i as the
		/// row and the EID as the key. The entry equal to mailEID gets SDT_Selected. Non-positive
		/// EIDs are skipped, but i still advances, so rows keep their list positions. For example,
		/// the list [5, 0, 9] with mailEID 9 adds row 0 as normal and row 2 as selected.
		/// ReMakeTable runs once after all rows are added.
		/// </summary>
		public void Update5557_TXT_MailBox(BitTextureTable table, long mailEID)
		{
			List<long> mailidlist = CSMailManager.Instance.GetMailBasicInfoEIDList();
			table.InitDataWithoutDelete();
			
			for (int i = 0; i < mailidlist.Count; i++)
			{
				long mailEID_1 = mailidlist[i];

				if (mailEID_1 > 0)
				{
					if (mailEID_1 == mailEID)
					{
						table.AddData(i, (string)null, mailEID_1, SortingDataType.SDT_Selected, true);
					}
					else
					{
						table.AddData(i, (string)null, mailEID_1, SortingDataType.SDT_Normal, true);
					}
				}
			}
			
			table.ReMakeTable();
		}

		#region UI

		/// <summary>
		/// Serializes an outgoing mail. It writes 15 longs in this order: body length (always 0
		/// here), Silver, SilverCheck, three zero reserved fields, three commander IDs, three item
		/// IDs, and the name, title and content lengths. It then writes the name, title and content
		/// bytes in that same order. Each push writes at bufferindex and reports the next offset
		/// through resultIndex. That offset must be copied back before the next push, or the next
		/// field overwrites the previous one. The final offset is the length handed to SendMail.
		/// </summary>
		public void MakeMailPacket(string TargetName, string title, string MailContents, long Silver,
			long SilverCheck,
			long cmd1, long cmd2, long cmd3, long item1, long item2, long item3, bool isAllsend)
		{
			// make packet
			int titleLength = 0;
			// The length reported through titleLength, not sTitle.Length, is what gets pushed, so
			// only that many bytes of the array are written later.
			byte[] sTitle = LanvoTra.VarParser.GetByteOfString(title, 60, out titleLength);

			if(CSUtils.IsDebug())
				Debug.Log("titleLength " + titleLength);

			long U8BodyLength = 0;

			int contLength = 0;
			byte[] sContents = LanvoTra.VarParser.GetByteOfString(MailContents, 256, out contLength);

			long guildDuty = LanvoTra.PlayerData.GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
			// When sending to all as guild master, the typed target name is replaced by a fixed
			// literal before encoding. In every other case isAllsend has no effect in this method.
			if (isAllsend && GuildManager.Instance.IsGuildMaster(guildDuty))
				TargetName = "fuck";

			int namelength = 0;
			byte[] sTargetName =
				LanvoTra.VarParser.GetByteOfString(TargetName, 64, out namelength);

			// The buffer has a fixed 512-byte size. The three strings were encoded with limits of
			// 64, 60 and 256, which bounds the variable part.
			byte[] sendBuf = new byte[512];
			int bufferindex = 0;
			int resultIndex = 0;

			long reserved1 = 0;
			long reserved2 = 0;
			long reserved3 = 0;

			VarParser.PushBackLong(U8BodyLength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(Silver, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(SilverCheck, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(reserved1, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(reserved2, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(reserved3, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(cmd1, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(cmd2, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(cmd3, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(item1, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(item2, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(item3, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(namelength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(titleLength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackLong(contLength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackBinary(sTargetName, namelength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackBinary(sTitle, titleLength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;
			VarParser.PushBackBinary(sContents, contLength, out resultIndex, bufferindex, sendBuf);
			bufferindex = resultIndex;

			if(CSUtils.IsDebug())
				Debug.Log("afterindex : " + bufferindex);

			// send
			CSGameConnector.Instance.SendMail(bufferindex, sendBuf);
		}

		/// <summary>
		/// Empties the recipient, title and body fields, resets both attach lists, then redraws
		/// both goods tables. The tables are redrawn after the reset so they show empty lists. The
		/// three controls are used without null checks, so the window must contain them.
		/// </summary>
		public void Init_5556_TST_ItemGoods(BitWindow window)
		{
			if (window == null)
			{
				return;
			}

			BitTextField control =  window.GetControlByType<BitTextField>("5556_TXF_SendManContent");
			control.Text = String.Empty;

			control =  window.GetControlByType<BitTextField>("5556_TXF_SendTitleLatterContent");
			control.Text = String.Empty;

			BitTextArea control2 = window.GetControlByType<BitTextArea>("5556_TXF_SendLatter");
			control2.Text = String.Empty;

			CSMailManager.Instance.ResetCmdAttatchedList();
			CSMailManager.Instance.ResetItemAttatchedList();

			Update_5556_TST_GeneralGoods();
			Update_5556_TST_ItemGoods();
		}
		
		


		/// <summary>
		/// Returns whole days left before the mail expires: GMB_GetTime plus CONST_MAIL_DAELINE
		/// days, minus the synced server time. For example, with a 7-day constant and mail received
		/// 2 days 5 hours ago, 4 days 19 hours remain and Days yields 4. Negative spans give 0, and
		/// an unknown mail ID also gives 0.
		/// </summary>
		public int GetDeadline(long MailID)
		{
			int DeedlineCount = 0;

			CSMailManager.MailBasic_INFO mailinfo = CSMailManager.Instance.GetMailBasicInfo(MailID);
			
			System.DateTime now = CSPlayer.Instance.GetCurSyncTime();
			
			if (mailinfo != null)
			{
				System.DateTime MailDeedline = mailinfo.GMB_GetTime;
				
				MailDeedline = MailDeedline.AddDays(GlobalVar.CONST_MAIL_DAELINE);

				TimeSpan leftTimeSpan = MailDeedline.Subtract(now);
				
				// TimeSpan.Days truncates toward zero, so a span of minus half a day reads as 0
				// and expired mail near its deadline also yields 0.
				if (leftTimeSpan.Days < 0)
					DeedlineCount = 0;
				else
					DeedlineCount = leftTimeSpan.Days;
			}
			return DeedlineCount;
		}


		#region Process 

		/// <summary>
		/// For each grid row, gives the first-column label its own GUIStyle copying the grid's
		/// alignment, font and size. It then colours the label green when the mail is unread
		/// (GMB_Read == 0) and white otherwise. Rows whose mail is not found keep the new style's
		/// default colour.
		/// </summary>
		private void process5260_LST_MaillList(BitGridGroup gridgroup)
		{
			for (int i = 0, size = gridgroup.GetRowSize(); i < size; i++)
			{
				BitLabel childLabel = gridgroup.GetChild(i, 0);
				if (childLabel != null)
				{
					SortingData sortdata;
					gridgroup.GetSortData(i, 0, out sortdata);
						
					// A fresh style per label keeps the colour change from leaking into the grid's
					// style or other rows; a new style is allocated each time this runs.
					childLabel.Style = new GUIStyle();
					childLabel.Style.alignment = gridgroup.Style.alignment;
					childLabel.Style.font = gridgroup.Style.font;
					GlobalConfig.SetFontSize( childLabel.Style,gridgroup.Style.fontSize);
								  
					CSMailManager.MailBasic_INFO mailinfo = CSMailManager.Instance.GetMailBasicInfo(sortdata.KeyValue);
					if (mailinfo != null)
					{
						if (mailinfo.GMB_Read == 0)
						{
							childLabel.Style.normal.textColor = Color.green;
						}
						else
						{
							childLabel.Style.normal.textColor = Color.white;
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Requests a mail reload only in the NONE or INVASION special state, and only while the
		/// mailbox window is closed. It sets IsRefreshMailList first so the reply is handled as a
		/// list refresh.
		/// </summary>
		public void CheckRequestMailBoxList()
		{
			if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.SPECIALSTATE_NONE
			    || CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.SPECIALSTATE_INVASION)
			{
				string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");

				if (FindGUIObject(sWindowPathName) == null)
				{
					CSMailManager.Instance.IsRefreshMailList = true;
					CSGameConnector.Instance.RequestLoadMail();
				}
			}
		}

		/// <summary>
		/// Returns true on the first mail with a positive EID whose GMB_Read is 0, so true means at
		/// least one unread mail exists. An empty list returns false.
		/// </summary>
		private bool CheckReadMail()
		{
			List<long> mailidlist = CSMailManager.Instance.GetMailBasicInfoAllList();
			for (int i = 0; i < mailidlist.Count; i++)
			{
				long mailEID = mailidlist[i];

				if (mailEID > 0)
				{
					CSMailManager.MailBasic_INFO mailinfo = CSMailManager.Instance.GetMailBasicInfo(mailEID);
					if (mailinfo != null)
					{
						if (mailinfo.GMB_Read == 0)
						{
							return true;
						}
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Eight mail types count as system mail; any other value, including unknown ones, returns
		/// false.
		/// </summary>
		public bool CheckTypeOfSystemMail(MailType mailType)
		{
			switch (mailType)
			{
				case MailType.Type_System_Advanture:
				case MailType.Type_System_CampaignWin:
				case MailType.Type_System_CampaignLose:
				case MailType.Type_System_CampaignStart:
				case MailType.Type_System_GirlStageUp:
				case MailType.Type_System_GirlStageDown:
				case MailType.Type_System_IllegaHeroCrush:
				case MailType.Type_System_ReservationNotice:
					return true;
				default:
					break;
			}

			return false;
		}

		/// <summary>
		/// Six types qualify here, all taken from the system set; Advanture and IllegaHeroCrush are
		/// system mail but are excluded.
		/// </summary>
		public bool CheckTypeOfReplyMail(MailType mailType)
		{
			switch (mailType)
			{
				case MailType.Type_System_CampaignWin:
				case MailType.Type_System_CampaignLose:
				case MailType.Type_System_CampaignStart:
				case MailType.Type_System_GirlStageUp:
				case MailType.Type_System_GirlStageDown:
				case MailType.Type_System_ReservationNotice:
					return true;
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// Looks up the MsgSystem MSGS_STRING entry for strMsg. A missing value or one under 2
		/// characters returns strMsg itself. Otherwise the value is localized through GetString_KR
		/// and passed through GetDeleteString with '{' and '}'.
		/// </summary>
		public string GetStrMSGS_STRING(string strMsg)
		{
			string replyString = string.Empty;
			string str_MsgSystem =CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", strMsg);
			if (str_MsgSystem == null || str_MsgSystem.Length < 2)
					return strMsg;

			replyString = LanvoTra.StringManager.Instance.GetString_KR(str_MsgSystem);
			replyString = LanvoTra.StringManager.Instance.GetDeleteString('{', '}', replyString);

			return replyString;
		}

		/// <summary>
		/// Unlike GetStrMSGS_STRING, there is no fallback. The lookup result goes straight into
		/// GetString_KR, then MakeString fills it with xxxlist, and the scriptType output is
		/// discarded.
		/// </summary>
		public string GetStrMSGS_STRING2(string strMsg, List<long> xxxlist = null)
		{
			string str_MsgSystem = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", strMsg);
			string replyString = LanvoTra.StringManager.Instance.GetString_KR(str_MsgSystem);

			ScriptNameType scriptType = 0;

			replyString = LanvoTra.StringManager.Instance.MakeString(replyString, xxxlist, 0, 0, out scriptType);

			return replyString;
		}


		/// <summary>
		/// Sends at most one claim per call, in priority order: a selected commander in
		/// 5261_TST_GeneralGoods, then an item in 5261_TST_ItemGoods, then the resource table. A
		/// commander selection whose order finds nothing falls through to the item check.
		/// ControlIndex serves as the attachment order, like the column in the right-click
		/// handlers.
		/// </summary>
		private void MailReceiveItem(BitWindow window)
		{
			if (window == null)
			{
				return;
			}

			long MailID = window.VarkeyValue;

			CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(MailID);
			if (mailInfo == null)
				return;
			
			int TableIndex;
			int ControlIndex;
			SortingData sortdata;

			if (window.GetSelectedItemInTable("5261_TST_GeneralGoods", out sortdata, out TableIndex, out ControlIndex))
			{
				Commander cmdInfo = mailInfo.GetCommanderByOrder(ControlIndex);
				if (cmdInfo != null)
				{
					long CMDID = cmdInfo.GetCMDID();
					CSGameConnector.Instance.SendRequestMoveAttatchedData(MailID, 3, CMDID, ControlIndex);
					return;
				}
			}

			if (window.GetSelectedItemInTable("5261_TST_ItemGoods", out sortdata, out TableIndex, out ControlIndex))
			{
				ItemComponent itemInfo = mailInfo.GetItemByOrder(ControlIndex);
				if (itemInfo != null)
				{
					long ITEMEID = itemInfo.GetEID();
					CSGameConnector.Instance.SendRequestMoveAttatchedData(MailID, 4, ITEMEID, ControlIndex);
					return;
				}
			}

			// In the resource table, key 0 claims the silver check and key 1 claims silver.
			// Negative keys and any other value send nothing.
			long CurRes = window.GetSelectedKeyValueInTable("5261_TST_Resource");

			if (CurRes >= 0)
			{
				if (CurRes == 0)
				{
					OnRightClickMailReceiveSilverCheck(MailID);
				}
				else if (CurRes == 1)
				{
					OnRightClickMailReceiveSilver(MailID);
				}
			}
		}

		
		/// <summary>
		/// Server reply to a move request. The mail record is updated with the moved type before
		/// the receive window is redrawn, so the redraw reflects it. The mail ID is expected to
		/// still be known to CSMailManager, since mailInfo is used without a check.
		/// </summary>
		public void OnReceiveMoveAttatchedData(long mailID, long type, long data)
		{
			CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(mailID);
			mailInfo.OnReceiveGetMailGoods(type);
			Refresh_5261_WIN_MailReceive();
		}

		/// <summary>
		/// Clears every selection in 5261_TST_GeneralGoods when both the window and the table
		/// exist. The two methods that follow do the same for the item and resource tables.
		/// </summary>
		private void FreeSelected_5261_TST_GeneralGoods(BitWindow window)
		{
			if (window == null)
				return;

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5261_TST_GeneralGoods");
			if (table != null)
			{
				table.DeSelectItemAll();
			}
		}

		private void FreeSelected_5261_TST_ItemGoods(BitWindow window)
		{
			if (window == null)
				return;

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5261_TST_ItemGoods");
			if (table != null)
			{
				table.DeSelectItemAll();
			}
		}

		private void FreeSelected_5261_TST_Resource(BitWindow window)
		{
			if (window == null)
				return;

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5261_TST_Resource");
			if (table != null)
			{
				table.DeSelectItemAll();
			}
		}
		/// <summary>
		/// Acts as a toggle: opens the window with actType as both arguments when it is absent,
		/// otherwise closes it immediately.
		/// </summary>
		private void Open_5603_WIN_MailGetAll(long actType)
		{
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5603_WIN_MailGetAll");
			

			BitWindow window = FindGUIWindow(sWindowPathName);
			if (window == null)
			{
				AddGUIObject(sWindowPathName,actType, actType);
				return;
			}
			DeleteGUIObject(window,0.0f);
		}


		#endregion

		#endregion


		#region GUI Dialog
		/// <summary>
		/// Screen margins for quest dialog windows, filled by InitDialogUIPos. They stay 0 until
		/// InitDialogUIPos runs, so clamping before that uses the raw screen edges.
		/// </summary>
		private float DialogUIPosTop { get; set; }
		private float DialogUIPosBottom { get; set; }
		private float DialogUIPosLeft { get; set; }
		private float DialogUIPosRight { get; set; }
		
		private void InitDialogUIPos()
		{
			DialogUIPosTop = MainScreenController.GetYLength(80f);
			DialogUIPosBottom = MainScreenController.GetYLength(60f);
			DialogUIPosLeft = MainScreenController.GetXLength(40f);
			DialogUIPosRight = MainScreenController.GetXLength(80f);
		}
		
		/// <summary>
		/// Shows one dialog window per quest. The object name is the prefab path plus QuestID, so a
		/// second call for the same quest returns early. The method does nothing on a share-type
		/// game server. It instantiates the prefab, clamps the position into the screen margins,
		/// highlights the skip button for certain quest IDs, and records the name for later
		/// clearing.
		/// </summary>
		private void AddQuestDialogUI(Int64 QuestID, float XPos, float YPos)
		{
			// serverType Check
			Int64 curGameServerID = GlobalConfig.Instance.CurGameServerID;
			CSGlobalGameServerInfo.GameServerData ServerData = CSGlobalGameServerInfo.Instance.FindServerData(curGameServerID);
			if (ServerData != null && ServerData.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
			{
				return;
			}
			
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleTalkBalloonUI/5486_WIN_Scenario_Castle_Dialog");
			string ObjName = sWindowPathName + QuestID.ToString();
			if (FindGUIObject(ObjName) != null)
				return;

			GameObject ResouceObj = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + sWindowPathName, typeof(GameObject));
			GameObject newResouceObj = (GameObject)GameObject.Instantiate(ResouceObj);

			BitWindow window = AddGUIObject(ObjName, newResouceObj, 0, QuestID);
			if (window != null)
			{
				// The left margin takes priority, and the right-edge check only runs when X was
				// not raised. For example, with a 1280 screen, a 400-wide window, a right margin
				// of 80 and XPos 900: 400+900+80 = 1380 > 1280, so XPos becomes 1280-480 = 800.
				if (XPos <= DialogUIPosLeft)
				{
					XPos = DialogUIPosLeft;
				}
				else if ((window.Position.width + XPos) + DialogUIPosRight > MainScreenController.CurScreen_Width)
				{
					XPos = MainScreenController.CurScreen_Width - (window.Position.width + DialogUIPosRight);
				}

				if (YPos <= DialogUIPosTop)
				{
					YPos = DialogUIPosTop;
				}
	
				// The bottom check runs after the top check, so for a window taller than the space
				// between margins the bottom limit wins and Y can end above the top margin.
				if ((window.Position.height + YPos) + DialogUIPosBottom > MainScreenController.CurScreen_Height)
				{
					YPos = MainScreenController.CurScreen_Height - (window.Position.height + DialogUIPosBottom);
				}

				window.Set_Location(XPos, YPos);
				
				// For these quest IDs the skip button is highlighted only when
				// IsPossibleAttatchSpriteArrow allows it. Both branches have the same effect; they
				// differ only in where the control is fetched.
				if (QuestID == 11060 || QuestID == 10301)
				{
					BitAniButton btn_skip = window.GetControlByType<BitAniButton>("5486_BTN_Skip");
					if (IsPossibleAttatchSpriteArrow())
						HighLightControl(window, btn_skip, QuestID);
				}
				else if (10101 <= QuestID && QuestID <= 10108)
				{
					if (IsPossibleAttatchSpriteArrow())
					{
						BitAniButton btn_skip = window.GetControlByType<BitAniButton>("5486_BTN_Skip");
						HighLightControl(window, btn_skip, QuestID);
					}
					
				}
			}
			
			// The name is stored so ClearQuestDialogUI can delete it; DeleteQuestDialogUI removes
			// it again.
			m_CurDialogList.Add(ObjName);
		}
		
		
		/// <summary>
		/// Mobile form of the quest prompt. Only one Quest_Alarm_02 sprite exists at a time, so if
		/// one is found nothing changes. Otherwise the target sprite key comes from the
		/// TroopsPosition TPOS_SPR data for TroopsPosID. The alarm is attached at offset (0, 12,
		/// -4) scaled by ScaleFactor and tagged SPOT_QuestAlarm with Par1 set to QuestID.
		/// </summary>
		private void AddQuestDialogScenarioSprite(Int64 QuestID, Int64 TroopsPosID, float XPos, float YPos)
		{
			GameObject SpriteObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject("Scenario/Tutorial/Quest_Alarm_02");
			if (SpriteObj == null)
			{
				string CSVData = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", TroopsPosID);
				string SPRITE_KEY = CSLocalMapViewController.Instance.GetSpriteKeyName(CSVData, TroopsPosID);
				GameObject TargetObject = CSCharacterObjectInfoManager.Instance.FindSpriteObject(SPRITE_KEY);
				if (TargetObject != null)
				{
					SpriteObj = CSCharacterObjectInfoManager.Instance.AttatchSprite(TargetObject, "Scenario/Tutorial/Quest_Alarm_02", "Scenario/Tutorial/Quest_Alarm_02", new Vector3(0, 12f, -4f), 0, MainScreenController.ScaleFactor);
					
					CSObjectSprite sprite = SpriteObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
					if (sprite != null)
					{
						sprite.SPType = SpriteObjectType.SPOT_QuestAlarm;
						sprite.Par1 = QuestID;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Building variant of the sprite prompt. It uses the Quest_Alarm_01 sprite, resolves the
		/// target from the building's sprite name, and attaches at offset (32, 16, 0). It checks
		/// SpriteObj for null before tagging it.
		/// </summary>
		private void AddQuestDialogBuildSprite(Int64 QuestID, Int64 BuildID, float XPos, float YPos)
		{
			GameObject SpriteObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject("Scenario/Tutorial/Quest_Alarm_01");
			if (SpriteObj == null)
			{
				string CSVData = CSLocalMapViewController.Instance.GetBldSpriteName(BuildID);
				string SPRITE_KEY = CSLocalMapViewController.Instance.GetSpriteKeyName(CSVData, BuildID);
				GameObject TargetObject = CSCharacterObjectInfoManager.Instance.FindSpriteObject(SPRITE_KEY);
				if (TargetObject != null)
				{
					SpriteObj = CSCharacterObjectInfoManager.Instance.AttatchSprite(TargetObject, "Scenario/Tutorial/Quest_Alarm_01", "Scenario/Tutorial/Quest_Alarm_01", new Vector3(32f, 16f, 0f), 0, MainScreenController.ScaleFactor);
					if (SpriteObj != null)
					{
						CSObjectSprite sprite = SpriteObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
						if (sprite != null)
						{
							sprite.SPType = SpriteObjectType.SPOT_QuestAlarm;
							sprite.Par1 = QuestID;
						}
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// On mobile, QuestClinetType is passed on as the building ID or the troops-position ID
		/// depending on IsBuilding. On desktop it is ignored and a dialog window is shown instead.
		/// </summary>
		public void AddQuestDialog(Int64 QuestID, Int64 QuestClinetType, float XPos, float YPos, bool IsBuilding)
		{
			if (GlobalConfig.Instance.IsMobile())
			{
				if (IsBuilding)
					AddQuestDialogBuildSprite(QuestID, QuestClinetType, XPos, YPos);
				else
				AddQuestDialogScenarioSprite(QuestID, QuestClinetType, XPos, YPos);
			}
			else
			{
				AddQuestDialogUI(QuestID, XPos, YPos);
			}
		}
		/// <summary>
		/// Rebuilds the same path-plus-QuestID name that AddQuestDialogUI used, so it only finds
		/// windows created there.
		/// </summary>
		public void DeleteQuestDialogUI(Int64 QuestID)
		{
			if(CSUtils.IsDebug())
				Debug.Log("DeleteQuestDialogUI " + QuestID);
			
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleTalkBalloonUI/5486_WIN_Scenario_Castle_Dialog");
			string ObjName = sWindowPathName + QuestID.ToString();
			DeleteGUIObject(ObjName, 0);

			m_CurDialogList.Remove(ObjName);
		}
		
		public void DeleteNPCDialog()
		{
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleTalkBalloonUI/5484_WIN_Scenario_NPC_Dialog");
			DeleteGUIObject(sWindowPathName, 0);
		}
		
		/// <summary>
		/// Deletes every window recorded by AddQuestDialogUI and empties the list. The count is
		/// read once, which is valid because the list is only cleared after the loop.
		/// </summary>
		private void ClearQuestDialogUI()
		{
			for (int i=0, size = m_CurDialogList.Count; i < size; i++)
			{
				DeleteGUIObject(m_CurDialogList[i], 0);
			}
			m_CurDialogList.Clear();
		}
		
		/// <summary>
		/// i takes the values 1 and 2, checking exactly the Quest_Alarm_01 and Quest_Alarm_02 names
		/// created by the two sprite methods.
		/// </summary>
		private bool IsHavingQuestDialogSprite()
		{
			for(int i=1; i<3; i++)
			{
				string sprName = "Scenario/Tutorial/Quest_Alarm_0" + i.ToString();
				GameObject SpriteObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject(sprName);
				if (SpriteObj != null)
				{
				    return true;
				}
			}
			return false;
		}
	
		private void ClearQuestDialogSprite()
		{
			for(int i=1; i<3; i++)
			{
				string sprName = "Scenario/Tutorial/Quest_Alarm_0" + i.ToString();
				GameObject SpriteObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject(sprName);
				if (SpriteObj != null)
				{
				   CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(sprName, 0.0f);
				}
			}
		}
		
		
		
		/// <summary>
		/// Uses the same mobile test as AddQuestDialog, so it removes whichever form of prompt that
		/// method created.
		/// </summary>
		public void ClearQuestDialog()
		{
			if (GlobalConfig.Instance.IsMobile())
			{
				ClearQuestDialogSprite();
			}
			else
			{
				ClearQuestDialogUI();
			}
		}
		
		/// <summary>
		/// RefreshQuestAll runs first, which also clears existing prompts. Then, if the quest is
		/// not already complete and its QUEST_START_TYPE value is longer than 2 characters, a call
		/// is scheduled 0.2 seconds later. A QUEST_TYPE of 2 without "_SP" in the name schedules
		/// MakeQuestESS; every other case schedules CallESS.
		/// </summary>
		public void OnAcceptedQuest(Int64 QuestID)
		{
			RefreshQuestAll();
			
			CatchAcceptedQuest(QuestID);
			if (CSQuestUpdate.Instance.CheckQuestCompleteCondi(CSPlayer.Instance.GetAID(), QuestID) == false)
			{
				string essName = CSVDataParser.Instance.GetCSVData("Quest", "QUEST_START_TYPE", QuestID);
				if (essName != null && essName.Length > 2)
				{
					long questType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);
					if (questType == 2 && essName.Contains("_SP") == false)
						SGTimer.ReserveFunctions(0.2f, "MakeQuestESS", CSPlayer.Hash(new object[]{"ESSName", essName}));
					else
						SGTimer.ReserveFunctions(0.2f, "CallESS", CSPlayer.Hash(new object[]{"ESSName", essName}));
				}
			}
		}
		
		/// <summary>
		/// Redraws the mission view and left mission windows, the mission state group, the take-all
		/// button and the achievement effect.
		/// </summary>
		public void RefreshQuestList()
		{
			UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5139_WIN_MissionView"), 0, 0);
			UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft"), 0, 0);

			Update_5133_GRP_MissionState();

			RefreshTakeAllButton();
			Update_5156_BOX_AchieveEffect();
		}
		
		/// <summary>
		/// Updates the take-all button from the mission list grid; it does nothing when the left
		/// mission window or its grid is missing.
		/// </summary>
		private void RefreshTakeAllButton()
		{
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft");
			BitWindow window = FindGUIWindow(sWindowPathName);
			if (window == null)
			{
				return;
			}
			BitGridGroup gridgroup = window.GetControlByType<BitGridGroup>("5521_LST_MissionList");
			if (gridgroup == null)
				return;
			UpdateTakeAllButton(gridgroup);
		}

		/// <summary>
		/// Removes tutorial highlighting for the quest before refreshing. Quest 280 additionally
		/// updates the reward button.
		/// </summary>
		public void OnFinishedQuest(Int64 QuestID)
		{
			CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().DeHighLightTutorialQuestGUI(QuestID);
			RefreshQuestAll();

			if (QuestID == 280)
				Update_6003_BTN_Reward();
		}

		/// <summary>
		/// The order matters: prompts are cleared before the quest list is recomputed and
		/// ready-to-accept entries are dropped, and the windows are redrawn last from that updated
		/// state.
		/// </summary>
		public void RefreshQuestAll()
		{
			ClearQuestDialog();
            
			CSQuestUpdate.Instance.UpdateQuestList();
			CSQuestUpdate.Instance.ClearReadyAcceptQuest();
                      
			RefreshQuestList();
		}
		
		/// <summary>
		/// Opens the right-hand mission window in its OK group only for a quest the nation
		/// currently has in progress.
		/// </summary>
		private void OnMissitionListClicked(Int64 QuestID)
		{
			QuestIng questIng = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIng(QuestID);
			if(questIng != null)
			{
				Open_5520_WIN_MissionRight("5520_GRP_MissionOk", QuestID);
			}
		}
		
		/// <summary>
		/// Acts as a toggle: opens the left mission window when absent, preselecting questID in the
		/// list when it is positive. When the window is already open, it closes it instead.
		/// </summary>
		public void OpenMissionLeft(long questID)
		{
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft");
			
			BitWindow window = FindGUIWindow(sWindowPathName);
			if (window == null)
			{
				window = AddGUIObject(sWindowPathName, 0, 0);
				if(questID > 0L)
					window.SelectGridGroupByKeyValue("5521_LST_MissionList", questID);
			}
			else
				DeleteGUIObject(window,0.0f);
		}
		
		/// <summary>
		/// Closes the right mission window together with the left one.
		/// </summary>
		public void Close_5521_WIN_MissionLeft()
		{
			string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft");
			string sWindowPathName2 = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight");
			DeleteGUIObject(sWindowPathName, 0.0f);
			DeleteGUIObject(sWindowPathName2, 0.0f);
		}
		
		/// <summary>
		/// Desktop only; it does nothing if the view is already open. After opening the view, it
		/// calls SetHidableControl on the top deco window with false for 5133_BTN_OpenView and true
		/// for 5133_BTN_CloseView.
		/// </summary>
		public void OpenMissionView()
		{
			if (!GlobalConfig.Instance.IsMobile())
			{
				string sWindowPathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5139_WIN_MissionView");
				BitWindow window = FindGUIWindow(sWindowPathName);
				if (window == null)
				{
					AddGUIObject(sWindowPathName, 0,0);
					
					string deco_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
					BitWindow deco_window = FindGUIWindow(deco_path);
					if (deco_window != null)
					{
						deco_window.SetHidableControl<BitButton>("5133_BTN_OpenView", false);
						deco_window.SetHidableControl<BitButton>("5133_BTN_CloseView", true);
					}
				}
			}
		}

		#endregion
		
	}
}
