namespace LanvoTra
{
    // How a cell of a sorted grid or table is shown. The code shows no numbers; plain values.
    public enum SortingDataType { SDT_Normal, SDT_Selected, SDT_Impossible, SDT_ERROR }
}
