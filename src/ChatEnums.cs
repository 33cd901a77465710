/// <summary>Chat channel of a message. The values are only used inside the client (table keys, casts back).</summary>
public enum ChatChannel
{
    DEFAULT,
    WORLD,
    AREA,
    NATION,
    GUILD,
    DUNGEON,
    WHISPER,
    GM,
    // The names the channel list (5550) gives its rows: the nation's, the area's and the party's (dungeon) channel.
    ALL = NATION,
    NORMAL = AREA,
    PARTY = DUNGEON,
}

/// <summary>Chat tab. The tabs run from ALL up to, not including, DEFAULT; NULL (0) means no tab chosen yet.</summary>
public enum ChatType
{
    NULL,
    ALL,
    NORMAL,
    SYSTEM,
    WHISPER,
    GUILD,
    DEFAULT,
    SPECIAL,
}

/// <summary>What a chat link asks the server for; the server's numbers are not shown by the code.</summary>
public enum ChatReqeustType
{
    COMMANDER,
    ITEM,
    USER,
    TERMSOFUSE,
}
