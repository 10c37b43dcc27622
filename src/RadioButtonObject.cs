/*
 * Runs a toggle button that shows a selection sprite, a label and a stored data object. A click on
 * the ExButton flips the selection and then raises onClickEvent with this game object, so handlers
 * see the new state.
 */
using UnityEngine;

public class RadioButtonObject : MonoBehaviour 
{
    private GameObject sprSelect;
    private UILabel txtRadioLabel;
    private ExButton btnSelect;
    private bool m_isSelect = false;
    private object m_saveData;

    public GameObjectDelegateEventHandler onClickEvent;
	// Use this for initialization
	void Awake () {
        // Awake needs children named "sprSelect" and "txtLabel"; if either is missing, setup fails
        // here.
        sprSelect = transform.FindChild("sprSelect").gameObject;
        txtRadioLabel = transform.FindChild("txtLabel").GetComponent<UILabel>();
        btnSelect = GetComponent<ExButton>();
        if (btnSelect != null)
        {
            btnSelect.onClick.Add(new EventDelegate(new EventDelegate.Callback(onBtnClickEvent)));
        }
	}

    public bool isSelect
    {
        get  {
          return m_isSelect;
        }
        set 
        {
            m_isSelect = value;
            sprSelect.gameObject.SetActive(value);
        }
    }

    public string label
    {
        set { txtRadioLabel.text = value; }  
    }

    public object data
    {
        get { return m_saveData; }
        set { m_saveData = value; }
    }

    private void onBtnClickEvent()
    {
        // Each click flips the state, so a click on a selected button deselects it; this class
        // does not clear other buttons in a group.
        isSelect = !isSelect;
        if (onClickEvent != null)
        {
            onClickEvent(this.gameObject);
        }
    }
}
