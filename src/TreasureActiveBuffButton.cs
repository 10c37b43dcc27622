/*
 * Drives one buff toggle button. The owner sets its text and cost, and clicks flip isSelect. isBuy
 * switches it into a bought state that hides the cost, the selection background and the tick,
 * shows the bought marker and turns off its BoxCollider. Awake must run before any setter, since
 * every setter writes to the child objects it looks up.
 */
using UnityEngine;
using System;

public class TreasureActiveBuffButton : MonoBehaviour 
{
    private UILabel txtBuff;
    private GameObject goBuyFlag;
    private GameObject goCost;
    private GameObject goSelectBG;
    private GameObject goSelectFlag;

    /// <summary>
    /// Holds the label text without the colour prefix. isBuy writes it back bare, so the prefix
    /// added by label is dropped once isBuy has been assigned.
    /// </summary>
    String strKey = String.Empty;
    Int32 m_buffCost = 0;
    Boolean m_isSelect = false;

    Boolean m_isBuy = false;

    void Awake()
    {
        txtBuff = transform.FindChild("txtLabel").GetComponent<UILabel>();

        goCost = transform.FindChild("sprCost").gameObject;
        goBuyFlag = transform.FindChild("txtState").gameObject;
        goSelectBG = transform.FindChild("sprSuccess").gameObject;
        goSelectFlag = transform.FindChild("sprSuccess/flag").gameObject;

        goBuyFlag.SetActive(false);
        goCost.SetActive(false);
        goSelectBG.SetActive(true);
        goSelectFlag.SetActive(false);
    }

    public String label
    {
        set
        {
            strKey = value;
            // "[ffd97d]" is an NGUI colour markup prefix placed before the raw text.
            txtBuff.text = "[ffd97d]" + value;
        }
    }

    public Int32 cost
    {
        get
        {
            return m_buffCost;
        }
        set
        {
            m_buffCost = value;
        }
    }

    public Boolean isSelect
    {
        get
        {
            return m_isSelect;
        }
        set
        {
            m_isSelect = value;
            goSelectFlag.SetActive(value);
        }
    }

    public Boolean isBuy
    {
        get
        {
            return m_isBuy;
        }
        set
        {
            m_isBuy = value;

            if (value)
            {
                // Clears the flag directly, so a bought buff no longer counts toward the owner's
                // selected total or selected mask.
                m_isSelect = false;

                txtBuff.text = strKey;
                goCost.SetActive(false);
                goSelectBG.SetActive(false);
                goSelectFlag.SetActive(false);
            }
            else
            {
                txtBuff.text = strKey;
                goSelectBG.SetActive(true);
            }

            goBuyFlag.SetActive(value);

            BoxCollider tCollider = GetComponent<BoxCollider>();
            // With the collider off, the bought button stops receiving clicks and can't be toggled
            // back to selected.
            if (tCollider != null)
                tCollider.enabled = !value;
        }
    }
}
