/// <summary>
/// Snapshot of a candy's id, cell and power.
/// </summary>
public struct CandyParam
{
    public int id;
    public int col;
    public int row;
    public int pow;

    public CandyParam(int id, int col, int row, int pow)
    {
        this.id = id;
        this.col = col;
        this.row = row;
        this.pow = pow;
    }
}
