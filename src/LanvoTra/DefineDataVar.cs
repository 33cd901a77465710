/*
 * Groups data-variable identifiers for dungeons, players and troops.
 */
namespace LanvoTra
{
    public static class DefineDataVar
    {
        public enum eDataVarDuguandGType
        {
            /// <summary>
            /// This member is implicitly 0 and DUG_OID is 1; the last member's value is set
            /// explicitly.
            /// </summary>
            DATAVAR_DUNGEON_DUG_ID,
            DATAVAR_DUNGEON_DUG_OID,
            DATAVAR_DUNGEON_DUG_TEAM_GUILD_ID = 23603,
        }
        public enum eDataVarPlayerType
        {
            DATAVAR_GUILD_ID = 21017,
        }
        public enum eDataVarTroopType
        {
            DATAVAR_TROOP_ACCOUNT_CURR_DUNGEON_ID,
        }
    }
}
