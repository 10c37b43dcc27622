/// <summary>
/// One hero's placement in the formation.
/// </summary>
public class CPhalanxUnitData
{
    public int nRow;           //第几排第几列
    public int nPos;            //代表每一列移动速度 速度快的会追加在速度慢的后面
    public long n64GeneralsID;
}
