/*
 * Collects resource keys for loading screens into three lists: tip strings, background sounds and
 * background images. AddTip sorts each key into a list by its type. The properties return a new
 * copy of each list, so callers cannot change the stored keys through them.
 */
using System;
using System.Collections.Generic;

public class CLoadingTipUnitConfig
{
    private List<String> m_lstTips = new List<string>();
    private List<String> m_lstBgm = new List<string>();
    private List<String> m_lstBg = new List<string>();

    public List<String> lstTips
    {
        get { return new List<string>(m_lstTips); }
    }
    public List<String> lstBgm
    {
        get { return new List<string>(m_lstBgm); }
    }
    public List<String> lstBg
    {
        get { return new List<string>(m_lstBg); }
    }

    /// <summary>
    /// Keeps keys in the order they are added and keeps duplicates. A type matching none of the
    /// three cases is silently ignored.
    /// </summary>
    public void AddTip(CLoadingTipConfig.LOADING_TIP_TYPE nTipType, string strTipKey)
    {
        switch (nTipType)
        {
            case CLoadingTipConfig.LOADING_TIP_TYPE.BG_BMP:
                m_lstBg.Add(strTipKey);
                break;

            case CLoadingTipConfig.LOADING_TIP_TYPE.BG_SOUND:
                m_lstBgm.Add(strTipKey);
                break;
            case CLoadingTipConfig.LOADING_TIP_TYPE.TIP_STRING:
                m_lstTips.Add(strTipKey);
                break;
        }
    }
}
