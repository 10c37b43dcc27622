/// <summary>
/// A hero's level and experience before and after a fight, plus experience awarded.
/// </summary>
public class FightResultPanelHeroUnit
{
    public int nHeroLevLast;

    public int nHeroExpLast;

    public int nHeroLevNew;

    public int nHeroExpNew;

    public int nHeroExpAward;
}
