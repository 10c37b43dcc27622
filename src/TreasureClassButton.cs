/*
 * A filter button with two states: model 0 shows the base label and hides the reset button, and
 * any other model shows the given label beside the reset button. Clicking reset returns the button
 * to state 0 and broadcasts the button's GameObject name on "strTreasureSyncDisplayList", so the
 * list page can tell which filter to clear.
 */
using UnityEngine;

public class TreasureClassButton : MonoBehaviour
{

    private UILabel m_labelBase;
    private UILabel m_labelSelect;
    private ExButton m_btnReset;
    /// <summary>
    /// The model from the last SetData call, returned by GetData.
    /// </summary>
    private int m_saveData;

    void Awake()
    {
        this.CreateUI();
    }

    public void SetData(int nModel, string strLabel = "")
    {
        this.CreateUI();

        m_saveData = nModel;

        if (nModel == 0)
        {
            m_labelBase.gameObject.SetActive(true);
            m_btnReset.gameObject.SetActive(false);
            m_labelSelect.text = string.Empty;
        }
        else
        {
            m_labelBase.gameObject.SetActive(false);
            m_btnReset.gameObject.SetActive(true);
            m_labelSelect.text = strLabel;
        }
    }

    public int GetData()
    {
        return m_saveData;
    }

    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        if (m_labelBase == null)
        {
            m_labelBase = transform.FindChild("txtBaseLabel").GetComponent<UILabel>();
        }

        if (m_labelSelect == null)
        {
            m_labelSelect = transform.FindChild("txtSelect").GetComponent<UILabel>();
            m_labelSelect.text = string.Empty;
        }

        if (m_btnReset == null)
        {
            m_btnReset = transform.FindChild("btnReset").GetComponent<ExButton>();
            // CreateUI adds this listener only on the first lookup, because the null check above
            // stops it from being added again.
            m_btnReset.onClick.Add(new EventDelegate(this.OnBtnResetClick));
            m_btnReset.gameObject.SetActive(false);
        }
    }

    private void OnBtnResetClick()
    {
        this.SetData(0, string.Empty);
        // Receivers compare the GameObject name with their buttons' names, so each filter button
        // needs its own name.
        EventDispatcher.GameWorld.DispatchEvent("strTreasureSyncDisplayList", this.gameObject.name);
    }
}
