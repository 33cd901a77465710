/// <summary>
/// The data of one cell of a reused scroll list; the cell at Index shows it.
/// </summary>
public interface IReuseCellData
{
    int Index { get; set; }
}
