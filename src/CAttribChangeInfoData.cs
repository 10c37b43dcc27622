/// <summary>
/// 当进行属性计算有时候要单属性变化，用本类来记录
/// 现在只使用 导将和导将培养
/// </summary>
public class CAttribChangeInfoData
{
    public int nDataBase;//基础值
    public int nDataLast;//最终值
    public int nDataChange;//变化的值
    public string strAttribName = string.Empty;//暂时无用
    /// <summary>
    /// When true, each Get...Desc method divides its value by 10 and appends %, so 125 shows as
    /// 12.5%.
    /// </summary>
    public bool isPercentModel;
    /// <summary>
    /// Kept as a float so that integer values divide without truncation: 125 / 10 gives 12.5, not
    /// 12.
    /// </summary>
    private float PERCENT_PLACE = 10;

    public CAttribChangeInfoData()
    {

    }

    public CAttribChangeInfoData(string strName, int nBase, int nLast, bool bModel = false)
    {
        this.strAttribName = strName;
        this.nDataBase = nBase;
        this.nDataLast = nLast;
        // The change is computed once here; later edits to nDataBase or nDataLast do not update
        // it.
        this.nDataChange = nLast - nBase;
        this.isPercentModel = bModel;

        //!!!!!!!!!!!!!!!!!!!!!!!注意一定要告诉策划，%的配置量是整形的*10并且内部存储的也需要是*10的值   若突然配置了小数和不*10 那就是策划的错误了
    }
    /// <summary>
    /// 带%的模式重写规则
    /// </summary>
    /// <param name="strBegin"></param>
    /// <param name="strEnd"></param>
    /// <returns></returns>
    public string GetBaseAttribDesc(string strBegin = "", string strEnd = "")
    {
        return isPercentModel ? Utils.FormatString(strBegin, nDataBase / PERCENT_PLACE, "%" , strEnd) : Utils.FormatString(strBegin, nDataBase, strEnd);
    }

    public string GetLastAttribDesc(string strBegin = "", string strEnd = "")
    {
        return isPercentModel ? Utils.FormatString(strBegin, nDataLast / PERCENT_PLACE, "%" , strEnd) : Utils.FormatString(strBegin, nDataLast, strEnd);
    }

    public string GetChangeAttribDesc(string strBegin = "", string strEnd = "")
    {
        return isPercentModel ? Utils.FormatString(strBegin, nDataChange / PERCENT_PLACE, "%" , strEnd) : Utils.FormatString(strBegin, nDataChange, strEnd);
    }
}
