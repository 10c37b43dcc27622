/// <summary>
/// Per-row bonuses for three phalanx rows: added physical force, added magic force and morale for
/// each row.
/// </summary>
public class CPhalanxForceUnitData
{
    public int nRow1AddPhysicalForce;
    public int nRow1AddMagicForce;
    public int nRow1Intitate;       //第一排士气

    public int nRow2AddPhysicalForce;
    public int nRow2AddMagicForce;
    public int nRow2Intitate;       //第二排士气

    public int nRow3AddPhysicalForce;
    public int nRow3AddMagicForce;
    public int nRow3Intitate;       //第三排士气
}
