/// <summary>Which commanders a skill book fits (item table value); ALL to DEFENSEBACK are contiguous, plain values.</summary>
public enum CommandTypeForCharacter
{
    ALL = 1,
    DEFENSEALL,
    DEFENSEFRONT,
    DEFENSEBACK,
}

/// <summary>Kind of commander mix the server reports; the code names no member.</summary>
public enum CMDMIX_TYPE
{
}
