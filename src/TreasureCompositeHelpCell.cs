/*
 * Shows one help line for treasure composition, naming the target quality, the source quality and
 * how many source items are needed. The title label sits on this GameObject itself, and CreateUI
 * clears both labels when Awake runs.
 */
using UnityEngine;

public class TreasureCompositeHelpCell : MonoBehaviour
{
    private UILabel m_labelTitle;
    private UILabel m_labelDesc;

    private void Awake()
    {
        this.CreateUI();
    }

    /// <summary>
    /// SetData does not call CreateUI, so Awake must have run first; a null cfg leaves the title
    /// unchanged.
    /// </summary>
    public void SetData(CTreasureComposeUnitConfig cfg)
    {
        if (cfg != null)
        {
            // Both names are built the same way, first coloured by quality and then wrapped in the
            // same title format; only the quality value differs.
            string targetName = CConfig.CString.FormatStr("treasure_fast_composite_title", new object[] { CStringUtils.GetStringByTreasureQuality(CStringUtils.GetTreasureQualityName(cfg.nTargetQuality), cfg.nTargetQuality) });
            string srcName = CConfig.CString.FormatStr("treasure_fast_composite_title", new object[] { CStringUtils.GetStringByTreasureQuality(CStringUtils.GetTreasureQualityName(cfg.nSrcQuality), cfg.nSrcQuality) });

            // The format receives the target name, then the source name, then the source amount.
            m_labelTitle.text = CConfig.CString.FormatStr("treasure_composite_help_title", new object[] { targetName, srcName, cfg.nSrcAmount });
        }
    }

    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        if (m_labelTitle == null)
        {
            m_labelTitle = this.GetComponent<UILabel>();
            m_labelTitle.text = string.Empty;
        }

        if (m_labelDesc == null)
        {
            m_labelDesc = transform.FindChild("txtDesc").GetComponent<UILabel>();
            m_labelDesc.text = string.Empty;
        }
    }

}
