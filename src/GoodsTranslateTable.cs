// String-table IDs (the item package window's title). The code shows no numbers; plain values apart from StringDefine's.
public enum GoodsTranslateTable
{
    GTT_StreamingPackage = 9,
}
