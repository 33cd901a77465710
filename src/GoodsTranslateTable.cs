// Plain values: the code shows no numbers.
public enum GoodsTranslateTable
{
    GTT_StreamingPackage,
}
