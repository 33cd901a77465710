// String-table IDs of fixed messages. The code shows no numbers; plain values apart from StringDefine's.
public enum SGStringBoard { GSID_INPUT_FAIL_FOR_SPACE_TEXTFIELD = 7, GSID_GUILD_BASIC_APPLY_STR_1st }

// A packet command sent by its own number (Reservation casts it to PacketCommandID). The number
// is not shown by the code; 900 is clear of PacketCommandID's members.
public enum SGSharedPacketType { PKTTYPE_ACTIVE_ENTERDUNGEON = 900 }

// Nation system buff IDs (Nation.GetPlayerBuf). Value not shown by the code.
public enum SGkNationSystemTable { IncMonGetSilver = 1 }

// Key variable names of GUI contents (GUIManager.UpdateContents). Value not shown by the code.
public static class SMGUIType { public const long BS_PortraitEnemy = 1; }
