/*
 * Handles the server's reply packets for the player: binary packets are routed by command ID to
 * rank, mail, dungeon, guild, store and GUI handlers, and some payloads are parsed here, namely
 * coupon numbers, watched-lord lists, event command IDs and the game server list. Parsing reads
 * little-endian fields or varints from a byte buffer. A `limit` taken as the smaller of the
 * declared length and the array length caps every read. The watched-lord handlers keep the lord
 * list on `Instance` in step with the guild chaos windows.
 * `CSSecuritySocketPolicy.QuickLoginServerID` links two paths: the bind-ID reply (command 1) and
 * the server list reply. Together they decide whether to open the server list or connect straight
 * to a matching server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using LanvoTra;
using System.Linq;
using LanvoTra.PlayerData;

public partial class CSPlayer : MonoBehaviour
{
#region 処理
	//=========================================================================
	private void OnInsertNewCharacter()
	{	
        if (CSUtils.IsDebug()) Debug.Log("OnInsertNewCharacter ");

		// Passing 1 selects the empty-message branch of OnInsertCharacterName;
		// OnInsertAnotherCharacter passes 2 to get a string-table text instead.
		OnInsertCharacterName(1L);		
	}
	//=========================================================================
	private void OnInsertAnotherCharacter()
	{        
        if (CSUtils.IsDebug()) Debug.Log("OnInsertAnotherCharacter ");

        OnInsertCharacterName(2L);		
	}
	//=========================================================================
	private void OnInsertCharacterName(long msgStrID)
	{
		string strMessage = null;

		// Only 1 and 2 are mapped: 1 gives an empty string, 2 gives a string-table lookup, and any
		// other ID leaves strMessage null when it is handed to the GUI.
		if (msgStrID == 1L)
		{
			strMessage = string.Empty;
		}		
		else if (msgStrID == 2L)
		{
			strMessage = MelbeTra.GUIManager.GetStringFromStringTable(3900043.ToString());
		}
	
		MelbeTra.GUIManager.Instance.MessageOnMakeCharaterName(strMessage); 
	}
	//=========================================================================
	public void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
	{
    }
    //=========================================================================
    public void OnBinaryPacketArrivedOnPlayer(LanvoTra.BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
    {
        // Dispatch goes only on commandID. The meaning of par1 to par4 differs per case, and most
        // handlers also get strLength and the raw byte payload to parse themselves.
        long cmdID = HeaderPartPacket.Param.commandID;

		switch (cmdID)
		{
			case 91:
				// The server time is stored before the ping reference is reset to -1.
				SetServerTime(strLength, strContents);
				CSPingGameServer.SetReqPingRef(-1L);
				break;
			case 92:
				SetStandardTime(strLength, strContents);
				break;
			case 107:
				long lastConnectedAID = HeaderPartPacket.Param.par1;
				CSUsersInfo.Instance.LastConnectedTimeUpdated(lastConnectedAID, strLength, strContents);
				break;
			case 155:
				CSRankManager.Instance.OnArrivedCSRank(0, strLength, strContents);
				break;
			case 156:
				CSRankManager.Instance.OnArrivedCSRank(1, strLength, strContents);
				break;
			case 157:
				CSRankManager.Instance.OnArrivedCSRank(2, strLength, strContents);
				break;
			case 174:
				CSMailManager.Instance.OnArrivedMailBasicInfo(strLength, strContents);
				break;
			case 176:
				CSMailManager.Instance.OnArrivedMailDetailInfo(HeaderPartPacket.Param.par1, strLength, strContents);
				break;
			case 217:
				LanvoTra.PlayerData.DungeonManager.Instance.OnArrivedTransformInfo(HeaderPartPacket.Param.par1, HeaderPartPacket.Param.par2, HeaderPartPacket.Param.par3, strLength, strContents);
				// The dungeon manager takes the transform data first, so the map view's check on
				// the par3 object sees the updated state.
				CSLocalMapViewController.Instance.CheckDunTObjectTransform(HeaderPartPacket.Param.par3);
				break;
			case 348:
				LanvoTra.PlayerData.DungeonManager.Instance.OnWarpTransformInfo(HeaderPartPacket.Param.par1, HeaderPartPacket.Param.par2, HeaderPartPacket.Param.par3, strLength, strContents);
				break;
			case 218:
				if (CSUtils.IsDebug()) Debug.Log("PCCOMMAND_GC_ATTACK_INDUN_BIN_PAR4 arrived " + strLength);
				CSLocalMapViewController.Instance.OnNotifyAttackDamage(HeaderPartPacket.Param.par1, strLength, strContents);
				break;
			case 234:
				LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGuildList(HeaderPartPacket.Param.par1, HeaderPartPacket.Param.par2, strLength, strContents);
				break;
			case 246:
				LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGLDNotice(HeaderPartPacket.Param.par1, strLength, strContents);
				// Each guild data case updates GuildManager before asking the GUI to refresh, so
				// the refresh reads the new data.
				MelbeTra.GUIManager.Instance.UpdateOnReceiveGuild();
				break;
			case 247:
				LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGLDIntro(HeaderPartPacket.Param.par1, strLength, strContents);
				MelbeTra.GUIManager.Instance.UpdateOnReceiveGuild();
				MelbeTra.GUIManager.Instance.Update_5599_LBL_GuildNotice();
				break;
			case 248:
				LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGLDMemberIntro(HeaderPartPacket.Param.par1, strLength, strContents);
				MelbeTra.GUIManager.Instance.UpdateOnReceiveGuild();
				break;
			case 264:
				if (CSUtils.IsDebug())
					Debug.Log("PCCOMMAND_GC_FLAGNAME_BIN arrived " + strLength);

				LanvoTra.PlayerData.GuildManager.Instance.OnReceiveGLDFlagName(HeaderPartPacket.Param.par1, strLength, strContents);
				MelbeTra.GUIManager.Instance.UpdateOnReceiveGuild();
				break;
			case 323:
				if (CSUtils.IsDebug())
					Debug.Log("PCCOMMAND_GC_ACK_CASHITEM_BIN arrived " + strLength);

				StoreItemsInven.Instance.OnReceiveCashItemList(strLength, strContents);
				// After the cash item list is stored, a request for the cash point item list is
				// sent. Its reply arrives as command 546, which stores the bag list and then opens
				// the cash store window, so the store opens only after both lists are in.
				CSGameConnector.Instance.SendCommandOne(PacketCommandID.PCCOMMAND_CG_REQ_CASHPOINTITEM_BIN, VarOwnerType.CommandOwnerType, GetAID());
				break;
			case 342:
				if (CSUtils.IsDebug())
					Debug.Log("PCCOMMAND_GC_CMDLIST_BIN arrived " + strLength);

				OnNewYearCMDListArrived(HeaderPartPacket.Param.par1, strLength, strContents);
				break;
			case 350:
				if (CSUtils.IsDebug())
					Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_ITEM_LIST_BIN");

				// All three trade list replies (350, 352, 356) pass only par1 as the total and
				// par2 as the index to the same trade window method. The byte payload is not used
				// in these cases.
				long list_total = HeaderPartPacket.Param.par1;
				long list_index = HeaderPartPacket.Param.par2;
				MelbeTra.GUIManager.Instance.Receive5576_WIN_Trade(list_total, list_index);
				break;
			case 352:
				if (CSUtils.IsDebug())
					Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_COMMANDER_LIST_BIN");

				long listTotalC = HeaderPartPacket.Param.par1;
				long listIndexC = HeaderPartPacket.Param.par2;
				MelbeTra.GUIManager.Instance.Receive5576_WIN_Trade(listTotalC, listIndexC);
				break;
			case 356:
				if (CSUtils.IsDebug())
					Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_MYLIST");

				long list_totalMy = HeaderPartPacket.Param.par1;
				long list_indexMy = HeaderPartPacket.Param.par2;
				MelbeTra.GUIManager.Instance.Receive5576_WIN_Trade(list_totalMy, list_indexMy);
				break;
			case 368:
				MelbeTra.GUIManager.Instance.ReceiveGwarApply(HeaderPartPacket.Param.par1, HeaderPartPacket.Param.par2);
				break;
			case 371:
				// par1 is a long, so it is narrowed to int before the cast to GWAR_STATE.
				MelbeTra.GUIManager.Instance.OnReceiveGWarState((GWAR_STATE)(int)HeaderPartPacket.Param.par1, HeaderPartPacket.Param.par2, strLength, strContents);
				break;
			case 373:
				OnRecvChaBillTicketInfo(HeaderPartPacket.Param.par3, HeaderPartPacket.Param.par4, strLength, strContents);
				break;
			case 377:
				CSRankManager.Instance.OnArrivedCSPDunRank(3, strLength, strContents);
				break;
			case 378:
				CSRankManager.Instance.OnArrivedCSPDunWeekRank(7, strLength, strContents);
				break;
			case 387:
				MelbeTra.GUIManager.Instance.EndOneRoundViewCountDown();
				break;
			case 400:
				// The ban list is cleared before the payload is parsed, so each reply replaces the
				// list instead of adding to it. The ban list GUI is refreshed only after both
				// steps.
				ResetChatBanList();
				OnReceivedChatBanList(strLength, strContents);
				MelbeTra.GUIManager.Instance.Update_5102_GRP_BanUserList();
				break;
			case 413:
				OnPresentInfoArrived(strLength, strContents);
				break;
			case 414:
				bool isServerUrl = false;
				// Only par1 == 1 selects the URL form of the server list. Any other value makes
				// OnGameServerListArrived read an 8-byte IP for each server.
				if (HeaderPartPacket.Param.par1 == 1L)
				{
					isServerUrl = true;
				}
				OnGameServerListArrived(strLength, strContents, isServerUrl);
				break;
			case 443:
				CSRankManager.Instance.OnArrivedCSGDunRankList(4, strLength, strContents);
				break;
			case 448:
				CSRankManager.Instance.OnArrivedCSRank(5, strLength, strContents);
				break;
			case 449:
				CSRankManager.Instance.OnArrivedCSRank(6, strLength, strContents);
				break;
			case 546:
				if (CSUtils.IsDebug())
					Debug.Log("PCCOMMAND_GC_ACK_CASHPOINTITEM_BIN arrived " + strLength);
				StoreItemsInven.Instance.OnReceiveCashBagItemList(strLength, strContents);
				MelbeTra.GUIManager.Instance.Add_5375_WIN_CashStore( "5375_TAB_01" );
				break;
			case 85:
				CSCurLocalMapInfo.Instance.OnArrivedNewLocalInfo(HeaderPartPacket.Param.par1, HeaderPartPacket.Param.par2, HeaderPartPacket.Param.par3, strLength, strContents);
				break;
			case 1:
				// The bind ID is the first strLength payload bytes read as ASCII, stored in
				// m_MobileBindID before the login connection is closed.
				m_MobileBindID = System.Text.Encoding.ASCII.GetString(strContents, 0, strLength);
				if (CSUtils.IsDebug()) Debug.Log("bindID: " + m_MobileBindID);
				CSLoginConnector.Instance.Disconnect();

				if (GlobalConfig.Instance.IsSkipLoginWindow == false)
				{
					string path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5152_WIN_Login");
					MelbeTra.GUIManager.Instance.DeleteGUIObject(path, 0f);
				}
				try
				{
					// A quick-login server ID of 0 means the server list should open. Any
					// exception from this check is caught and ignored, so the case still
					// completes.
					if (CSSecuritySocketPolicy.QuickLoginServerID == 0)
					{
						ResourceMgr.Instance.IsOpen_ServerList = true;
					}
				}
				catch
				{ }
				break;
			default:
				if (CSUtils.IsDebug())
				{
					Debug.Log("OnBinaryPacketArrivedOnPlayer is Default : Warrning" + HeaderPartPacket.Param.commandID);
				}
				break;
		}
	}
	#endregion
	private void OnAckOpenCouponUI(int strLength, params byte[] strContents)
	{
		UnityEngine.Debug.Log("[Coupon] OnAckOpenCouponUI called, strLength: " + strLength);
		
		// Open coupon UI
		string guiPath = UIPathInfo.Instance.GetGUIPath("StartView/Prefabs/5609_WIN_Coupon");
		// The existing coupon window is reused when found; otherwise it is created, so repeated
		// replies do not open a second copy.
		BitWindow couponWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(guiPath);
		if (couponWindow == null)
		{
			couponWindow = MelbeTra.GUIManager.Instance.AddGUIObjectWithFullPath(guiPath);
		}
		
		// Show unused coupons alert
		if (strLength > 0)
		{
			// Payload layout: a varint coupon count, then fixed 12-byte coupon entries. The offset
			// starts at the value inputBuf.Length() reports after the count has been read.
			CInputBuffer inputBuf = new CInputBuffer(strContents, 0);
			long couponCount = inputBuf.ReadVarint64();
			int offset = inputBuf.Length();
			
			UnityEngine.Debug.Log("[Coupon] couponCount: " + couponCount);
			
			System.Collections.Generic.List<string> couponList = new System.Collections.Generic.List<string>();
			int limit = Math.Min(strLength, strContents.Length);
			// The loop stops at the stated count or when fewer than 12 bytes remain. For example,
			// with strLength 25 and a 1-byte count of 2, entries are read at offsets 1 and 13,
			// ending exactly at 25.
			for (int i = 0; i < couponCount && offset >= 0 && offset + 12 <= limit; i++)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int j = 0; j < 12; j++)
				{
					byte b = strContents[offset + j];
					// Bytes outside printable ASCII 32 to 126, such as zero padding, are dropped,
					// so a 12-byte entry can yield a shorter string.
					if (b >= 32 && b <= 126) // 可打印 ASCII
					{
						sb.Append((char)b);
					}
				}
				string couponNum = sb.ToString();
				offset += 12;
				
				UnityEngine.Debug.Log("[Coupon] " + (i + 1) + ": " + couponNum);
				
				// An entry that was entirely non-printable yields an empty string. It is skipped,
				// and the alert shows only when at least one non-empty number remains.
				if (!string.IsNullOrEmpty(couponNum))
				{
					couponList.Add(couponNum);
				}
			}
			
			// 只有当有未使用的优惠券时才弹窗提示
			if (couponList.Count > 0)
			{
				// 拼接优惠券号码（用两个空格分隔）
				string couponNumbers = string.Join("  ", couponList.ToArray());
				
				MsgSystem.Instance.OnMsgWithString("NSYS_UNUSED_COUPON_STR_PARM", new string[] { couponNumbers });
			}
		}
	}

	private void OnAckWatchedLordList(int strLength, params byte[] strContents)
	{
		// The list is cleared even when the payload is empty, so an empty reply leaves no watched
		// lords.
		Instance.ClearWatchedLordList();
		if (strLength > 0)
		{
			CInputBuffer inputBuf = new CInputBuffer(strContents, 0);
			long count = inputBuf.ReadVarint64();
			for (int i = 0; i < count; ++i)
			{
				// Each entry is four varints in this fixed order: target AID, kill score, flag
				// count, auto-attack flag. Each is narrowed from long to int.
				int targetAID = (int)inputBuf.ReadVarint64();
				int killScore = (int)inputBuf.ReadVarint64();
				int falgCount = (int)inputBuf.ReadVarint64();
				int autoAttackFlag = (int)inputBuf.ReadVarint64();
				Instance.AddWatchedLord(targetAID, killScore, falgCount, autoAttackFlag);
			}
		}
		if (CSUtils.IsDebug()) Debug.Log("[WatchedLord] List received, count: " + Instance.GetWatchedLordList().Count);
	}

	private void OnAckAddWatchedLord(int strLength, params byte[] strContents)
	{
		if (strLength <= 0) return;
		CInputBuffer inputBuf = new CInputBuffer(strContents, 0);
		long result = inputBuf.ReadVarint64();
		long targetAID = inputBuf.ReadVarint64();
		if (CSUtils.IsDebug()) Debug.Log("[WatchedLord] Add result: " + result + ", targetAID: " + targetAID);
		// A result of 0 is the only case treated as success. The lord is added with zero score,
		// flag count and auto-attack, and the info window's Register button is swapped for Remove.
		if (result == 0)
		{
			Instance.AddWatchedLord((int)targetAID, 0, 0, 0);
			var win = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5601_WIN_GuildChaosUserInfo"));
			if (win != null)
			{
				win.SetHidableControl<BitButton>("5601_BTN_WatchedLord_Register", false);
				win.SetHidableControl<BitButton>("5601_BTN_WatchedLord_Remove", true);
			}
		}
	}

	private void OnAckRemoveWatchedLord(int strLength, params byte[] strContents)
	{
		if (strLength <= 0) return;
		CInputBuffer inputBuf = new CInputBuffer(strContents, 0);
		long result = inputBuf.ReadVarint64();
		long targetAID = inputBuf.ReadVarint64();
		if (CSUtils.IsDebug()) Debug.Log("[WatchedLord] Remove result: " + result + ", targetAID: " + targetAID);
		if (result == 0)
		{
			// On success the lord is removed, the info window shows Register again, and the rank
			// window's watched-lord table is rebuilt when that window is open.
			Instance.RemoveWatchedLord((int)targetAID);
			var win = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5601_WIN_GuildChaosUserInfo"));
			if (win != null)
			{
				win.SetHidableControl<BitButton>("5601_BTN_WatchedLord_Register", true);
				win.SetHidableControl<BitButton>("5601_BTN_WatchedLord_Remove", false);
			}
			var rankWin = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank"));
			if (rankWin != null)
			{
				var table = rankWin.GetControlByType<BitTextureTable>("5602_TXT_WatchedLordList");
				MelbeTra.GUIManager.Instance.Update_5602_TXT_WatchedLordList(table);
			}
		}
	}

	private void OnAckWatchedLordAutoAttack(int strLength, params byte[] strContents)
	{
		if (strLength <= 0) return;
		CInputBuffer inputBuf = new CInputBuffer(strContents, 0);
		long flag = inputBuf.ReadVarint64();
		long targetAID = inputBuf.ReadVarint64();
		if (CSUtils.IsDebug()) Debug.Log("[WatchedLord] AutoAttack: " + flag + ", targetAID: " + targetAID);
		// There is no result field here. The flag from the payload is applied to the stored lord
		// unconditionally before any GUI lookup.
		Instance.SetWatchedLordAutoAttack((int)targetAID, (int)flag);
		var rankWin = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank"));
		if (rankWin != null)
		{
			var table = rankWin.GetControlByType<BitTextureTable>("5602_TXT_WatchedLordList");
			int row, col;
			// The table row is found by the target AID as key, so only that lord's option toggle
			// is updated instead of rebuilding the whole table.
			if (table != null && table.GetRowAndColumnByKeyValue(targetAID, out row, out col))
			{
				var group = table.GetChild(row, col);
				if (group != null)
				{
					var toggle = group.GetControlByTypeOfContainer<BitToggle>("5602_TGL_InWatchedLord_Option_4");
					if (toggle != null)
					{
						// The toggle is on only when flag equals 1, and any other value turns it
						// off. It is set through SetValueWithoutEvent and enabled again
						// afterwards.
						toggle.SetValueWithoutEvent(flag == 1);
						toggle.Enabled = true;
					}
				}
			}
		}
	}

	private void OnAckChaosAutoAttackNoTarget()
	{
		// Cancelling the reserved "ChaosAutoAttackWatchdog" call and clearing IsRepeatChaosAttack
		// stops the repeat. The rank window then shows AutoAttack again and hides Cancel.
		SGTimer.CancelReserveFunctions("ChaosAutoAttackWatchdog");
		Instance.IsRepeatChaosAttack = false;
		var rankWin = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank"));
		if (rankWin != null)
		{
			rankWin.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", true);
			rankWin.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", false);
		}
	}

	#region ***** Etc *****

    /// <summary>
    /// PCCOMMAND_GC_CMDLIST_BIN
    /// </summary>
	private void OnNewYearCMDListArrived(long Count, int length, params byte[] inputBuf)
	{
		// The Count parameter is not read. The number of IDs comes only from the payload size, as
		// whole 8-byte little-endian values.
		List<long> CMDIDList = new List<long>();
		int offset = 0;
		int limit = Math.Min(length, inputBuf.Length);
		// Trailing bytes short of 8 are ignored. For example, a length of 20 yields two IDs and
		// leaves 4 bytes unread.
		while (offset + 8 <= limit)
		{
			long CMDID = BitConverter.ToInt64(inputBuf, offset);
			offset += 8;
			CMDIDList.Add(CMDID);
		}

		// プレスト上による出現時間
		float waitTime = 0.3f;
		// Each ID is scheduled at waitTime * i seconds (0, 0.3, 0.6 for three IDs) with its order
		// index. The last ID is also recorded so the GUI can tell when the sequence ends. An empty
		// list sets neither flag.
		for (int i = 0, imax = CMDIDList.Count; i < imax; i++)
		{
			long eventCMDID = CMDIDList[i];
			// CMDEffect開始
            MelbeTra.GUIManager.Instance.IsEventCMDEffect = true;
            // 最後のEventCMD
            if (imax == i + 1)
            {
                MelbeTra.GUIManager.Instance.EventLastCMDEID = eventCMDID;
            }
			// EffectListの時間によって、プレスト上の表示
            SGTimer.ReserveFunctions(waitTime * i, "UpdateGainEventCmd", Hash("CMDID", eventCMDID, "ORDER", i));
		}
	}

    /// <summary>
    /// サーバーリストが表示される。
    /// </summary>
	private void OnGameServerListArrived(int length, byte[] inputBuf, bool serverUrl)
	{
		// Records are parsed in sequence. A truncated or invalid field ends the loop, and the
		// records completed before it are still handed to CSGlobalGameServerInfo.
		List<CSGlobalGameServerInfo.GameServerData> gameServerList = new List<CSGlobalGameServerInfo.GameServerData>();

		// Set when any parsed record's ServerID matches a positive QuickLoginServerID. The check
		// comes before the name is validated, so a record that is later cut off can still set it.
		bool shuffle = false;

		int offset = 0;
		if (CSUtils.IsDebug()) Debug.Log(" ServerList Arrived   ");
		
		int limit = Math.Min(length, inputBuf.Length);
		while (offset < limit)
		{
			// 12 bytes is the smallest possible start: server ID, group index and name length at 4
			// bytes each.
			if (limit - offset < 12)
			{
				break;
			}

			CSGlobalGameServerInfo.GameServerData svdata = new CSGlobalGameServerInfo.GameServerData();

			svdata.ServerID = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;

			svdata.ServerGroupIndex = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;

			if (CSSecuritySocketPolicy.QuickLoginServerID > 0 && CSSecuritySocketPolicy.QuickLoginServerID == svdata.ServerID)
			{
				shuffle = true;
			}
			
			int nameLength = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			// A negative name length, or one longer than the remaining bytes, ends parsing so the
			// string read cannot overrun the buffer.
			if (nameLength < 0 || nameLength > limit - offset)
			{
				break;
			}
			// The name is decoded as UTF-16 little-endian (Encoding.Unicode), so nameLength counts
			// bytes, two per character.
			svdata.ServerName = System.Text.Encoding.Unicode.GetString(inputBuf, offset, nameLength);
			offset += nameLength;
			if (serverUrl == false)
			{
				if (limit - offset < 8)
				{
					break;
				}
                svdata.useURL = false;
				// In IP mode the address field is 8 bytes but is narrowed to int. A record with a
				// 6-byte name then takes 12 + 6 + 8 + 30 = 56 bytes.
				svdata.ServerIP = (int)BitConverter.ToInt64(inputBuf, offset);
				offset += 8;
			}
			else
			{
				if (limit - offset < 4)
				{
					break;
				}
                svdata.useURL = true;
				// In URL mode a 4-byte length comes before the ASCII URL bytes, and it is checked
				// against the remaining bytes like the name length.
				int request = BitConverter.ToInt32(inputBuf, offset);
				offset += 4;
				if (request < 0 || request > limit - offset)
				{
					break;
				}
				svdata.ServerURL = System.Text.Encoding.ASCII.GetString(inputBuf, offset, request);
				offset += request;
			}

			// The fixed tail is 30 bytes: port, user count, flag and player level (4 each), two
			// single-byte flags, then trade type, server type and leading country (4 each). That
			// is 16 + 2 + 12 = 30.
			if (limit - offset < 30)
			{
				break;
			}

			svdata.ServerPort = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			svdata.ServerUserCount = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;

			svdata.ServerFlag = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			svdata.playerLv = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;

			svdata.isLastPlayServer = inputBuf[offset];
			offset += 1;
			svdata.isCorpServer = inputBuf[offset];
			offset += 1;
			svdata.tradeType = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			svdata.ServerType = (CSGlobalGameServerInfo.ServerRoleType)BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
            svdata.leadingCountryID = BitConverter.ToInt32(inputBuf, offset);
			offset += 4;
			
			gameServerList.Add(svdata);
		}

		// The collected list is handed over before the local list is cleared. Clearing it
		// afterwards relies on SetServerDataList having taken what it needs during the call.
		CSGlobalGameServerInfo.Instance.SetServerDataList(gameServerList);
		gameServerList.Clear();
		gameServerList = null;
		
		// The quick-login branch runs only for a positive ID. With a match it connects directly;
		// without one it sets the server list to open. When the ID is not positive, this method
		// changes nothing further.
		if (CSSecuritySocketPolicy.QuickLoginServerID > 0)
		{
			if (shuffle)
			{
				CSSecuritySocketPolicy.ConnectGameServer_Quick();
			}
			else
			{
				ResourceMgr.Instance.IsOpen_ServerList = true;
			}
		}
	}
    #endregion
}
