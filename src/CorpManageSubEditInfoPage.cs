/*
 * Edits the player's corps settings: notice, minimum level and force, join mode and icon.
 * UpdateDisplay copies the current corps record into the inputs, and isChanged compares the inputs
 * against that record. OnBtnChangeClick, also reachable through UpdateChange, sends every field to
 * ModifyCorpInfo in one call. The arrow buttons cycle the icon index through 1 to 10 and reload
 * the texture at each step.
 */
using UnityEngine;

/// <summary>
/// 军团管理子界面->基本信息
/// </summary>
public class CorpManageSubEditInfoPage : MonoBehaviour
{
    private UILabel txtCorpName;
    private UIInput txtCorpNotice;
    private UIInput txtMinLevel;
    private UIInput txtMinForce;

    private UITexture corpImage;
    private RadioButtonObject btnAutoApply;

    private ExButton btnPrevImage;
    private ExButton btnNextImage;

    private ExButton btnChange;

    private int nowIconIndex = 0;

    void Awake()
    {
        txtCorpName = transform.FindChild("txtCorpName").GetComponent<UILabel>();
        txtCorpNotice = transform.FindChild("InputCorpNotice").GetComponent<UIInput>();
        txtMinForce = transform.FindChild("InputMinForce").GetComponent<UIInput>();
        txtMinLevel = transform.FindChild("InputMinLevel").GetComponent<UIInput>();
        
        corpImage = transform.FindChild("iconCorp").GetComponent<UITexture>();
        btnAutoApply = transform.FindChild("RadioButtonObject").GetComponent<RadioButtonObject>();

        btnPrevImage = transform.FindChild("btnLeftArrow").GetComponent<ExButton>();
        btnPrevImage.onClick.Add(new EventDelegate(OnBtnPrevImageClick));
        btnNextImage = transform.FindChild("btnRightArrow").GetComponent<ExButton>();
        btnNextImage.onClick.Add(new EventDelegate(OnBtnNextImageClick));
        btnChange = transform.FindChild("btnChange").GetComponent<ExButton>();
        btnChange.onClick.Add(new EventDelegate(OnBtnChangeClick));
    }

    public void UpdateDisplay()
    {
        //使用军团的信息
        CCorpsUnitData nowCorpInfo = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
        if (nowCorpInfo != null)
        {
            txtCorpName.text = nowCorpInfo.strCorpsName;
            // An empty stored notice leaves the input's current text in place, so isChanged can
            // then report a change.
            if(nowCorpInfo.strNotice.Length > 0)
                txtCorpNotice.value = nowCorpInfo.strNotice;
            txtMinLevel.value = nowCorpInfo.nMinLevel.ToString();
            txtMinForce.value = nowCorpInfo.nMinForce.ToString();
            // The toggle is on only for the automatic join type; any other stored type shows as
            // off.
            btnAutoApply.isSelect = nowCorpInfo.nJointType == CommonDefine.CORPS_JOINT_AUTOMATIC;

            // The stored face index becomes the starting point for the arrow buttons.
            nowIconIndex = nowCorpInfo.nFace;
            CResManager.singleton.LoadSpecialCorpIconUIRes(corpImage, nowIconIndex);
        }
    }

    public bool isChanged
    {
        get 
        {
            CCorpsUnitData nowCorpInfo = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
            if (nowCorpInfo != null)
            {
                // Reports unchanged only when the notice, both minimums and the join mode all
                // match. A minimum that does not parse as an integer, or missing corps info,
                // counts as changed. The icon index is not part of this comparison.
                int nJoinType = btnAutoApply.isSelect ? CommonDefine.CORPS_JOINT_AUTOMATIC : CommonDefine.CORPS_JOINT_VERIFY;

                int nMinForce, nMinLevel;
                if(
                        (nowCorpInfo.strNotice == txtCorpNotice.value) && 
                        int.TryParse(txtMinForce.value, out nMinForce) && (nowCorpInfo.nMinForce == nMinForce) && 
                        int.TryParse(txtMinLevel.value, out nMinLevel) && (nowCorpInfo.nMinLevel == nMinLevel) &&
                        (nJoinType == nowCorpInfo.nJointType)
                  )
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Public entry to the same submit path as the change button.
    /// </summary>
    public void UpdateChange()
    {
        OnBtnChangeClick();
    }

    private void OnBtnPrevImageClick()
    {
        // Wraps from 1 back to 10; for example, 3 becomes 2 and 1 becomes 10.
        if (nowIconIndex == 1)
        { 
            nowIconIndex = 10;
        }
        else
        {
            nowIconIndex--;
        }

        CResManager.singleton.LoadSpecialCorpIconUIRes(corpImage, nowIconIndex);
    }

    private void OnBtnNextImageClick()
    {
        // Wraps from 10 back to 1; for example, 9 becomes 10 and 10 becomes 1.
        if (nowIconIndex == 10)
        {
            nowIconIndex = 1;
        }
        else
        {
            nowIconIndex++;
        }

        CResManager.singleton.LoadSpecialCorpIconUIRes(corpImage, nowIconIndex);
    }

    private void OnBtnChangeClick()
    {
        // The toggle state maps to the automatic join type when on and the verify join type when
        // off.
        int nJoinType = btnAutoApply.isSelect ? CommonDefine.CORPS_JOINT_AUTOMATIC : CommonDefine.CORPS_JOINT_VERIFY;
        // The name is sent unchanged from the label; the page does not edit it.
        // A cleared or non-numeric minimum is sent as 0.
        int nMinForce, nMinLevel;
        int.TryParse(txtMinForce.value, out nMinForce);
        int.TryParse(txtMinLevel.value, out nMinLevel);
        CData.corps.ModifyCorpInfo(txtCorpName.text, txtCorpNotice.value, nowIconIndex, nJoinType, nMinForce, nMinLevel);
    }
}
