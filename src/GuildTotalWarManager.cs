/*
 * Holds guild total war results grouped by round and loads them once from the GuildTotalWar CSV
 * table. A manager maps each round to a group, each group maps a guild ID to one GuildTotalWar
 * record, and lookups go manager, then group, then record. The first call to Instance builds the
 * manager and fills it by reading every CSV row, so any lookup first triggers the load.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One guild's entry in one round: rank, guild and leader details, total power and entrant names.
/// </summary>
public class GuildTotalWar
{
    private long _guildID;
    private long _count;
    private long _rank;
    private string _guildlName = null;
    private string _guildFlagName = null;
    private long _guildFlagImg;
    private string _serverName = null;
    private long _countryID;
    private long _allPower;
    private string _leaderName = null;
    private long _leaderOriginCmdID;
    /// <summary>
    /// Starts empty rather than null, so callers can add to it directly.
    /// </summary>
    private List<string> _joinUserList = new List<string>();
    public long GuildID
    {
        get { return _guildID; }
        set { _guildID = value; }
    }
    public long Count
    {
        get { return _count; }
        set { _count = value; }
    }
    public long Rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    public string GuildlName
    {
        get { return _guildlName; }
        set { _guildlName = value; }
    }
    public string GuildFlagName
    {
        get { return _guildFlagName; }
        set { _guildFlagName = value; }
    }
    public long GuildFlagImg
    {
        get { return _guildFlagImg; }
        set { _guildFlagImg = value; }
    }
    public string ServerName
    {
        get { return _serverName; }
        set { _serverName = value; }
    }
    public long CountryID
    {
        get { return _countryID; }
        set { _countryID = value; }
    }
    public long AllPower
    {
        get { return _allPower; }
        set { _allPower = value; }
    }
    public string LeaderName
    {
        get { return _leaderName; }
        set { _leaderName = value; }
    }
    public long LeaderOriginCmdID
    {
        get { return _leaderOriginCmdID; }
        set { _leaderOriginCmdID = value; }
    }
    public List<string> JoinUserList
    {
        get { return _joinUserList; }
        set { _joinUserList = value; }
    }
    /// <summary>
    /// An index at or beyond the list length returns null instead of throwing; a negative index
    /// still reaches the list indexer, which throws.
    /// </summary>
    public string GetEntrantName(int index)
    {
        if (index < JoinUserList.Count)
        {
            return JoinUserList[index];
        }
        return null;

    }
}
/// <summary>
/// The guilds of one round, keyed by guild ID, so each guild has at most one entry per round.
/// </summary>
public class GuildTotalWarGroup
{
    private long _guildTotalWarRound;
    private Dictionary<long, GuildTotalWar> m_guildTotalWarH = new Dictionary<long, GuildTotalWar>();
    public long GuildTotalWarRound
    {
        get { return _guildTotalWarRound; }
        set { _guildTotalWarRound = value; }
    }
    /// <summary>
    /// Asking for an existing guild ID returns the stored entry unchanged, so repeated adds never
    /// create duplicates.
    /// </summary>
    public GuildTotalWar AddGuildTotalWar(long guildID)
    {
        GuildTotalWar wrar = FindGuildTotalWar(guildID);
        if (wrar == null)
        {
            wrar = new GuildTotalWar();
            m_guildTotalWarH.Add(guildID, wrar);
            wrar.GuildID = guildID;
        }
        return wrar;
    }
    public GuildTotalWar FindGuildTotalWar(long guildID)
    {
        if (m_guildTotalWarH.ContainsKey(guildID))
        {
            return m_guildTotalWarH[guildID];
        }
        return null;
    }
    /// <summary>
    /// Returns false when the ID is absent and true after removing it.
    /// </summary>
    public bool DeleteGuildTotalWar(long guildID)
    {
        if (m_guildTotalWarH.ContainsKey(guildID))
        {
            m_guildTotalWarH[guildID] = null;
            m_guildTotalWarH.Remove(guildID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Linear scan over the group; with several guilds on the same rank, whichever the dictionary
    /// enumerates first is returned, and a rank no guild holds gives null.
    /// </summary>
    public GuildTotalWar GetGuildTotalWarByRank(long rank)
    {
        System.Collections.IDictionaryEnumerator enumerator =
          (System.Collections.IDictionaryEnumerator)m_guildTotalWarH.GetEnumerator();
        while (enumerator.MoveNext())
        {
            GuildTotalWar var = (GuildTotalWar)enumerator.Value;
            if (var.Rank == rank)
            {
                return var;
            }
        }
        return null;
    }
   
    
}
public class GuildTotalWarManager
{
    /// <summary>
    /// CSV column names read by InitguildTotalWar.
    /// </summary>
    public static readonly string FILD_GTWAR_COUNT = "GTWAR_COUNT";
    public static readonly string FILD_GTWAR_RANK = "GTWAR_RANK";
    public static readonly string FILD_GTWAR_G_NAME = "GTWAR_G_NAME";
    public static readonly string FILD_GTWAR_G_FLAG_NAME = "GTWAR_G_FLAG_NAME";
    public static readonly string FILD_GTWAR_G_FLAG_IMG = "GTWAR_G_FLAG_IMG";
    public static readonly string FILD_GTWAR_G_SERVER = "GTWAR_G_SERVER";
    public static readonly string FILD_GTWAR_G_NAT = "GTWAR_G_NAT";
    public static readonly string FILD_GTWAR_G_ALL_POWAR = "GTWAR_G_ALL_POWAR";
    public static readonly string FILD_GTWAR_G_LEADER_NAME = "GTWAR_G_LEADER_NAME";
    public static readonly string FILD_GTWAR_G_LEADER_IMG = "GTWAR_G_LEADER_IMG";

    /// <summary>
    /// Prefix for the entrant columns: a number from MIN to MAX is appended, so the columns are
    /// GTWAR_G_JOIN_USER_1 through GTWAR_G_JOIN_USER_15.
    /// </summary>
    public static readonly string FILD_GTWAR_G_JOIN_USER = "GTWAR_G_JOIN_USER_";
    public static readonly int FILDVALUE_TGW_JOIN_USERCOUNT_MIN = 1;
    public static readonly int FILDVALUE_TGW_JOIN_USERCOUNT_MAX = 15;

    private static GuildTotalWarManager _instance;
    private Dictionary<long, GuildTotalWarGroup> m_guildTotalWarGroupH = new Dictionary<long, GuildTotalWarGroup>();
    public static GuildTotalWarManager Instance
    {
        get
        {
            // Creation and the CSV load happen together, so the data is loaded once, on first
            // access.
            if (_instance == null)
            {
                _instance = new GuildTotalWarManager();
                _instance.InitguildTotalWar();
            }
            return _instance;
        }
    }
    public GuildTotalWarGroup FindGuildTotalWarGrou(long round)
    {
        if (m_guildTotalWarGroupH.ContainsKey(round))
        {
            return m_guildTotalWarGroupH[round];
        }
        return null;
    }
    /// <summary>
    /// Returns the existing group for the round, or creates and registers one, so callers always
    /// get a group back.
    /// </summary>
    private GuildTotalWarGroup AddGuildTotalWarGroup(long round)
    {
        GuildTotalWarGroup group = FindGuildTotalWarGrou(round);
        if (group == null)
        {
            group = new GuildTotalWarGroup();
            group.GuildTotalWarRound = round;
            m_guildTotalWarGroupH.Add(round, group);
        }
        return group;
    }
    public bool DeleteGuildTotalWarGroup(long round)
    {
        if (m_guildTotalWarGroupH.ContainsKey(round))
        {
            m_guildTotalWarGroupH[round] = null;
            m_guildTotalWarGroupH.Remove(round);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Creates the round group when needed, then the guild entry inside it.
    /// </summary>
    public GuildTotalWar AddGuildTotalWar(long round, long guildID)
    {
        GuildTotalWarGroup group = AddGuildTotalWarGroup(round);
        if (group != null)
        {
            return group.AddGuildTotalWar(guildID);
        }
        return null;
    }
    public GuildTotalWar FindGuildTotalWar(long round, long guildID)
    {
        GuildTotalWarGroup group = FindGuildTotalWarGrou(round);
        if (group != null)
        {
            return group.FindGuildTotalWar(guildID);
        }
        return null;
    }
    // 用來搜尋其它場次的資訊(直接用公會ID搜尋)
    public GuildTotalWar FindGuildTotalWar(long guildID)
    {
        System.Collections.IDictionaryEnumerator enumerator =
          (System.Collections.IDictionaryEnumerator)m_guildTotalWarGroupH.GetEnumerator();
        while (enumerator.MoveNext())
        {
            GuildTotalWarGroup group = (GuildTotalWarGroup)enumerator.Value;
            if (group.FindGuildTotalWar(guildID) != null)
            {
          
                return group.FindGuildTotalWar(guildID);
            }
        }
        return null;
    }
    //取得場次數量
    public int GetGuildTotalWarGroupCount()
    {
        return m_guildTotalWarGroupH.Count;
    }
	//取得公會排名
	public GuildTotalWar GetGuildTotalWarByRank(long round, long rank)
    {
        GuildTotalWarGroup group = FindGuildTotalWarGrou(round);
        if (group != null)
        {
            return group.GetGuildTotalWarByRank(rank);
        }
        return null;
    }
    public void InitguildTotalWar()
    {
        // Each CSV row key is turned into the guild ID with CSVStream.GetInt, and the row's
        // GTWAR_COUNT column gives the round it belongs to.
        LanvoTra.CSVStream stream = CSVDataParser.Instance.GetCSVTable("GuildTotalWar");
        System.Collections.Generic.List<string> keyList = stream.GetKeyList();
        for (int i = 0, iMax = keyList.Count; i < iMax; i++)
        {
            string key = keyList[i];
            long idkey = LanvoTra.CSVStream.GetInt(key);
            long round = stream.GetIntData(key, FILD_GTWAR_COUNT);
            // If a row repeats a guild and round already loaded, the same entry is returned and
            // its fields are overwritten, while entrant names are added to the existing list.
            GuildTotalWar war = AddGuildTotalWar(round, idkey);
            if (war == null)
            {
                continue;
            }
            war.Rank = stream.GetIntData(key, FILD_GTWAR_RANK);
            war.GuildlName = stream.GetStringData(key, FILD_GTWAR_G_NAME);
            war.GuildFlagName = stream.GetStringData(key, FILD_GTWAR_G_FLAG_NAME);
            war.GuildFlagImg = stream.GetIntData(key, FILD_GTWAR_G_FLAG_IMG);
            war.ServerName = stream.GetStringData(key, FILD_GTWAR_G_SERVER);
            war.CountryID = stream.GetIntData(key, FILD_GTWAR_G_NAT);
            war.AllPower = stream.GetIntData(key, FILD_GTWAR_G_ALL_POWAR);
            war.LeaderName = stream.GetStringData(key, FILD_GTWAR_G_LEADER_NAME);
            war.LeaderOriginCmdID = stream.GetIntData(key, FILD_GTWAR_G_LEADER_IMG);
            // Runs j = 1 through 15 inclusive, the +1 making MAX part of the range.
            for (int j = FILDVALUE_TGW_JOIN_USERCOUNT_MIN; j < FILDVALUE_TGW_JOIN_USERCOUNT_MAX + 1; j++)
            {
                string userName = stream.GetStringData(key, FILD_GTWAR_G_JOIN_USER + j.ToString());
                // A null or "-" cell means an empty slot and is skipped, so the list holds only
                // filled slots, in column order.
                if (userName != null && userName != "-")
                {
                    war.JoinUserList.Add(userName);
                }
            }
        }
        keyList = null;
        stream = null;
    }
}
