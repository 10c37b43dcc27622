/*
 * Places the soft guide over a target: it lifts its own panel just above the panel that owns the
 * target and copies the target's position onto its hot widget. It can also loop the guide widget
 * between two configured points offset from the hot position. Awake must run before
 * UpdateNewbieGuideUIPanelBySoft, which does all of the work.
 */
using UnityEngine;

public class NewbieGuidePanelSubSoft : MonoBehaviour
{
    #region Member
    private UIPanel m_uiPanelMain;
    private UIWidget m_uiWidgetHot;
    private UIWidget m_uiWidgetGuide;
    private TweenPosition m_twPosGuide;
    #endregion

    #region Function
    void Awake()
    {
        m_uiPanelMain = gameObject.GetComponent<UIPanel>();
        m_uiWidgetHot = transform.FindChild("hot").GetComponent<UIWidget>();
        m_uiWidgetGuide = transform.FindChild("Guide").GetComponent<UIWidget>();
        m_twPosGuide = m_uiWidgetGuide.GetComponent<TweenPosition>();
    }

    public void UpdateNewbieGuideUIPanelBySoft(Transform tfHotSrc, UIWidget uiWdgHotSrc, int nHotPosXSrc, int nHotPosYSrc, CNewbieGuideUnitConfig newbieGuideSrc)
    {
        if (null == tfHotSrc || null == uiWdgHotSrc || newbieGuideSrc == null)
        {
            return;
        }

        int nDepth = 0;
        int nLayer = 0;
        Transform tfHot = tfHotSrc;
        // Walks up from the target, including the target itself, to the first UIPanel; if none is
        // found, depth and layer stay 0.
        while (tfHot != null)
        {
            UIPanel uiPanel = tfHot.gameObject.GetComponent<UIPanel>();
            if (null != uiPanel)
            {
                nLayer = uiPanel.gameObject.layer;
                // One above the owning panel's depth so the guide draws over it, and on the same
                // layer as that panel.
                nDepth = uiPanel.depth + 1;
                break;
            }
            tfHot = tfHot.parent;
        }

        m_uiPanelMain.depth = nDepth;
        if (m_uiPanelMain.gameObject.layer != nLayer)
        {
            NGUITools.SetLayer(m_uiPanelMain.gameObject, nLayer);
        }

        m_uiWidgetHot.gameObject.SetActive(true);
        m_uiWidgetHot.transform.localPosition = uiWdgHotSrc.transform.localPosition;
        int nGuideShow = newbieGuideSrc.nGuideShow;
        int nGuideBeginX = newbieGuideSrc.nGuideBeginX;
        int nGuideBeginY = newbieGuideSrc.nGuideBeginY;
        int nGuideEndX = newbieGuideSrc.nGuideEndX;
        int nGuideEndY = newbieGuideSrc.nGuideEndY;
        int nGuideDuration = newbieGuideSrc.nGuideDuration;
        int nGuideRotate = newbieGuideSrc.nGuideRotate;
        // Configured offsets are relative to the hot position: begin (10, -20) with hot (100, 50)
        // gives (110, 30).
        Vector3 vGuideBeginPos = new Vector3(nGuideBeginX + nHotPosXSrc, nGuideBeginY + nHotPosYSrc, 0);
        Vector3 vGuideEndPos = new Vector3(nGuideEndX + nHotPosXSrc, nGuideEndY + nHotPosYSrc, 0);
        if (0 != nGuideShow)
        {
            m_uiWidgetGuide.gameObject.SetActive(true);
            m_twPosGuide.ignoreTimeScale = true;
            m_twPosGuide.from = vGuideBeginPos;
            m_twPosGuide.to = vGuideEndPos;
            // The configured duration is in milliseconds: 800 becomes 0.8 seconds for each leg of
            // the PingPong loop.
            m_twPosGuide.duration = nGuideDuration * 0.001f;
            m_twPosGuide.style = UITweener.Style.PingPong;
            m_twPosGuide.ResetToBeginning();
            m_twPosGuide.PlayForward();
            m_uiWidgetGuide.transform.localPosition = vGuideBeginPos;
            m_uiWidgetGuide.transform.localEulerAngles = new Vector3(0, 0, nGuideRotate);
        }
        else
        {
            m_uiWidgetGuide.gameObject.SetActive(false);
            m_uiWidgetGuide.transform.localPosition = vGuideBeginPos;
            m_uiWidgetGuide.transform.localEulerAngles = new Vector3(0, 0, nGuideRotate);
        }
    }
    #endregion
}
