// Stand-in for NGUI's UIButton (not the toolkit itself): a button that runs its onClick list when
// clicked (the "OnClick" event sent to its object) while enabled, and holds its state sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] bool mIsEnabled = true;
    [SerializeField] string mNormalSprite = "";

    public string hoverSprite = "";
    public string pressedSprite = "";
    public string disabledSprite = "";

    public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }

    /// <summary>The sprite of the normal state; setting it also shows it on the button's sprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null && mIsEnabled) sprite.spriteName = value;
        }
    }

    protected virtual void OnClick()
    {
        if (mIsEnabled && enabled) EventDelegate.Execute(onClick);
    }
}
