// Stand-in for NGUI's UIInput (not the toolkit itself), as the game's fork has it: a text field
// holding its value and showing it on its label (the default text when empty, asterisks for a
// password), with the fork's blankTexColor and bForcePasswordAsterisk.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType
    {
        Standard,
        AutoCorrect,
        Password,
    }

    public InputType inputType = InputType.Standard;

    /// <summary>Fork: colour of the label while it shows the default text.</summary>
    public Color blankTexColor = Color.gray;

    /// <summary>Fork: a password shows as asterisks whatever the platform.</summary>
    public bool bForcePasswordAsterisk = false;

    [SerializeField] UILabel mLabel;
    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";

    public UILabel label
    {
        get
        {
            if (mLabel == null)
            {
                mLabel = GetComponent<UILabel>();
                if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
            }
            return mLabel;
        }
        set { mLabel = value; }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set { mDefaultText = value ?? ""; UpdateLabel(); }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
        }
    }

    void UpdateLabel()
    {
        UILabel lbl = label;
        if (lbl == null) return;
        if (mValue.Length == 0)
        {
            lbl.text = mDefaultText;
        }
        else if (inputType == InputType.Password)
        {
            lbl.text = new string('*', mValue.Length);
        }
        else
        {
            lbl.text = mValue;
        }
    }
}
