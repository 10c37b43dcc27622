/*
 * Shows the rewards of a completed sale. Show stores the base money, base honor and three extra
 * amounts, hides the items, then InitScreen activates each item whose amount is positive. The
 * extras are laid out in a row, or a no-extra tip is shown when none is positive, and both effects
 * play. Clicking the mask hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityTradeSubSalePanel : MonoBehaviour
{
    GameObject goMask;
    GameObject goPanel;
    AwardItemObject awardBase;
    AwardItemObject awardHonorBase;

    AwardItemObject awardEXMoney;
    AwardItemObject awardEXEMoney;
    AwardItemObject awardEXGonXun;
    GameObject goNoEXTip;

    GameObject goEffectTop;
    GameObject goEffectBottom;

    /// <summary>
    /// Captured in Awake from the EMoney item's position; it is the left end of the extras row.
    /// </summary>
    Vector3 exPosBase = Vector3.zero;
    
    int m_baseMoney;
    int m_baseHonor;
    int m_exMoney;
    int m_exEMoney;
    int m_exGongXun;

    void Awake()
    {
        goMask = transform.FindChild("MaskPanel/sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        goPanel = transform.FindChild("AwardPanel/PanelMain").gameObject;
        awardBase = goPanel.transform.FindChild("AwardList/ItemBaseMoney").GetComponent<AwardItemObject>();
        // The honor item is bound through the helper rather than FindChild; Awake then deactivates
        // it with the others.
        Utils.AttachComponentByPath<AwardItemObject>(ref awardHonorBase, transform, "AwardPanel/PanelMain/AwardList/ItemBaseHonor", false, true);
        awardEXMoney = goPanel.transform.FindChild("AwardList/ItemEXMoney").GetComponent<AwardItemObject>();
        awardEXEMoney = goPanel.transform.FindChild("AwardList/ItemEXEMoney").GetComponent<AwardItemObject>();
        awardEXGonXun = goPanel.transform.FindChild("AwardList/ItemEXGonXun").GetComponent<AwardItemObject>();
        goNoEXTip = goPanel.transform.FindChild("AwardList/txtEXTip").gameObject;
        exPosBase = awardEXEMoney.transform.localPosition;

        goEffectTop = goPanel.transform.FindChild("EffectPanel/UI_HuoDe_01").gameObject;
        goEffectBottom = goPanel.transform.FindChild("EffectPanel/UI_HuoDe_02").gameObject;

        goEffectTop.gameObject.SetActive(false);
        goEffectBottom.gameObject.SetActive(false);
        
        awardBase.gameObject.SetActive(false);
        awardHonorBase.gameObject.SetActive(false);
        awardEXEMoney.gameObject.SetActive(false);
        awardEXMoney.gameObject.SetActive(false);
        awardEXGonXun.gameObject.SetActive(false);
        
        goNoEXTip.SetActive(false);
        
    }

    /// <summary>
    /// The GongXun item is not hidden here, but InitScreen hides all three extras before deciding
    /// which to show.
    /// </summary>
    public void Show(int nBaseMoney, int nBaseHonor, int nEXMoney,int nEXEMoney,int nGonXun)
    {
        gameObject.SetActive(true);
        m_baseMoney = nBaseMoney;
        m_baseHonor = nBaseHonor;
        m_exMoney = nEXMoney;
        m_exEMoney = nEXEMoney;
        m_exGongXun = nGonXun;

        awardBase.gameObject.SetActive(false);
        awardHonorBase.gameObject.SetActive(false);
        awardEXEMoney.gameObject.SetActive(false);
        awardEXMoney.gameObject.SetActive(false);
        goNoEXTip.SetActive(false);
        InitScreen();
    }

    void OnClickMaskEvent(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void InitScreen()
    {
        awardEXEMoney.gameObject.SetActive(false);
        awardEXMoney.gameObject.SetActive(false);
        awardEXGonXun.gameObject.SetActive(false);

        #region
        // Base items appear only for positive amounts; Show has already hidden them, so a zero
        // amount keeps them hidden.
        if (m_baseMoney>0)
        {
            awardBase.gameObject.SetActive(true);
            awardBase.SetData(new AwardInfo(1, m_baseMoney, 0), true, false, false, false);
        }
        if (m_baseHonor > 0)
        {
            awardHonorBase.gameObject.SetActive(true);
            awardHonorBase.SetData(new AwardInfo(CommonDefine.SPECIAL_TYPE_HONNOR_TOKEN, m_baseHonor, 0), true, false, false, false);
        } 
        #endregion
        //有额外收入
        if (m_exMoney > 0 || m_exEMoney > 0 || m_exGongXun> 0)
        {
            goNoEXTip.SetActive(false);
            List<AwardItemObject> lst = new List<AwardItemObject>();
            if (m_exMoney > 0)
            {
                awardEXMoney.gameObject.SetActive(true);
                awardEXMoney.SetData(new AwardInfo(1, m_exMoney, 0), true, false, false, false);
                lst.Add(awardEXMoney);
            }
            if (m_exEMoney > 0)
            {
                awardEXEMoney.gameObject.SetActive(true);
                awardEXEMoney.SetData(new AwardInfo(2, m_exEMoney, 0), true, false, false, false);
                lst.Add(awardEXEMoney);
            }
            if (m_exGongXun > 0)
            {
                awardEXGonXun.gameObject.SetActive(true);
                awardEXGonXun.SetData(new AwardInfo(15, m_exGongXun, 0), true, false, false, false);
                lst.Add(awardEXGonXun);
            }

            // Shown extras are packed left to right, 100 units apart, in the order money, EMoney,
            // GongXun, e.g. EMoney and GongXun alone sit at the base position and base + 100.
            for (int i = 0; i < lst.Count; i++)
            {
                lst[i].transform.localPosition = exPosBase + new Vector3(i * 100, 0, 0);
            }
        }
        else
        {
            goNoEXTip.SetActive(true);
            awardEXEMoney.gameObject.SetActive(false);
            awardEXMoney.gameObject.SetActive(false);
            awardEXGonXun.gameObject.SetActive(false);
        }

        // Both effects are activated on every Show, whichever branch ran.
        goEffectTop.SetActive(true);
        goEffectBottom.SetActive(true);
    }
}
