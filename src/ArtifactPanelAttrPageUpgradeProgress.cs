/*
 * Shows the refine progress bar for the current artifact and lights the five award markers whose
 * thresholds have been reached. UpdateUI adds up the artifact's attribute values and the config's
 * five attribute caps, and sets the fill to their ratio. It then compares that ratio, in
 * thousandths, with each award threshold in the refine-progress config. Clicking the progress
 * button dispatches a global event that asks for the progress tip.
 */
using UnityEngine;

public class ArtifactPanelAttrPageUpgradeProgress : MonoBehaviour {
    private const int           AWARD_MAX           = 5;
    //---------------------------------------------------------
    private int                 m_nFill             = 0;

    private UISprite            m_spriteProgress    = null;
    /// <summary>
    /// Award markers are bound by the paths "ProcessAward_0" to "ProcessAward_4" in CreateUI.
    /// </summary>
    private UISprite[]          m_awardArray        = new UISprite[AWARD_MAX];

    private CArtifactUnitConfig                 m_config        = null;
    private CArtifactUnitData                   m_data          = null;
    private CArtifactRefineProgressUnitConfig   m_progressConfig= null;
    //=========================================================
    void Awake() {
        CreateUI();
        Utils.UIOnClick(gameObject, "btn_progress", OnClickBtnProgress, true);
    }

    //=========================================================
    private void CreateUI() {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteProgress, transform, "SpriteProgress", false, true);

        for (int i = 0; i < AWARD_MAX; ++i) {
            string strPath = string.Format("ProcessAward_{0}", i);
            Utils.AttachComponentByPath<UISprite>(ref m_awardArray[i], transform, strPath, false, true);
        }
    }

    //=========================================================
    public void UpdateUI() {
        // An ID of 0 means no artifact is selected, so the bar keeps its previous state.
        if (0 == CData.artifact.nCurrentArtifactID) {
            return;
        }

        //------------------------------------
        //Init data
        //------------------------------------
        m_config            = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nCurrentArtifactID);
        m_data              = CData.artifact.GetArtifactDataByID(CData.artifact.nCurrentArtifactID);
        m_progressConfig    = CConfig.ArtifactRefineProgress.GetArtifactRefineProgressUnitConfigByID(CData.artifact.nCurrentArtifactID);

        if (null == m_config || null == m_data || null == m_progressConfig) {
            return;
        }

        // Binding again covers the case where UpdateUI runs before Awake on an object that was
        // shown dynamically.
        CreateUI();     //处理动态显隐时，要注意要创建UI

        //------------------------------------
        //Calculate progress
        //------------------------------------
        int nNowProgress = 0;
        int nMaxProgress = 0;

        // Current progress is the sum of the data's attribute slots, one for each value below
        // EArtifactAttributeType.Length. The maximum is the sum of the five config caps.
        for (int i = 0; i < (int)EArtifactAttributeType.Length; ++i) {
            nNowProgress += m_data.arrayAttrib[i];
        }

        nMaxProgress = m_config.nAttribute1 + m_config.nAttribute2 + m_config.nAttribute3 + m_config.nAttribute4 + m_config.nAttribute5;
        // A zero maximum returns before dividing, so the fill and markers keep their earlier
        // state.
        if (0 == nMaxProgress) {
            return;
        }

        float fPercent      = (float)nNowProgress / (float)nMaxProgress;
        m_spriteProgress.fillAmount = fPercent;

        // The ratio is kept in thousandths to match the config thresholds. For example, 300/400 =
        // 0.75 becomes 750, so a threshold of 500 is lit and one of 800 is not.
        m_nFill             = (int)(fPercent * 1000);

        //------------------------------------
        //Update Award
        //------------------------------------
        int idx = 0;
        // Reached thresholds tint their marker white and unreached ones black.
        m_awardArray[idx++].color = (m_nFill >= m_progressConfig.nPercent1) ? Color.white : Color.black;
        m_awardArray[idx++].color = (m_nFill >= m_progressConfig.nPercent2) ? Color.white : Color.black;
        m_awardArray[idx++].color = (m_nFill >= m_progressConfig.nPercent3) ? Color.white : Color.black;
        m_awardArray[idx++].color = (m_nFill >= m_progressConfig.nPercent4) ? Color.white : Color.black;
        m_awardArray[idx++].color = (m_nFill >= m_progressConfig.nPercent5) ? Color.white : Color.black;
    }

    //=========================================================
    void OnClickBtnProgress(GameObject go) {
        EventDispatcher.GameWorld.DispatchEvent("event_artifact_show_progress_tip");
    }
}
