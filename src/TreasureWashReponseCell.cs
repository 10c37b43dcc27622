/*
 * Shows up to five wash attributes of a treasure in the children txtAttrib1 to txtAttrib5. The
 * values come either from a wash result (SetData) or from the item's current refine attributes
 * (SetItemWashAttrib). ShowWashAttrib fills each cell: it hides or blanks empty slots, colours the
 * text by the configured value band it falls in, and marks values at the client maximum. Clicking
 * the BtnChoose check box selects the cell and dispatches strTreasureWashChangeChoose with
 * posIndex, which is 0 unless set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureWashReponseCell : MonoBehaviour
{
    private GameObject m_goSelect;
    private UICheckBoxObject m_btnCheck;

    /// <summary>
    /// CreateUI fills this once in child order, so index i is attribute slot i.
    /// </summary>
    private List<TreasureWashReponseAttribCell> m_lstCell = new List<TreasureWashReponseAttribCell>();

    private int m_posIndex;
    private bool m_isSelect;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(CTreasureWashUnitData stSub, CItemRealUnitConfig cfg)
    {
        // Relies on CreateUI having filled m_lstCell, which Awake does; a null result changes
        // nothing.
        if (stSub != null)
        {
            for (int i = 0; i < m_lstCell.Count; ++i)
            {
                ShowWashAttrib(m_lstCell[i], cfg, stSub.GetType(i), stSub.GetValue(i));
            }
        }
    }

    public void SetItemWashAttrib(CItemUnitData itemData, bool bShowNothing = false)
    {
        if (itemData == null)
            return;

        CItemRealUnitConfig itemRealCfg = CConfig.ItemReal.GetConfigByInfo(itemData.nQuality, itemData.SpecificType, itemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
        // With no real-item config for this quality, type, refine count and gold heart, the cells
        // keep what they showed before.
        if (itemRealCfg != null)
        {
            for (int i = 0; i < m_lstCell.Count; ++i)
            {
                ShowWashAttrib(m_lstCell[i], itemRealCfg, itemData.GetRefineAttribType(i), itemData.GetRefineAttribValue(i), bShowNothing);
            }
        }
    }

    void ShowWashAttrib(TreasureWashReponseAttribCell tCell, CItemRealUnitConfig cfg, int nAttribType, int nAttribValue, bool bShowNothing = false)
    {
        if (tCell != null)
        {
            // A slot counts as filled only when both type and value are positive. Otherwise it is
            // hidden or, with bShowNothing, shows the no-attribute tip without the max marker.
            if (nAttribType > 0 && nAttribValue > 0)
            {
                string strAttrib = CConfig.AttribEnum.GetAttribString(nAttribType, nAttribValue, string.Empty, ": +");

                bool isMax = false;
                // Without a config the text stays uncoloured and isMax stays false.
                if (cfg != null)
                {
                    CItemRealLibUnitConfig cfgLib = CConfig.ItemRealLib.GetConfigByInfo(cfg.nLibIndex, nAttribType);
                    if (cfgLib != null)
                    {
                        // isMax checks nClientMax alone, apart from the bands below.
                        isMax = (nAttribValue >= cfgLib.nClientMax);

                        // Bands are tried in order from 1 to 6 with inclusive bounds, and the
                        // first match wins; bands 5 and 6 both give orange, and a value in no band
                        // is white. For example, with band 1 = 1..10 and band 2 = 11..20, a value
                        // of 15 is green.
                        if (nAttribValue >= cfgLib.nValMin_1 && nAttribValue <= cfgLib.nValMax_1)
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.WHITE);
                        }
                        else if (nAttribValue >= cfgLib.nValMin_2 && nAttribValue <= cfgLib.nValMax_2)
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.GREEN);
                        }
                        else if (nAttribValue >= cfgLib.nValMin_3 && nAttribValue <= cfgLib.nValMax_3)
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.BLUE);
                        }
                        else if (nAttribValue >= cfgLib.nValMin_4 && nAttribValue <= cfgLib.nValMax_4)
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.PURPLE);
                        }
                        else if (nAttribValue >= cfgLib.nValMin_5 && nAttribValue <= cfgLib.nValMax_5)
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.ORANGE);
                        }
                        else if (nAttribValue >= cfgLib.nValMin_6 && nAttribValue <= cfgLib.nValMax_6)
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.ORANGE);
                        }
                        else
                        {
                            strAttrib = CStringUtils.GetStringByQuality(strAttrib, (int)EItemQuality.WHITE);
                        }
                    }
                }

                tCell.gameObject.SetActive(true);
                tCell.SetData(strAttrib, isMax);
            }
            else
            {
                if (bShowNothing)
                {
                    tCell.gameObject.SetActive(true);
                    tCell.SetData("[747474]" + CConfig.CString.GetStr("tips_treasure_wash_no_attrib"), false);
                }
                else
                {
                    tCell.gameObject.SetActive(false);
                }
            }
        }
    }

    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }
        set
        {
            // The flag is stored before CreateUI and the widgets are updated after it, so the
            // setter works before Awake; both widgets are optional.
            m_isSelect = value;

            CreateUI();

            if (m_goSelect != null)
            {
                m_goSelect.SetActive(value);
            }

            if (m_btnCheck != null)
            {
                m_btnCheck.isSelect = value;
            }
        }
    }

    public int posIndex
    {
        get
        {
            return m_posIndex;
        }
        set
        {
            m_posIndex = value;
        }
    }

    void CreateUI()
    {
        // Built only while the list is empty; all five children must exist, since FindChild's
        // result is used without a null check.
        if (m_lstCell.Count == 0)
        {
            for (int i = 1; i <= 5; ++i)
            {
                //"txtAttrib1"
                string strObjName = "txtAttrib" + i;
                TreasureWashReponseAttribCell tAttribCell = this.transform.FindChild(strObjName).GetComponent<TreasureWashReponseAttribCell>();

                m_lstCell.Add(tAttribCell);
            }
        }

        if (this.m_goSelect == null)
        {
            Transform objChoose = this.transform.FindChild("sprSelect");
            if (objChoose != null)
            {
                this.m_goSelect = objChoose.gameObject;
                this.m_goSelect.SetActive(false);
            }
        }

        if (this.m_btnCheck == null)
        {
            Transform btnObj = this.transform.FindChild("BtnChoose");
            if (btnObj != null)
            {
                this.m_btnCheck = btnObj.gameObject.GetComponent<UICheckBoxObject>();

                if (m_btnCheck != null)
                {
                    this.m_btnCheck.isSelect = false;
                    // The check box starts unchecked, and its clicks go to OnChangeSelectEvent.
                    m_btnCheck.OnClickEvent = new VoidDelegateEventHandler(OnChangeSelectEvent);
                }
            }
        }
    }

    void OnChangeSelectEvent()
    {
        // Nothing here deselects other cells; the event carries posIndex so a listener can tell
        // which cell was picked.
        this.isSelect = true;

        EventDispatcher.GameWorld.DispatchEvent("strTreasureWashChangeChoose", this.m_posIndex);
    }
}
