namespace LanvoTra
{
    // Whose variables a packet carries (VarParser writes it as the owner-type byte). The code
    // shows no numbers; these are plain distinct values.
    public enum VarOwnerType : byte { DataVarValueList, CommandOwnerType, DataList, VarStringOwnerType, VarOwnerType_Catagorie }
}
