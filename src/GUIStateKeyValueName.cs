// Plain values: the code shows no numbers.
public enum GUIStateKeyValueName
{
    KeyValueNameKID,
    KeyValueNameSTR,
}
