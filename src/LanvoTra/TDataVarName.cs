namespace LanvoTra
{
    // Variable IDs sent with a MOS special request (GUIManager.ResolutionAndSpecialWindows). Numbers not shown; plain values.
    public enum TDataVarName { DATA_VARNAME_ELU = 1, DATA_VARNAME_ELV, DATA_VARNAME_ELW, DATA_VARNAME_ELX, DATA_VARNAME_ELY, DATA_VARNAME_ELZ }
}
