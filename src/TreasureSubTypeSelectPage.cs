/*
 * A type selection panel with two big-type buttons, whose data is 17 and 18, and nine sub-type
 * buttons, whose data runs from 11 to 19, with at most one button selected in each group. Show
 * marks the buttons that match the given values. A click moves the selection within its group and
 * dispatches "strTreasureChangeType" with both current values, which the list page handles. The
 * mask and the hide button only close the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureSubTypeSelectPage : MonoBehaviour
{
    /// <summary>
    /// The selected button in each group, or null when no button matches the current value.
    /// </summary>
    private TreasureTypeSelectButton m_btnSelectBigType;
    private TreasureTypeSelectButton m_btnSelectSubType;
    private GameObject m_goMask;
    private ExButton m_btnHidden;

    private List<TreasureTypeSelectButton> m_lstBigTypes = new List<TreasureTypeSelectButton>();
    private List<TreasureTypeSelectButton> m_lstSubTypes = new List<TreasureTypeSelectButton>();

    private int m_selectBigType = 0;//17=主动, 18=被动
    private int m_selectSubType = 0; //11=战斗, 12=属性

    private void Awake()
    {
        CreateUI();
    }

    public void Show(int nBigType, int nSubType)
    {
        this.gameObject.SetActive(true);
        this.CreateUI();

        // The selections are cleared first, so a value with no matching button, such as 0, leaves
        // that group with nothing selected.
        m_btnSelectBigType = null;
        m_btnSelectSubType = null;
        m_selectBigType = nBigType;
        m_selectSubType = nSubType;

        // For example, Show(17, 0) selects Type_1 among the big types and no sub type.
        for (int i = 0; i < m_lstBigTypes.Count; i++)
        {
            if (m_lstBigTypes[i].data == nBigType)
            {
                m_lstBigTypes[i].isSelect = true;
                m_btnSelectBigType = m_lstBigTypes[i];
            }
            else
            {
                m_lstBigTypes[i].isSelect = false;
            }
        }

        for (int i = 0; i < m_lstSubTypes.Count; i++)
        {
            if (m_lstSubTypes[i].data == nSubType)
            {
                m_lstSubTypes[i].isSelect = true;
                m_btnSelectSubType = m_lstSubTypes[i];
            }
            else
            {
                m_lstSubTypes[i].isSelect = false;
            }
        }
    }

    public void Hidden()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        // The count checks make the lists build only once, even though Show calls CreateUI again.
        if (m_lstBigTypes.Count == 0)
        {
            for (int i = 1; i <= 2; i++) {
                string name = "Anchor-Top/ButtonList/BigTypeButtons/Type_" + i;
                TreasureTypeSelectButton cell = transform.FindChild(name).GetComponent<TreasureTypeSelectButton>();

                // Type_1 maps to 17 and Type_2 maps to 18.
                cell.data = (i == 1 ? 17 : 18);
                cell.isSelect = false;

                UIEventListener.Get(cell.gameObject).onClick = this.OnClickBigTypeButtonEvent;
                m_lstBigTypes.Add(cell);
            }
        }

        if (m_lstSubTypes.Count == 0)
        {
            for (int i = 1; i <= 9; i++) {
                string name = "Anchor-Top/ButtonList/SubTypeButtons/Type_" + i;
                TreasureTypeSelectButton cell = transform.FindChild(name).GetComponent<TreasureTypeSelectButton>();
                // Type_1 to Type_9 map to 11 to 19.
                cell.data = i + 10;
                cell.isSelect = false;
                UIEventListener.Get(cell.gameObject).onClick = this.OnClickSubTypeButtonEvent;
                m_lstSubTypes.Add(cell);
            }
        }

        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = this.OnClickMaskEvent;
        }

        if (m_btnHidden == null)
        {
            m_btnHidden = transform.FindChild("Anchor-Top/ButtonList/BtnHidden").GetComponent<ExButton>();
            m_btnHidden.onClick.Add(new EventDelegate(this.OnBtnHiddenClick));
        }
    }
    
    /// <summary>
    /// 当切换大类别按钮时
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBigTypeButtonEvent(GameObject go)
    {
        TreasureTypeSelectButton cell = go.GetComponent<TreasureTypeSelectButton>();


        if (cell != null)
        {
            if (m_btnSelectBigType != null)
            {
                // The previous button is deselected first so only one big type stays marked.
                m_btnSelectBigType.isSelect = false;
            }

            m_btnSelectBigType = cell;
            m_btnSelectBigType.isSelect = true;

            m_selectBigType = m_btnSelectBigType.data;

            // The panel stays open, and both values are sent so the current sub type is kept;
            // clicking the button that is already selected sends the same values again.
            EventDispatcher.GameWorld.DispatchEvent("strTreasureChangeType", new object[] { m_selectBigType, m_selectSubType });
        }
    }

    /// <summary>
    /// 当切换小类别按钮时
    /// </summary>
    /// <param name="go"></param>
    private void OnClickSubTypeButtonEvent(GameObject go)
    {
        TreasureTypeSelectButton cell = go.GetComponent<TreasureTypeSelectButton>();
        if (cell != null)
        {
            if (m_btnSelectSubType != null)
            {
                m_btnSelectSubType.isSelect = false;
            }

            m_btnSelectSubType = cell;
            m_btnSelectSubType.isSelect = true;

            m_selectSubType = m_btnSelectSubType.data;

            // The current big type is sent along with the new sub type, so changing one group
            // never resets the other.
            EventDispatcher.GameWorld.DispatchEvent("strTreasureChangeType", new object[] { m_selectBigType, m_selectSubType });
        }
    }

    private void OnClickMaskEvent(GameObject go)
    {
        // Closing sends no event, so the current filter stays as it is.
        this.Hidden();
    }

    private void OnBtnHiddenClick()
    {
        this.Hidden();
    }
}
