/*
 * Formats one award row of the progress popup: a threshold label and a description of the bonus it
 * grants. The colour tags depend on whether the award is reached. The description holds the
 * attribute name and amount, then the power bonus text if any, and falls back to a shared string
 * when neither is present.
 */
using UnityEngine;

public class ArtifactPanelProgressTipAward : MonoBehaviour {
    private UILabel         m_labelPercent      = null;
    private UILabel         m_labelDesc         = null;

    //==========================================================
    void Awake() {
        CreateUI();
    }

    //==========================================================
    private void CreateUI() {
        Utils.AttachComponentByPath<UILabel>(ref m_labelPercent,    transform, "LabelPercent",      false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelDesc,       transform, "LabelDesc",         false, true);
    }

    //==========================================================
    public void SetData(int attrEnumID, int attrValue, int godPower, int percent, bool bActive) {

        string strPercentColor  = null;
        string strDescColor     = null;
        // This stays null when the attribute ID has no config. The power text may then be appended
        // to an empty prefix, because string.Format prints null as empty.
        string strContent       = null;

        if (bActive) {
            strPercentColor = "[ffd97d]";//[ffd97d] ==> 255, 217, 125
            strDescColor  = "[5fd1ff]";//[5fd1ff] ==> 95, 209, 255
        } else {
            strPercentColor = "[747474]";
            strDescColor  = "[747474]";
        }

        m_labelPercent.text = string.Format("{0}{1:f0}%", strPercentColor, percent / 10.0f);   //10:表示10%

        CAttributeEnumUnitConfig attribEnumConfig = CConfig.AttribEnum.GetAttribEnumConfigByID(attrEnumID);

        if (null != attribEnumConfig) {
            if (attribEnumConfig.nDataType == (int)EArtifactAttributeType.Float) {
                strContent = string.Format("{0}{1} +{2:P1} ", strDescColor, attribEnumConfig.strName, attrValue * 0.001f);
            } else {
                strContent = string.Format("{0}{1} +{2} ", strDescColor, attribEnumConfig.strName, attrValue);
            }
        }

        if (0 != godPower) {
            strContent = string.Format("{0}{1}{2}", strContent, strDescColor, CConfig.CString.FormatStr("artifact_upgrade_progress_active_attribute_godpower", godPower));
        }

        // With neither an attribute config nor a power bonus, the label shows the "comm_key_no"
        // string.
        if (string.IsNullOrEmpty(strContent)) {
            strContent = CConfig.CString.GetStr("comm_key_no");
        }

        m_labelDesc.text = strContent;
    }
}
