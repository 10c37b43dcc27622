/*
 * Drives the three-row phalanx screen: it binds two description labels and the help button, then
 * refreshes three PhalanxInfo rows from CData.phalanx. A refresh runs when the multi-phalanx
 * settings panel finishes loading or when a query_phalanx event arrives. A set_phalanx event flags
 * the next refresh and requests the phalanx and its force again. strPhalanxSetFight pushes per-row
 * force values into the rows, and strPhalanxShowAttrPanel opens the attribute sub-panel. Every
 * handler registered in Awake is removed in OnDestroy, and the two lists must stay paired.
 */
using Network;
using System.Collections.Generic;
using UnityEngine;


// 方阵UI
public class PhalanxPanel : MonoBehaviour
{
    ExButton m_btnHelp;

    PhalanxPanelSubAttrInfoPanel m_panelAttr;
    #region 初始化

    private void Awake()
    {
        UILabel label = transform.FindChild("MainPanel/Bottom/dot/Label").GetComponent<UILabel>();
        if (label != null)
        {
            label.text = "[5fd1ff]" + CConfig.CString.FormatStr("str_phalanx_desc");
        }
        
        UILabel label2 = transform.FindChild("MainPanel/Bottom/dot2/Label").GetComponent<UILabel>();
        if (label2 != null)
        {
            label2.text = "[5fd1ff]" + CConfig.CString.FormatStr("str_phalanx_desc_2");
        }
        m_btnHelp = transform.FindChild("MainPanel/BtnHelp").GetComponent<ExButton>();
        m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));

        m_panelAttr = transform.FindChild("AttrInfoPanel").GetComponent<PhalanxPanelSubAttrInfoPanel>();
        // The attribute sub-panel starts hidden and is shown only through OnShowAttrTip.
        Utils.SetActiveSafety(m_panelAttr.gameObject, false);
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("query_phalanx", OnQueryPhalanxEvent);
        EventDispatcher.GameWorld.Regist("set_phalanx", OnSetPhalanxEvent);
        EventDispatcher.GameWorld.Regist("strPhalanxShowAttrPanel", OnShowAttrTip);
        EventDispatcher.GameWorld.Regist("strPhalanxSetFight", OnSetFightEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("query_phalanx", OnQueryPhalanxEvent);
        EventDispatcher.GameWorld.UnRegist("set_phalanx", OnSetPhalanxEvent);
        EventDispatcher.GameWorld.UnRegist("strPhalanxShowAttrPanel", OnShowAttrTip);
        EventDispatcher.GameWorld.UnRegist("strPhalanxSetFight", OnSetFightEvent);

    }

    object OnLoadUIComplete(params object[] objs)
    {
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        // LoadUIComplete carries a panel ID, and only the multi-phalanx setting panel's ID
        // triggers a refresh.
        if (panelID != (int)EResPanelID.ResPanelMultiPhalanxSetting)
        {
            return null;
        }

        UpdateUI();

        return null;
    }
    object OnQueryPhalanxEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    /// <summary>
    /// Set by OnSetPhalanxEvent and cleared by the next UpdateUI, so only the refresh that follows
    /// a set also writes m_stPhalanx into each row.
    /// </summary>
    bool m_isSetPhalanx = false;
    void UpdateUI()
    {
        CPhalanxData phalanxInfo = CData.phalanx;
        SetPanelData(phalanxInfo);
        if (m_isSetPhalanx)
        {
            for (int i = 0; i < m_phalanxList.Count; i++)
            {
                m_phalanxList[i].m_stPhalanx = phalanxInfo;
            }
        }
        m_isSetPhalanx = false;
    }

    object OnSetPhalanxEvent(params object[] objs)
    {
        m_isSetPhalanx = true;
        // No refresh happens here. UpdateUI runs on the next query_phalanx or LoadUIComplete
        // event, and that call is the one that sees the flag.
        CData.role.QueryPhalanx();
        CData.role.QueryPhalanxForce();
        return null;
    }


    object OnShowAttrTip(params object[] objs)
    {
        int nType = EventDispatcher.GetParamValue<int>(0, objs);
        // Parameter 0 is the row type and parameter 1 is that row's unit list.
        List<CPhalanxUnitData> rList = EventDispatcher.GetParamValue<List<CPhalanxUnitData>>(1, objs); 
        Utils.SetActiveSafety(m_panelAttr.gameObject, true);
        m_panelAttr.SetData(nType, rList);
        return null;
    }

    object OnSetFightEvent(params object[] objs)
    {
        stPhalanxForce stForce = EventDispatcher.GetParamValue<stPhalanxForce>(0, objs);
        if (stForce != null)
        {
            for (int i = 0; i < m_phalanxList.Count; i++)
            {
                // Rows of type 1 and 2 take their own force fields, and every other type takes the
                // row 3 fields.
                if (m_phalanxList[i].nType == 1)
                {
                    m_phalanxList[i].SetForce(stForce.nRow1AddPhysicalForce, stForce.nRow1AddMagicForce, stForce.nRow1Intitate);
                }
                else if (m_phalanxList[i].nType == 2)
                {
                    m_phalanxList[i].SetForce(stForce.nRow2AddPhysicalForce, stForce.nRow2AddMagicForce, stForce.nRow2Intitate);
                }
                else
                {
                    m_phalanxList[i].SetForce(stForce.nRow3AddPhysicalForce, stForce.nRow3AddMagicForce, stForce.nRow3Intitate);
                }
            }
        }
        return null;
    }


    void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(EHelpKeyType.ETYPE_MULTI_PHALANX);
    }

    void SetPanelData(CPhalanxData phalanxInfo)
    {
        // The list is rebuilt on every refresh from Phalanx_1 to Phalanx_3, and each row gets its
        // 1-based number and the shared phalanx data.
        m_phalanxList.Clear();
        for (int i = 0; i < 3; i ++)
        {
            
            string path = "MainPanel/Phalanx_" + (i + 1);
            PhalanxInfo phalanx = transform.FindChild(path).GetComponent<PhalanxInfo>();
            if (phalanx != null)
            {
                phalanx.SetData(i+1, phalanxInfo);
                m_phalanxList.Add(phalanx);
            }
        }
    }
    #endregion
    private List<PhalanxInfo> m_phalanxList = new List<PhalanxInfo>();
}
