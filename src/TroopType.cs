// Battle enums. The code shows none of their numbers, except where a comment says otherwise;
// the rest are plain distinct values.

// A skill's range type (the ASK_RANGETYPE column), the key of BattleViewForDesign's actions.
public enum TroopType { myself, myTeamMem, myteam, shortMelee, shortRow, shortCol, shortAll, longRange, longRow, longCol, longAll }

public enum VAL_SkillOtherType { skMove = 1, skTrans, skRangeAtk }

// Skill targets on one's own team (compared with the long ASK_TARGET column).
public static class Skill_Target { public const long TEAM = 1, TEAM_STRATEGY = 2, TEAM_MAGIC = 3, TEAM_MELEE = 4, TEAM_ARCHERY = 5; }

// Guild-war troop IDs: attackers from ATTACKER_BASE to ATTACKER_CATAPUALT, then the defenders
// (DunTeam tests the ranges).
public static class TROOPS_ID { public const long ATTACKER_BASE = 1, ATTACKER_CATAPUALT = 2, DEFFENDER_BASE = 3, DEFFENDER_RESIDENT = 4; }

// OUR = 0: CSPlayer.GetPlayerInfo(0) is the own player.
public enum TeamType { OUR = 0 }

// The troop position whose ID the name carries.
public enum TPOS_POSITION { TPOS_POSITION_30 = 30 }

// A troop position's TPOS_TYPE. The map draws types above 1 as bosses (3 the largest), so the
// normal boss is 2; the number of RESOURCES is not shown by the code and is a plain value clear
// of 1-3.
public enum TroopsPosition { OT_NORMALBOSS = 2, OT_RESOURCES = 4 }
