/*
 * Popup that lists the five refine-progress awards of the current artifact and marks those already
 * reached. ShowMe binds the award rows and loads the artifact config, the artifact data and the
 * refine-progress config, returning silently if any of them is missing. It then activates the
 * popup and computes progress in thousandths from the summed attributes over the summed caps. Each
 * award row receives its attribute, amount, power bonus, threshold and a reached flag. Clicking
 * the background collider hides the popup.
 */
using UnityEngine;

public class ArtifactPanelProgressTip : MonoBehaviour {
    //==========================================================
    private const int       AWARD_MAX           = 5;
    //----------------------------------------------------------
    private ArtifactPanelProgressTipAward[]     m_arrayAward    = new ArtifactPanelProgressTipAward[AWARD_MAX];
    //==========================================================
    void Awake() {
        CreateUI();
        Utils.UIOnClick(gameObject, "ColliderBg", OnClickBg, true);
    }

    //==========================================================
    private void CreateUI() {
        for (int i = 0; i < AWARD_MAX; ++i) {
            string strPath = string.Format("Award_{0}", i);
            Utils.AttachComponentByPath<ArtifactPanelProgressTipAward>(ref m_arrayAward[i], transform, strPath, false, true);
        }
    }

    //==========================================================
    public void ShowMe() {
        CreateUI();

        // With no current artifact, the popup is not shown.
        if (0 == CData.artifact.nCurrentArtifactID) {
            return;
        }

        CArtifactUnitConfig config  = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nCurrentArtifactID);
        CArtifactUnitData data      = CData.artifact.GetArtifactDataByID(CData.artifact.nCurrentArtifactID);
        CArtifactRefineProgressUnitConfig progressConfig = CConfig.ArtifactRefineProgress.GetArtifactRefineProgressUnitConfigByID(CData.artifact.nCurrentArtifactID);

        if (null == config || null == data || null == progressConfig)
            return;

        //--------------------------------------
        Utils.SetActiveSafety(gameObject, true);

        int nNowProgress = 0;
        int nMaxProgress = 0;

        for (int i = 0; i < (int)EArtifactAttributeType.Length; ++i) {
            nNowProgress += data.arrayAttrib[i];
        }

        nMaxProgress = config.nAttribute1 + config.nAttribute2 + config.nAttribute3 + config.nAttribute4 + config.nAttribute5;

        if (0 == nMaxProgress)
            return;

        // This uses the same thousandths scale as the thresholds. For example, 300 of 400 gives
        // 750, which reaches a threshold of 500.
        int nPercent = (int)((float)nNowProgress / (float)nMaxProgress * 1000);

        //--------------------------------------
        //Update Award
        int idx = 0;
        // The rows take the five config tiers in order, and each is marked reached when progress
        // is at or above its threshold.
        m_arrayAward[idx++].SetData(progressConfig.nPercent1Attr,    progressConfig.nPercent1AttrNum,    progressConfig.nGodPower1,    progressConfig.nPercent1,     (nPercent >= progressConfig.nPercent1));
        m_arrayAward[idx++].SetData(progressConfig.nPercent2Attr,    progressConfig.nPercent2AttrNum,    progressConfig.nGodPower2,    progressConfig.nPercent2,     (nPercent >= progressConfig.nPercent2));
        m_arrayAward[idx++].SetData(progressConfig.nPercent3Attr,    progressConfig.nPercent3AttrNum,    progressConfig.nGodPower3,    progressConfig.nPercent3,     (nPercent >= progressConfig.nPercent3));
        m_arrayAward[idx++].SetData(progressConfig.nPercent4Attr,    progressConfig.nPercent4AttrNum,    progressConfig.nGodPower4,    progressConfig.nPercent4,     (nPercent >= progressConfig.nPercent4));
        m_arrayAward[idx++].SetData(progressConfig.nPercent5Attr,    progressConfig.nPercent5AttrNum,    progressConfig.nGodPower5,    progressConfig.nPercent5,     (nPercent >= progressConfig.nPercent5));
    }

    //==========================================================
    void OnClickBg(GameObject go) {
        // Hiding deactivates the whole popup object, and ShowMe activates it again.
        Utils.SetActiveSafety(gameObject, false);
    }
}
