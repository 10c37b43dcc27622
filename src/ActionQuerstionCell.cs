/*
 * Drives one selectable answer cell. Awake finds the selection highlight, the label and the result
 * sprite, and hides both markers. After that, callers toggle the selection, set the text, store an
 * integer payload, and turn clicking on or off through the BoxCollider. They can also show a
 * result mark whose sprite depends on the sign of a state value.
 */
using UnityEngine;

public class ActionQuerstionCell : MonoBehaviour {
    GameObject sprSelect;
    UILabel txtRadioLabel;
    UISprite sprSuccess;

    private bool m_isSelect;
    private int m_saveData;
    // Use this for initialization
    void Awake() {
        sprSelect = transform.FindChild("sprSelect").gameObject;
        sprSelect.SetActive(false);
        txtRadioLabel = transform.FindChild("txtLabel").GetComponent<UILabel>();
        sprSuccess = transform.FindChild("sprSuccess").GetComponent<UISprite>();
        sprSuccess.gameObject.SetActive(false);
    }

    public bool isSelect {
        get {
            return m_isSelect;
        }
        set {
            m_isSelect = value;
            // Needs Awake to have run first, since sprSelect is only assigned there.
            sprSelect.gameObject.SetActive(value);
        }
    }

    public string label {
        set {
            txtRadioLabel.text = value;
        }
    }

    public int data {
        get {
            return m_saveData;
        }
        set {
            m_saveData = value;
        }
    }

    public bool isEnabled {
        set {
            BoxCollider cdata = this.GetComponent<BoxCollider>();
            if (cdata != null) {
                cdata.enabled = value;
            }
        }
    }

    /// <summary>
    /// Zero hides the mark. Any negative state shows sprite "z2" and any positive state shows "z1",
    /// so -1 and 1 look different while 0 shows nothing.
    /// </summary>
    public void ShowErrorFlag(int nState) {
        if (nState == 0) {
            sprSuccess.gameObject.SetActive(false);
        } else {
            sprSuccess.gameObject.SetActive(true);
            if (nState < 0) {
                sprSuccess.spriteName = "z2";
            } else {
                sprSuccess.spriteName = "z1";
            }
        }
    }
}
