public partial class CSPlayer : UnityEngine.MonoBehaviour
{
    //--------------------------------------------------------------------
    // 채팅 채널 명령 관련
    //--------------------------------------------------------------------

    public void OnCommandWithVariableLengthString(LanvoTra.CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket,
                                                    int strLength,
                                                    params byte[] strContents)
    {

        // Each case reads only the header fields it needs (par1 to par4) and the first strLength
        // bytes of strContents. Names, notes and chat text are decoded as UTF-16 with
        // Encoding.Unicode, while message keys and store data are decoded as ASCII. Any id without
        // a case falls to default, which only logs, and only in debug builds.
        switch (HeaderPartPacket.Param.commandID)
        {
            // 37 and 79 are accepted and deliberately do nothing, so they never reach the default
            // branch's warning log.
            case 37:
                break;

            case 79:
                break;

            case 25:
                {
                    // Channel-add packets keep all their numeric data in the header: par1 is the
                    // channel id, par2 the leader, par3 the password and par4 the dungeon id. The
                    // payload holds only the channel name.
                    CSDungeonChannelMgr.DunChannelInfo channelInfo = new CSDungeonChannelMgr.DunChannelInfo();
                    channelInfo.channelID = HeaderPartPacket.Param.par1;
                    channelInfo.LeaderAID = HeaderPartPacket.Param.par2;
                    channelInfo.password = HeaderPartPacket.Param.par3;
                    channelInfo.dungeonID = HeaderPartPacket.Param.par4;
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("channelInfo.dungeonID = HeaderPartPacket.Param.par4= " + channelInfo.dungeonID);

                    // strLength counts bytes, not characters, because the name is UTF-16. For
                    // example, strLength 8 decodes to a 4-character name.
                    channelInfo.channelName = System.Text.Encoding.Unicode.GetString(strContents, 0, (int)strLength);
                    CSDungeonChannelMgr.Instance.AddChannelInfo_Dun(channelInfo);

                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("On ChannelItem : " +
                                          channelInfo.channelID.ToString() + " length : " + channelInfo.channelName + " " + channelInfo.password);
                }
                break;
            case 26:
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("Delete Channel from server");

                    // The delete path fills only the channel id, leader and name. Password and
                    // dungeonID keep the default values of a new DunChannelInfo.
                    CSDungeonChannelMgr.DunChannelInfo channelInfo = new CSDungeonChannelMgr.DunChannelInfo();
                    channelInfo.channelID = HeaderPartPacket.Param.par1;
                    channelInfo.LeaderAID = HeaderPartPacket.Param.par2;
                    channelInfo.channelName = System.Text.Encoding.Unicode.GetString(strContents, 0, (int)strLength);

                    CSDungeonChannelMgr.Instance.DeleteChannelInfo_Dun(channelInfo);
                }
                break;
            case 24:
                {
                    // The chat packet is not decoded here: all four header values, the length and
                    // the raw payload go to CSChatManager as they are.
                    long cmdvar1 = HeaderPartPacket.Param.par1;
                    long cmdvar2 = HeaderPartPacket.Param.par2;
                    long cmdvar3 = HeaderPartPacket.Param.par3;
                    long cmdvar4 = HeaderPartPacket.Param.par4;

                    CSChatManager.Instance.OnReceiveChat(cmdvar1,
                                                        cmdvar2,
                                                        cmdvar3,
                                                        cmdvar4,
                                                        strLength,
                                                        strContents);
                }
                break;

            case 43:
                {
                    /*
                     * External service Event line infomation.
                     * */

                    string szStringESS = System.Text.Encoding.ASCII.GetString(strContents, 0, strLength);
                    // The payload is an ASCII name, logged in debug builds and then passed to
                    // OpenESS. The header parameters are ignored.
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log(strLength + " ESSName:" + szStringESS);

                    CSEventController.Instance.OpenESS(szStringESS);
                    break;
                }



            case 83: /* 5: PCOMMANDID_GC_UPDATEUSERPLAYERNAME_BIN */
                {
                    // Name update: the payload is the UTF-16 name, and par1 to par4 carry account
                    // id, level, elo and guild id in that order.
                    string newName = System.Text.Encoding.Unicode.GetString(strContents, 0, strLength);
                    long accountId = HeaderPartPacket.Param.par1;
                    long level = HeaderPartPacket.Param.par2;
                    long elo = HeaderPartPacket.Param.par3;
                    long guildid = HeaderPartPacket.Param.par4;

                    // The name cache in CSUsersInfo is updated whether or not a PlayerInfoManager
                    // exists for this account.
                    CSUsersInfo.Instance.UpdateUserPlayerNameInfo(newName, accountId, level);

                    // GetPlayerInfo can return null for an account that is not tracked. In that
                    // case the stat updates are skipped, but the name update and the
                    // reserved-message check still run.
                    LanvoTra.PlayerData.PlayerInfoManager pinfo = GetPlayerInfo(accountId);
                    if (pinfo != null)
                    {
                        // The level is stored under the named constant, while elo and guild id use
                        // the raw keys 21069 and 21017.
                        pinfo.UpdateNormalData(GlobalStaticDefine.PLAYEROBJ_LEV_21028, level);
                        pinfo.UpdateNormalData(21069, elo);
                        pinfo.UpdateNormalData(21017, guildid);
                    }

                    // Runs last, after the name and stats for accountId have already been written.
                    MsgSystem.Instance.CheckReservedSysMessage(accountId);
                    break;
                }
            case 84: /* 6: PCOMMANDID_GC_UPDATEUSERNOTE_BIN */
                {
                    // Despite its name, newName holds the note text that is stored into NoticeStr.
                    string newName = System.Text.Encoding.Unicode.GetString(strContents, 0, strLength);
                    long accountId = HeaderPartPacket.Param.par1;

                    LanvoTra.PlayerData.PlayerInfoManager pinfo = GetPlayerInfo(accountId);
                    if (pinfo != null)
                    {
                        pinfo.NoticeStr = newName;
                    }

                    // The GUI notice refreshes only when the note belongs to this client's own
                    // account, compared against GetAID(). Notes for other accounts only update
                    // their PlayerInfoManager.
                    if (accountId == GetAID())
                    {
                        MelbeTra.GUIManager.Instance.UpdateMyNotice();
                    }

                    break;
                }

            case 337: /* 19: PCCOMMAND_GC_BROADCAST_CHAT_BIN
                                PCCOMMAND_GC_SERVER_SHUTDOWN_VAR1*/
                {
                    // This overload takes no header parameters, only the length and the raw
                    // payload.
                    CSChatManager.Instance.OnReceiveChat(strLength, strContents);
                }
                break;

            case 391: /* 23: PCOMMANDID_GC_UPDATEGUILD_VAR1 */
                {
                    long AID = HeaderPartPacket.Param.par1;

                    // Only par1 is used. The payload is passed through unparsed for GUIManager to
                    // decode.
                    MelbeTra.GUIManager.Instance.OnReceiveChangeName(AID, strLength, strContents);
                    break;
                }

            case 404:
                {
                    // The payload is an ASCII message key. It is looked up in the "MsgSystem" CSV
                    // table, column "MSGS_NUM", to get a numeric message id.
                    string varType = System.Text.Encoding.ASCII.GetString(strContents, 0, strLength);
                    long msgNum = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_NUM", varType);
                    long msgSrcAID, msgDstAID, msgErrorNum, msgHotMin;
                    msgSrcAID = HeaderPartPacket.Param.par1;
                    msgDstAID = HeaderPartPacket.Param.par2;
                    msgErrorNum = HeaderPartPacket.Param.par3;
                    msgHotMin = HeaderPartPacket.Param.par4;
                    // -1 means the key was not found in the table. The method returns without
                    // showing anything; because nothing follows the switch, this behaves like
                    // break.
                    if (msgNum == -1)
                    {
                        if (CSUtils.IsDebug())
                            UnityEngine.Debug.Log("msg id can't find strMsgID: " + varType);
                        return;
                    }

                    // If any of source AID, destination AID or error number is nonzero, all three
                    // are sent as an argument array. If all three are zero, the overload without
                    // arguments is used. par4 (msgHotMin) is passed in both cases.
                    if (msgSrcAID != 0 || msgDstAID != 0 || msgErrorNum != 0)
                    {
                        MsgSystem.Instance.OnMsgFromServer(msgNum, msgHotMin, new object[] { msgSrcAID, msgDstAID, msgErrorNum });
                    }
                    else
                    {
                        MsgSystem.Instance.OnMsgFromServer(msgNum, msgHotMin);
                    }
                    break;
                }
            case 423:
                /* 
                 * 25 : PCOMMANDID_GC_UPDATERECOMMENDERLIST_BIN
                 * */
                {
                    // 멘토 & 추천인리스트
                    ResetRecommenderList();
                    // Runs right after ResetRecommenderList, so parsing starts from the reset
                    // state rather than adding to a previous list.
                    OnReceivedRecommenderList(strLength, strContents);

                    // 멘토 리스트 받으면 무조건 차단 리스트를 받으면서, 해제시점의 버그를 해결함.
                    MelbeTra.GUIManager.Instance.DeleteBlockStateUI();
                    // The recommend window opens only after the list has been parsed and the
                    // block-state UI deleted.
                    MelbeTra.GUIManager.Instance.Open_5593_WIN_Recommend();
                    break;
                }
            case 427: /* 26 : PCOMMANDUD_GC_MOVEGUILDAREA_BIN */
                {
                    // The background controller is notified first. The local map then builds the
                    // guild-area sprite from the payload.
                    CSBackGroundViewController.Instance.OnReceiveMoveGuildArea();
                    CSLocalMapViewController.Instance.MakeGuildAreaObjectSprite(strLength, strContents);
                    break;
                }

            case 433: /* 27 : PCCOMMANDID_GC_AGIT_BUILDING_BIN */
                {
                    MelbeTra.GUIManager.Instance.OnStatusGuildAgit(strLength, strContents);
                    break;
                }
            case 436: /* 29 : PCCOMMAND_GC_UPDATE_STATUS_GUILD_JOB_BIN */
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_UPDATE_STATUS_GUILD_JOB_BIN");

                    // 304 is the job type this branch treats as the roulette. Any other job type
                    // takes the generic agit-status path.
                    const int rouletteJobType = 304;

                    AgitBldgSlot jobSlot = new AgitBldgSlot();
                    int offset = 0;
                    // Parses a single AgitBldgSlot starting at byte 0. strLength is not checked
                    // here, so the payload is expected to hold at least one whole slot.
                    jobSlot.FromBinary(offset, strContents);

                    // Roulette slot: if remaining time is above zero, the roulette is treated as
                    // running and started in the UI. At zero or below, it is stopped with par1 to
                    // par3 as the result values.
                    if ((int)jobSlot.jobType == rouletteJobType)
                    {
                        if (jobSlot.GetCurRemainTime() > 0)
                        {
                            MelbeTra.GUIManager.Instance.OnStartRoulette();
                        }
                        else
                        {
                            long rouletteVar1 = HeaderPartPacket.Param.par1;
                            long rouletteVar2 = HeaderPartPacket.Param.par2;
                            long rouletteVar3 = HeaderPartPacket.Param.par3;
                            MelbeTra.GUIManager.Instance.OnStopRoulette(rouletteVar1, rouletteVar2, rouletteVar3);
                        }
                    }
                    else
                    {
                        MelbeTra.GUIManager.Instance.OnUpdateStatusGuildAgit(jobSlot);
                    }
                    break;
                }
            case 477:
                {
                    // The flag-war log is parsed before the agit board window opens, so the window
                    // is created after the data is in place.
                    CSContentsLogManager.Instance.OnReceive_Parsing_GuildFlagWarLog(strLength, strContents);                    
                    MelbeTra.GUIManager.Instance.Open_5515_WIN_AgitBoard();                    
                    break;
                }
            case 638: /* 30 : PCCOMMAND_GC_SETTING_TIME_VAR1 */
                {
                    /* 30 : CheckFlagWarTime */
                    CSRankManager.Instance.ParseSettleTimeInfo(strLength, strContents);
                    break;
                }
            case 639:
                {
                    // Like the neighbouring manager cases, this only forwards the raw length and
                    // payload. No header parameter is read.
                    CSRotationManager.Instance.ParseRotationInfo(strLength, strContents);
                    break;
                }

            case 641:
                {
                    CSRotationManager.Instance.ParseMyOrder(strLength, strContents);
                    break;
                }
            // This case sits out of numeric order, which does not matter in a C# switch; ids only
            // need to be unique.
            case 478: /* PCCOMMAND_GC_ACK_GUILDFLAGWAR_ORDER_EVERYDAY_START*/
                {
                    LanvoTra.PlayerData.GuildManager.Instance.ParseGuildFlagwarRankList(strLength, strContents);
                    break;
                }
            case 502:
                {
                    /* 33 : PCCOMMAND_GC_RANK_GUILD_ROW */
                    CSRaidInfo.Instance.ParseRaidGuildRankList(strLength, strContents);
                    break;
                }

            case 503:
                {
                    /* 35 : PCCOMMAND_GC_GUILD_RAID_RANK_PERSONAL_BIN */

                    CSRaidInfo.Instance.ParseRaidPersonalRankList(strLength, strContents);
                    break;
                }

            case 504:
                {
                    /* 38 : PCCOMMAND_GC_RAID_CLEARRANK_INIT_BIN */
                    CSRaidInfo.Instance.ParseMyGuildRaidInfoList(strLength, strContents);
                    break;
                }

            case 505:
                {
                    /*  45 : PCCOMMAND_GC_RAID_VAR6 */
                    CSRaidInfo.Instance.ParseMyGuildRaidInfoUserDealPointList(strLength, strContents);
                    break;
                }

            case 511:
                {
                    CSRaidInfo.Instance.ParseRaidFirstDPPerSonalOrderList(strLength, strContents);
                    break;
                }

            /* Login process */
            case 461:
                {
                    /*
                     * List of servers and characters currently connected to my account
                     */
                    int offset = 0;
                    // Each record is laid out as server id (int32), AID (int32), level (int32),
                    // name byte length (int16), then the UTF-16 name bytes, all read by
                    // BitConverter in host byte order. For a 2-character name the length field is
                    // 4, so the record takes 4+4+4+2+4 = 18 bytes and offset moves from 0 to 18.
                    // The loop stops once offset reaches strLength.
                    while (offset < strLength)
                    {
                        int srvID = System.BitConverter.ToInt32(strContents, offset);
                        offset += sizeof(System.Int32);

                        int aID = System.BitConverter.ToInt32(strContents, offset);
                        offset += sizeof(System.Int32);

                        int level = System.BitConverter.ToInt32(strContents, offset);
                        offset += sizeof(System.Int32);

                        System.Int16 nicknameStringLen = System.BitConverter.ToInt16(strContents, offset);
                        offset += sizeof(System.Int16);
                        // nicknameStringLen is a byte count, so offset advances by bytes and the
                        // name holds half as many characters.
                        string name = System.Text.Encoding.Unicode.GetString(strContents, offset, nicknameStringLen);
                        offset += nicknameStringLen;

                        if (CSUtils.IsDebug())
                        {
                            UnityEngine.Debug.Log("srvID:" + srvID + " AID:" + aID + " level:" + level + " name:" + name);
                        }

                        LanvoTra.CSGlobalGameServerInfo.UserCharacterData userCharacter
                            = new LanvoTra.CSGlobalGameServerInfo.UserCharacterData();

                        userCharacter.ServerID = srvID;
                        userCharacter.AID = aID;
                        userCharacter.Level = level;
                        userCharacter.Name = name;

                        // Each parsed record is added as its own UserCharacterData, in payload
                        // order.
                        LanvoTra.CSGlobalGameServerInfo.Instance.AddUserCharacterData(userCharacter);
                    }

                    // A zero-length payload means no characters were listed, so the client
                    // disconnects and shows the EVESYS_CONTACT_FAILED message. A nonempty list
                    // instead hides the server list and opens the event account list.
                    if (strLength > 0)
                    {
                        System.Collections.Generic.List<long> userCharacterIDList = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterList();

                        // This loop only prints the stored character data, using LogError so it
                        // stands out. In non-debug builds it iterates without any effect.
                        for (int i = 0; i < userCharacterIDList.Count; ++i)
                        {
                            long characterAID = userCharacterIDList[i];
                            LanvoTra.CSGlobalGameServerInfo.UserCharacterData userCharacter
                                = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterData(characterAID);
                            if (CSUtils.IsDebug())
                            {
                                UnityEngine.Debug.LogError(
                                    userCharacter.Name + "  "
                                    + userCharacter.AID + " "
                                    + userCharacter.Level + "  "
                                    + userCharacter.ServerID);
                            }
                        }

                        // The prefab path goes through GetConvertPathByPlatfrom, so the same
                        // logical window resolves to the current platform's prefab.
                        string path =
                                UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List");
                        BitForm gslist =
                                MelbeTra.GUIManager.Instance.FindGUIForm(path);

                        // The server-list form is hidden, not destroyed, and only if FindGUIForm
                        // found it.
                        if (gslist != null)
                        {
                            gslist.gameObject.SetActive(false);
                        }

                        // For these two server types, the change-account button inside the
                        // server-list form is also hidden.
                        if ((GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE) ||
                            (GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE_Test))
                        {
                            MelbeTra.GUIManager.Instance.SetVisibleControl<BitButton>(gslist, "5150_BTN_ChangeAccount", false);
                        }

                        string eventAccountListPath =
                                UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5158_WIN_EventAccountList");

                        // The event account list window is added by full path after the server
                        // list has been hidden.
                        MelbeTra.GUIManager.Instance.AddGUIObjectWithFullPath(eventAccountListPath);
                    }
                    else
                    {
                        CSGameConnector.Instance.Disconnect();
                        MsgSystem.Instance.OnMsg("EVESYS_CONTACT_FAILED");
                    }
                    break;
                }
            case 456:
                {
                    // The store acknowledgement cases (456, 458, 466, 468) only decode the ASCII
                    // payload and log it in debug builds. They change no state. In 456 and 466,
                    // par1 is the order number, formatted only for the log line.
                    string signData = System.Text.Encoding.ASCII.GetString(strContents, 0, (int)strLength);
                    long orderNum = HeaderPartPacket.Param.par1;
                    string strOrderNum = orderNum.ToString();
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("iabtrace PCCOMMAND_GC_IAB_START_ACK: "
                        + strOrderNum
                        + " productId: " + signData);
                    }
                }
                break;
            case 458: //PCCOMMAND_GC_IAB_RECHARGE_ACK 구글 플레이스토어 상점으로부터 영수증 발급이 끝난 시점
                {
                    // Receipt-complete acknowledgement: the whole payload is treated as one ASCII
                    // string and only logged.
                    string signData = System.Text.Encoding.ASCII.GetString(strContents, 0, (int)strLength);
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("iabtrace PCCOMMAND_GC_IAB_RECHARGE_ACK: "
                            + signData);
                    }
                }
                break;

            case 466: //Tstore 최초 결제 시작 요청에 대한 결과
                {
                    string signData = System.Text.Encoding.ASCII.GetString(strContents, 0, (int)strLength);
                    long orderNum = HeaderPartPacket.Param.par1;
                    string strOrderNum = orderNum.ToString();
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("iabtrace PCCOMMAND_GC_IAB_START_ACK_TSTORE: "
                                            + strOrderNum + " productId: " + signData);
                    }
                }
                break;
            case 468: //PCCOMMAND_GC_IAB_RECHARGE_ACK_TSTORE TStore로부터 영수증 발급이 끝난 시점
                {
                    string signData = System.Text.Encoding.ASCII.GetString(strContents, 0, (int)strLength);
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("iabtrace PCCOMMAND_GC_IAB_RECHARGE_ACK_TSTORE: "
                                                + signData);
                    }
                }
                break;
            case 513: //자율전쟁
                {
                    // Free-war data is forwarded as length plus payload for CSFreeWar to parse.
                    CSFreeWar.Instance.ParseFreeWarBasicInfo(strLength, strContents);
                    break;
                }
            case 514:
                {
                    CSFreeWar.Instance.ParseFreeWarUserInfoRankList(strLength, strContents);
                    break;
                }
            case 524:
                // A single statement with no braces; it behaves the same as the braced cases.
                CSUsersInfo.Instance.OnReceiveManToManInfoList(strLength, strContents);
                break;
            case 534:
                {
                    // Chaos rank lists, for players here and for guilds in the next case, are
                    // parsed entirely inside GuildManager.
                    LanvoTra.PlayerData.GuildManager.Instance.OnReciveGuildChaosPlayerRankList(strLength, strContents);
                }
                break;
            case 535:
                {
                    LanvoTra.PlayerData.GuildManager.Instance.OnReciveGuildChaosGuildRankList(strLength, strContents);
                }
                break;
            case 539:
                {
                    // The attack result payload is handed to CSBattleObjectMgr without any header
                    // data.
                    CSBattleObjectMgr.Instance.OnResultAttackPar9(strLength, strContents);                   
                    break;                
                }
            case 542:
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_CHAOSLOG_PERSONAL_BIN len:" + strLength);
                    // The log type CHAOS_USER tells the shared log parser which kind of chaos log
                    // this payload holds.
                    CSContentsLogManager.Instance.OnReceive_Parsing_ChoasLog(ContentsLogType.CHAOS_USER, strLength, strContents);
                }
                break;
            default:
                {
                    // Unknown ids are ignored except for this debug-only log of the id.
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("OnCommandWithVariableLengthString is defuat : Warnning " + HeaderPartPacket.Param.commandID);
                }
                break;
        }
    }

    /// <summary>
    /// Returns the shared game server id, unless the client is already on that server, in which
    /// case it returns the origin server id. For example, with shared id 7 and current id 3 it
    /// returns 7; with current id 7 it returns OriginGameServerID, so repeated moves alternate
    /// between the two.
    /// </summary>
    public long GetTargetServerID()
    {
        // The initial 0 is always overwritten by the shared server id on the next assignment.
        long serverId = 0;

        serverId = LanvoTra.CSGlobalGameServerInfo.Instance.GetShareGameServerID();

        if (GlobalConfig.Instance.CurGameServerID == serverId)
        {
            serverId = GlobalConfig.Instance.OriginGameServerID;
        }
        return serverId;
    }


    public void ReqChangeGameServer()
    {
        // ReqChangeServerState works as a one-shot guard: once set, later calls send nothing.
        // Nothing in this method clears it again.
        if (GlobalConfig.Instance.ReqChangeServerState == false)
        {
            GlobalConfig.Instance.ReqChangeServerState = true;

            long targetServerId = GetTargetServerID(); //targetServerID

            // A 64-byte scratch buffer holds the single varint. Only output.Length() bytes of it
            // are sent.
            byte[] buf = new byte[LanvoTra.VarParser.PACKETSIZE_64];
            DralaTec.COutputBuffer output = new DralaTec.COutputBuffer(buf);

            output.WriteVariant64(targetServerId);

            // The server's reply arrives as PCCOMMAND_GC_ACK_REQ_CHANGE_SERVER_VAR1, which
            // ProcessSerializedPacket handles by closing the connection.
            CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_GC_REQ_CHANGE_SERVER_VAR1, output.Length(), buf);
        }
    }

    /// <summary>
    /// Dispatches varint-encoded packets by casting the raw command id to PacketCommandID.
    /// Fixed-shape cases read their values with a CInputBuffer starting at byte 0. Ids without a
    /// case are dropped silently by the default branch.
    /// </summary>
    public void ProcessSerializedPacket(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
    {
        switch ((LanvoTra.PacketCommandID)a_PacketCommanderID)
        {
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_BATTLE_UPDATE_DATA_VAR_BIN:                   // 558
                {
                    System.Collections.Generic.List<LanvoTra.VarDataPair> basicInformation = new System.Collections.Generic.List<LanvoTra.VarDataPair>();
                    int offset = 0;
                    // Each iteration reads one varint32 key and one varint64 value from a fresh
                    // CInputBuffer at the current offset. The bytes that buffer consumed move
                    // offset forward and reduce dataLength by the same amount. For example, with
                    // dataLength 9, a pair taking 3 bytes moves offset from 0 to 3 and leaves 6.
                    // The loop ends when dataLength reaches zero or below.
                    while (dataLength > 0)
                    {
                        DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, offset);

                        int boon = (int)input.ReadVarint32();
                        long value = input.ReadVarint64();
                        offset += input.Length();
                        dataLength -= input.Length();

                        LanvoTra.VarDataPair varDataPairElement = new LanvoTra.VarDataPair();
                        varDataPairElement.Var = boon;
                        varDataPairElement.Value = value;

                        basicInformation.Add(varDataPairElement);

                    }
                    // The battle data receives the whole list in one call, after every pair has
                    // been read.
                    CSBattleObjectMgr.Instance.m_Battledata.UpdateActionList(basicInformation);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_REQ_CHANGE_SERVER_VAR1: //560
                if (CSUtils.IsDebug())
                    UnityEngine.Debug.LogError("PCCOMMAND_CG_ACK_REQ_CHANGE_SERVER_VAR1");

                // Close is not called directly. LeanTween runs it after 0.1 seconds, so the
                // current handler and call stack finish first.
                LeanTween.delayedCall(0.1f, () =>
                {
                    CSGameConnector.Instance.Close();
                });
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_LOG_OUT_JEWELDUN_BIN:
                // Leaving the shared dungeon only clears the shared free-war state.
                CSFreeWar.Instance.ClearShareFreeWarInfo();
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ENTER_SUB_JEWELDUN_VAR4:     //OnArrivedSharedFreeWarUserInfo 
                {
                    CSFreeWar.Instance.OnArrivedSharedFreeWarUserInfo(dataLength, DataBuf);
                    break;
                }

            case LanvoTra.PacketCommandID.PCCOMMAND_GC_POST_SUB_JEWELDUN_RANK_VAR1:     //OnArrivedFreeWarUserRankList
                {
                    // The rank packet's payload is not read here; the call takes no arguments.
                    CSFreeWar.Instance.Receive_ShareFreewarRanking();
                    break;
                }
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_RES_TRANSCEND_USE_VAR2:
                {
                    // The payload is two varints in a fixed order: hero id, then current
                    // experience.
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long heroID = input.ReadVarint64();
                    long curExp = input.ReadVarint64();
                    MelbeTra.GUIManager.Instance.UpdateTranscendItemResult(heroID, curExp);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_RES_REVIVE_USE_VAR2:
                {
                    // Same layout as the transcend result: hero id, then the level reached.
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long heroID = input.ReadVarint64();
                    long toLv = input.ReadVarint64();
                    MelbeTra.GUIManager.Instance.UpdateReviveItemResult(heroID, toLv);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_FAILED_ATTACK_RAID_VAR0:
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_FAILED_ATTACK_RAID_VAR0");

                    // The repeat-raid flag is cleared before the PVE result window is removed,
                    // with zero delay.
                    Instance.IsRepeatRaid = false;
                    MelbeTra.GUIManager.Instance.DeleteGUIObject(
                        UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"), 0.0f);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_COUNTRY_VAR1:
                {
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    // The country code is read only for the debug log. The actual reaction is
                    // reinitialising the special-monster data in CSVDataParser.
                    long countryCode = input.ReadVarint64();
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("국가변경 PCCOMMAND_GC_ACK_HANGE_COUNTRY_VAR1," + countryCode);

                    CSVDataParser.Instance.Init_DicMosSpecial();
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACCEPT_CMDRV_PAR2: // shared revival ack
                {
                    // The payload holds character id and account id as two varints, passed on to
                    // the revive UI handler.
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long charId = input.ReadVarint64();
                    long aId = input.ReadVarint64();
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_REQ_CMDRV_PAR2 " + charId + " " + aId);

                    MelbeTra.GUIManager.Instance.OnReceivedRevive(charId, aId);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_FAILED_CMDRV_PAR0:
                {
                    // A failed shared revive only logs in debug builds and changes nothing.
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_CMDRV_FAILED_PAR0");
                }
                break;
            // 보짱의 전당 입장
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ENTER_JEWELDUN_VAR1:
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCOMMANDID_GC_ENTER_JEWELDUN_VAR1");

                    // The single varint is stored as JewelNationTID on DungeonManager for later
                    // use.
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long nationTID = input.ReadVarint64();
                    LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID = nationTID;
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_OUT_DUNGEON_VAR2:
                {
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long troopsId = input.ReadVarint64();
                    long aId = input.ReadVarint64();
                    // This log is not wrapped in IsDebug, so it prints in every build. The troops
                    // object with the first varint's id is then deleted.
                    UnityEngine.Debug.LogError("Dungeon Out : " + troopsId + " " + aId);

                    LanvoTra.PlayerData.DungeonManager.Instance.DeleteTroopsObject(troopsId);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0:
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0");

                    // The payload is ignored; the packet only triggers a HUD refresh.
                    TSingleton<UIPrefabManager>.Instance.UpdateHUD();
                }
                break;

            case LanvoTra.PacketCommandID.PCCOMMAND_GC_PVE_GAINITEMLIST_BIN_VAR:
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_PVE_GAINITEMLIST_BIN_VAR");

                    // IsRewardAct is set here and read by the REQ_RES_END_DUN case, which opens
                    // the reward UI once and clears the flag again. Note that ReceiveDropList
                    // takes buffer first and length second, the reverse of most handlers here.
                    LanvoTra.PlayerData.DungeonManager.Instance.IsRewardAct = true;
                    LanvoTra.PlayerData.DungeonManager.Instance.ReceiveDropList(DataBuf, dataLength);

                }
                break;
            
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_DUNGEON_LIFE_FULL:
                {
                    // Only sets a flag for DungeonManager to read; no UI is opened here.
                    LanvoTra.PlayerData.DungeonManager.Instance.IsOpenReviveUI = true;              
                }
                break;
            
                
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_CM_LOTT_VAR1:
                {
                    // The lottery window opens on one packet, and its content is filled by the
                    // BIN_VAR packet in the next case.
                    MelbeTra.GUIManager.Instance.Open_5801_WIN_LotteryMission();
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_CM_LOTT_BIN_VAR:
                {
                    // Lottery data is stored first and the window updated afterwards, so the
                    // update sees the new data.
                    LanvoTra.PlayerData.LotteryInfoManager.Instance.OnArrivedPacketFromServer(dataLength, DataBuf);
                    MelbeTra.GUIManager.Instance.Update_5801_WIN_LotteryMission();
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_CMLOTT_MO_BIN:
                {
                    // The payload goes to OnDebugPacket unchanged.
                    OnDebugPacket(dataLength, DataBuf);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_REQ_RES_END_DUN_BIN_VAR:
                {
                    // The reward window opens only if a drop list arrived earlier and set
                    // IsRewardAct. The flag is reset right after, so a second end packet opens
                    // nothing.
                    if (LanvoTra.PlayerData.DungeonManager.Instance.IsRewardAct == true)
                    {
                        CSS5_1 s5_1 = (CSS5_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s5_1", true, false);
                        s5_1.InitUI();

                        LanvoTra.PlayerData.DungeonManager.Instance.IsRewardAct = false;
                    }
                }
                break;
            case LanvoTra.PacketCommandID.PCOMMAND_GC_REQ_CMDAW_PAR2:
                {
                    // Awake request: character id and account id are read as two varints, as in
                    // the evolution case below.
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long charId = input.ReadVarint64();
                    long aId = input.ReadVarint64();
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_REQ_CMDAW_PAR2 " + charId + " " + aId);

                    MelbeTra.GUIManager.Instance.OnReceivedAwake(charId, aId);
                }
                break;
            // evolution
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_REQ_CMDEV_PAR2:
                {
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long charId = input.ReadVarint64();
                    long aId = input.ReadVarint64();
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_REQ_CMD_EV_PAR2 " + charId + " " + aId);

                    MelbeTra.GUIManager.Instance.OnReceivedEvolution(charId, aId);
                }
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_GUILD_MEMBER_LOGOUT_PAR1:
                {
                    DralaTec.CInputBuffer input = new DralaTec.CInputBuffer(DataBuf, 0);
                    long aid = input.ReadVarint64();
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("PCCOMMAND_GC_GUILD_MEMBER_LOGOUT_PAR1 " + aid);

                    // If no player info exists for the logged-out guild member, nothing happens at
                    // all. Otherwise key 21074 is set to 0, the guild war UI is refreshed, and the
                    // guild tab of the chat output window is updated.
                    LanvoTra.PlayerData.PlayerInfoManager playerInfo = Instance.GetPlayerInfo(aid);
                    if(playerInfo != null)
                    {
                        playerInfo.UpdateNormalData(21074, 0);
                        MelbeTra.GUIManager.Instance.UpdateGuildWar();

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput");
                        MelbeTra.GUIManager.Instance.UpdateControlSpecial<BitToggle>(path, "5101_TAB_Guild", null);
                    }
                }
                break;
            //revive ack
            case LanvoTra.PacketCommandID.PCOMMAND_GC_ACCEPT_CMDRV_PAR2:

                // Recognised and intentionally left without action, as is the awake ack below.
                break;
            //awake ack
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACCEPT_CMDAW_PAR2:

                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_OPEN_COUPON_UI_BIN:
                // This coupon log runs in every build, not only debug builds.
                UnityEngine.Debug.Log("[Coupon] PCCOMMAND_GC_ACK_OPEN_COUPON_UI_BIN received, dataLength: " + dataLength);
                OnAckOpenCouponUI(dataLength, DataBuf);
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_WATCHED_LORD_LIST_BIN:
                // The watched-lord acknowledgements each forward length and payload to a dedicated
                // handler method on this class.
                OnAckWatchedLordList(dataLength, DataBuf);
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_ADD_WATCHED_LORD:
                OnAckAddWatchedLord(dataLength, DataBuf);
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_REMOVE_WATCHED_LORD:
                OnAckRemoveWatchedLord(dataLength, DataBuf);
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_ACK_WATCHED_LORD_AUTO_ATTACK:
                OnAckWatchedLordAutoAttack(dataLength, DataBuf);
                break;
            case LanvoTra.PacketCommandID.PCCOMMAND_GC_CHAOS_AUTO_ATTACK_NO_TARGET:
                // The no-target notice carries no payload data; the handler takes no arguments.
                OnAckChaosAutoAttackNoTarget();
                break;
            // Unknown serialized commands are ignored without logging.
            default: break;
        }
    }

    /// <summary>
    /// Returns true for every special state other than NONE.
    /// </summary>
    public bool IsSpecialState()
    {
        if (PlayerSpecialState == LanvoTra.SPECIALSTATE.NONE)
            return false;

        return true;
    }

    #region property
    /// <summary>
    /// A plain wrapper over _playerSpecialState. Setting it performs no validation and sends no
    /// notification.
    /// </summary>
    public LanvoTra.SPECIALSTATE PlayerSpecialState
    {
        get
        {
            return _playerSpecialState;
        }
        set
        {
            _playerSpecialState = value;
        }
    }

    /// <summary>
    /// A plain wrapper over the _isESSOpend field, with no other side effects.
    /// </summary>
    public bool IsESSOpened
    {
        get
        {
            return _isESSOpend;
        }
        set
        {
            _isESSOpend = value;
        }
    }
    #endregion

    /// <summary>
    /// Returns the same value as the PlayerSpecialState getter.
    /// </summary>
    public LanvoTra.SPECIALSTATE GetCurSpecialState()
    {
        return PlayerSpecialState;
    }

    /// <summary>
    /// True only for DUNGEON_RAID, DUNGEON_REAVAL and DUNGEON_TRAINING. Any other special state,
    /// and NONE, returns false.
    /// </summary>
    public bool IsDungeionSpecialState()
    {
        if (PlayerSpecialState == LanvoTra.SPECIALSTATE.DUNGEON_RAID
           || PlayerSpecialState == LanvoTra.SPECIALSTATE.DUNGEON_REAVAL
           || PlayerSpecialState == LanvoTra.SPECIALSTATE.DUNGEON_TRAINING)
        {
            return true;
        }

        return false;
    }
}
