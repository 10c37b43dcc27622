/*
 * Shows, after fightDataInitComplete, the right-side panel that matches the duplicate type. Type 9
 * shows the NMRQ progress as a count out of 5. Type 8 shows a treasure button that opens the
 * treasure tip panel. Both panels are hidden first, so other types show nothing.
 */
using UnityEngine;

public class FightHudMainPanelSubRightInfo : MonoBehaviour
{
    GameObject objNMRQ;
    GameObject objTreasure;

    UILabel uiLabelNMRQTip;

    void Awake()
    {
        objNMRQ = transform.FindChild("NMRQ").gameObject;
        objTreasure = transform.FindChild("Treasure").gameObject;
        objNMRQ.SetActive(false);
        objTreasure.SetActive(false);

        uiLabelNMRQTip = objNMRQ.transform.FindChild("Tip/value").GetComponent<UILabel>();

        ExButton uiBtnTreasure = objTreasure.transform.FindChild("Top/Treasure").GetComponent<ExButton>();
        // The click handler is added once in Awake and stays for the component's life.
        uiBtnTreasure.onClick.Add(new EventDelegate(OnBtnTreasureClick));
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }


    object OnFighDataInitComplete(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    void UpdateUI()
    {
        objNMRQ.SetActive(false);
        objTreasure.SetActive(false);
        int nDuplicateType = CData.fight.GetDuplicateType();
        switch (nDuplicateType)
        {
            case 9:
                {
                    objNMRQ.SetActive(true);
                    int nFightType = CData.duplicate.nNMRQFightType - 1; //注意传入开启的最大值不能超过数组最大值。
                    // Keeps the index within 0..4 for GetNMRQWipeDuplicateID.
                    nFightType = Mathf.Clamp(nFightType, 0, 4);
                    int nLeftCount = CConfig.Config.GetNMRQWipeDuplicateID(nFightType) - CData.duplicate.nNMRQFightDuplicateID;
                    // Example: a wipe ID of 1005 and a current duplicate ID of 1003 leave 2, so 3
                    // are done and the tip reads "3/5". The clamp keeps the count within 0..5 if
                    // the IDs are out of order.
                    int nCount = 5 - nLeftCount;
                    nCount = Mathf.Clamp(nCount, 0, 5);
                    uiLabelNMRQTip.text = string.Format("{0:d}/{1:d}", nCount, 5);
                }
                break;
            case 8:
                {
                    objTreasure.SetActive(true);
                }
                break;
            default:
                {
                }
                break;
        }
    }

    void OnBtnTreasureClick()
    {
        // Does nothing while the tip panel is already open, so a second click cannot open it
        // again.
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_TREASURE_INFO_TIP_PANEL_ID))
        {
            return;
        }
        CUIPanelContral.ShowTreasureInfoTipPanel();
    }

}
