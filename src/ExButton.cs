/*
 * Turns an NGUI widget into a button. It adds a press tint, a gray look, debounced clicks with a
 * sound, and a text label built from a color prefix plus text. Awake collects the widget's own
 * sprite or texture, its child sprites and textures, the Label child and a BoxCollider, adding the
 * collider and a UIEventListener when they are missing. NGUI's OnPress and OnClick messages are
 * forwarded to virtual hooks that subclasses may override. Color changes go through ChangeColor,
 * which tints the button's own widgets and, when IncludeSubSprite is set, the collected children.
 * Names passed to SetNotIncludeSprite are removed from those child lists.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Custom/ExButton")]
[ExecuteInEditMode]
public class ExButton : MonoBehaviour
{
    public UISprite normalSprite;     // 单图按钮
    public UILabel txtLabel;          // 按钮文字

    private Color txtColor;           // 文字的初始颜色

    /// <summary>
    /// The widget's own texture and sprite. Awake looks them up only when normalSprite is unset;
    /// otherwise ChangeColor finds them on first use.
    /// </summary>
    protected UITexture tImage;
    protected UISprite sImage;

    protected UISprite[] subSprites;//下级Sprite控件
    protected UITexture[] subTextures;//下级texture控件
    protected BoxCollider box;//自身碰撞框

    public List<EventDelegate> onClick = new List<EventDelegate>();//绑定的点击事件
    protected readonly Color colorFlag1 = new Color(1f / 255, 0f, 0f);//压黑颜色
    protected readonly Color colorFlag2 = new Color(0, 0, 1f / 255);//压黑灰色

    /// <summary>
    /// Names passed to SetNotIncludeSprite, each paired with whether a matching child was found at
    /// that time. Names stored with false are applied again when OnExButtonCreateUI collects the
    /// children.
    /// </summary>
    protected Dictionary<string, bool> notGrayNames = new Dictionary<string, bool>();
    /// <summary>
    /// Colors keyed by widget instance ID. UpdateSaveBase captures them, and ChangeColor with
    /// isLoadSaved puts them back.
    /// </summary>
    protected Dictionary<int, Color> disColorBase = new Dictionary<int, Color>();

    /// <summary>
    /// Label text without its color prefix. The label, labelColor and string SetButtonLabelColor
    /// setters all write the prefix followed by this value.
    /// </summary>
    private string m_strLabelValue = string.Empty;
    private string m_strLabelColor = string.Empty;

    /// <summary>
    /// When true, ChangeColor also tints every collected child sprite and texture.
    /// </summary>
    public bool IncludeSubSprite = false; 
    private bool m_isShowEffect = true;
    private bool m_isEnabledClick = true;
    private bool m_isUseDefaultSound = true;
    private bool m_isGrayModel = false;
    /// <summary>
    /// RealTime.time of the last accepted click. Zero means no click has been accepted yet.
    /// </summary>
    private float m_lastClickTime = 0;
    /// <summary>
    /// Optional component that is told whenever gray mode changes.
    /// </summary>
    private NormalOrGrayModelLabel m_scriptLabelModel = null;
    // 防止重复创建UI对象
    private bool m_bCreateUI = false;
    void Awake()
    {
        // This must be fetched before OnExButtonCreateUI, because the isGrayModel assignment made
        // there passes the state on to this component.
        m_scriptLabelModel = GetComponent<NormalOrGrayModelLabel>();
        OnExButtonCreateUI();
    }

    void Start()
    {
        OnExButtonStart();
    }

    void OnPress(bool press)
    {
        OnExButtonPress(press);
    }

    void OnClick()
    {
        OnExButtonClick();
    }
    /// <summary>
    /// 初始化结构（子类继承）
    /// </summary>
    protected virtual void OnExButtonCreateUI()
    {
        // When normalSprite is set in the inspector, the own texture and sprite are left for
        // ChangeColor to find later.
        if (normalSprite == null)
        {
            tImage = GetComponent<UITexture>();
            sImage = GetComponent<UISprite>();
        }

        // GetComponentsInChildren includes this object's own components and skips inactive
        // children. So the arrays hold the widget itself plus whichever children are active at
        // this moment.
        subSprites = GetComponentsInChildren<UISprite>();
        subTextures = GetComponentsInChildren<UITexture>();
        // Reapplies names that were registered before any child was found, so they are removed
        // from the new arrays.
        foreach (KeyValuePair<string, bool> kvp in notGrayNames)
        {
            if (!kvp.Value)
                SetNotIncludeSprite(kvp.Key);
        }
        Transform t = transform.FindChild("Label");
        if (t != null)
        {
            txtLabel = t.GetComponent<UILabel>();
            if (txtLabel != null)
            {
                // The starting label text becomes the value that the label property returns.
                m_strLabelValue = txtLabel.text;
            }
        }

        // Color.clear marks txtColor as not yet captured. The first real label color is kept so it
        // can be restored after gray mode.
        if (txtLabel != null && txtColor == Color.clear)
            txtColor = txtLabel.color;
        // Because m_bCreateUI is still false here, this assignment gets past the setter's
        // unchanged-value check and applies the starting gray state once.
        isGrayModel = m_isGrayModel;
        box = GetComponent<BoxCollider>();
        // A collider is added when missing so that NGUI can deliver press and click events. It is
        // sized from the own sprite or texture, and that widget is set to keep resizing it.
        if (box == null)
        {
            box = gameObject.AddComponent<BoxCollider>();

            UISprite boxSprite = GetComponent<UISprite>();
            if (boxSprite != null)
            {
                boxSprite.autoResizeBoxCollider = true;
                box.size = new Vector3(boxSprite.width ,boxSprite.height ,0);
            }
            else
            {
                UITexture boxTexture = GetComponent<UITexture>();
                if (boxTexture != null)
                {
                    boxTexture.autoResizeBoxCollider = true;
                    box.size = new Vector3(boxTexture.width, boxTexture.height, 0);
                }
            }
        }
        UIEventListener listener = GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = gameObject.AddComponent<UIEventListener>();            
        }

        // From here on, isGrayModel skips assignments that do not change the value.
        m_bCreateUI = true;
    }

    protected virtual void OnExButtonStart()
    {

    }

    /// <summary>
    /// 按压状态改变（子类继承）
    /// </summary>
    /// <param name="press"></param>
    protected virtual void OnExButtonPress(bool press)
    {
        // On press, base colors are captured once, then the widget is darkened with colorFlag1, or
        // colorFlag2 in gray mode. On release it is set to white, or black in gray mode; the saved
        // colors are not restored.
        if (m_isShowEffect)
        {
            if (press)
            {
                UpdateSaveBase();
                if (!isGrayModel)
                {
                    ChangeColor(colorFlag1);
                }
                else
                {
                    ChangeColor(colorFlag2);
                }
            }
            else
            {
                if (!isGrayModel)
                {
                    ChangeColor(Color.white);
                }
                else
                {
                    ChangeColor(Color.black);
                }
            }
        }
    }
    /// <summary>
    /// 点击（子类继承）
    /// </summary>
    protected virtual void OnExButtonClick()
    {
        // A disabled button ignores clicks even if an event still arrives.
        if (!m_isEnabledClick)
            return;

        float currentTime = RealTime.time;
        // A click is accepted only when at least 0.3 s have passed since the last accepted click,
        // or when none has been accepted yet. Example: clicks at 1.0 s and 1.2 s run once, and a
        // third click at 1.35 s runs again because 0.35 is at least 0.3.
        if (currentTime - m_lastClickTime >= 0.3f || m_lastClickTime == 0)
        {
            if (m_isUseDefaultSound)
            {
                //播放确认按钮音效
                CSoundManager.singleton.PlayOKButtonClickEffect();
            }
            // The time is updated only on accepted clicks, so rejected clicks do not push the
            // window forward.
            m_lastClickTime = currentTime;
            EventDelegate.Execute(onClick);
        }
    }



    /// <summary>
    /// 设置不会变灰的专属SpriteName
    /// </summary>
    /// <param name="sprName"></param>
    public void SetNotIncludeSprite(string sprName)
    {
        // Nulls every collected child sprite and texture with this name, so alpha, isLight and
        // ChangeColor skip it. The name is recorded once, together with whether anything matched
        // then.
        bool bFound = false;
        if (subSprites != null)
        {
            for (int i = 0; i < subSprites.Length; i++)
            {
                if (subSprites[i] != null && subSprites[i].name == sprName)
                {
                    bFound = true;
                    subSprites[i] = null;
                }
            }
        }

        if (subTextures != null)
        {
            for (int i = 0; i < subTextures.Length; i++)
            {
                if (subTextures[i] != null && subTextures[i].name == sprName)
                {
                    bFound = true;
                    subTextures[i] = null;
                }
            }
        }

        if (!notGrayNames.ContainsKey(sprName))
        {
            notGrayNames.Add(sprName, bFound);
        }
    }
    /// <summary>
    /// 是否可用
    /// </summary>
    public bool isEnabled
    {
        get
        {
            return m_isEnabledClick;
        }
        set
        {
            // This also turns the collider on or off, so a disabled button stops getting NGUI
            // events. It does not change the look; gray mode is a separate setting.
            m_isEnabledClick = value;
            if (box != null)
            {
                box.enabled = value;
            }
        }
    }
    /// <summary>
    /// 是否表现按压表现
    /// </summary>
    public bool isShowEffect
    {
        get
        {
            return m_isShowEffect;
        }
        set
        {
            m_isShowEffect = value;
        }
    }
    /// <summary>
    /// 设置全部子项的alpha
    /// </summary>
    public float alpha
    {
        set
        {
            // Changes only alpha and keeps each child's RGB. Children removed by
            // SetNotIncludeSprite are skipped.
            if (subSprites != null)
            {
                for (int i = 0; i < subSprites.Length; i++)
                {
                    if (subSprites[i] != null)
                    {
                        subSprites[i].color = new Color(subSprites[i].color.r, subSprites[i].color.g, subSprites[i].color.b, value);
                    }
                }
            }
            if (subTextures != null)
            {
                for (int i = 0; i < subTextures.Length; i++)
                {
                    if (subTextures[i] != null)
                    {
                        subTextures[i].color = new Color(subTextures[i].color.r, subTextures[i].color.g, subTextures[i].color.b, value);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置高亮
    /// </summary>
    public bool isLight
    {
        set
        {
            // Sets every collected child to the press tint (true) or to white (false), keeping
            // each alpha. This applies whatever the IncludeSubSprite setting is.
            if (value)
            {
                if (subSprites != null)
                {
                    for (int i = 0; i < subSprites.Length; i++)
                    {
                        if (subSprites[i] != null)
                            subSprites[i].color = new Color(1f / 255, 0, 0, subSprites[i].color.a);
                    }
                }
                if (subTextures != null)
                {
                    for (int i = 0; i < subTextures.Length; i++)
                    {
                        if (subTextures[i] != null)
                            subTextures[i].color = new Color(1f / 255, 0, 0, subTextures[i].color.a);
                    }
                }
            }
            else
            {
                if (subSprites != null)
                {
                    for (int i = 0; i < subSprites.Length; i++)
                    {
                        if (subSprites[i] != null)
                            subSprites[i].color = new Color(1f, 1f, 1f, subSprites[i].color.a);
                    }
                }
                if (subTextures != null)
                {
                    for (int i = 0; i < subTextures.Length; i++)
                    {
                        if (subTextures[i] != null)
                            subTextures[i].color = new Color(1f, 1f, 1f, subTextures[i].color.a);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 变灰
    /// </summary>
    public bool isGrayModel
    {
        get
        {
            return m_isGrayModel;
        }
        set
        {
            // Once setup is done, assigning the value it already has does nothing. During setup
            // the value is applied even when it is unchanged.
            if (value == m_isGrayModel && m_bCreateUI)
            {
                return;
            }
            m_isGrayModel = value;

            if (null != m_scriptLabelModel)
            {
                m_scriptLabelModel.SetModelStatus(m_isGrayModel);
            }

            ChangeColor(m_isGrayModel ? Color.black : Color.white);
            
            if (txtLabel != null)
            {
                // Before graying, the original label color is captured if it has not been yet. It
                // is restored, with gradient, only when a color was captured.
                if (value)
                {
                    if (txtColor == Color.clear)
                        txtColor = txtLabel.color;
                    txtLabel.color = Color.gray;
                    txtLabel.applyGradient = false;
                }
                else
                {
                    if (txtColor != Color.clear)
                    {
                        txtLabel.color = txtColor;
                        txtLabel.applyGradient = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置是否播放点击音效
    /// </summary>
    public bool useDefaultSound
    {
        get
        {
            return m_isUseDefaultSound;
        }
        set
        {
            m_isUseDefaultSound = value;
        }
    }
    /// <summary>
    /// 设置文本
    /// </summary>
    public string label
    {
        get
        {
            // Returns the text without its color prefix, or empty when there is no Label child.
            return (txtLabel != null) ? m_strLabelValue : string.Empty;
        }
        set
        {
            if (txtLabel != null)
            {
                m_strLabelValue = value;
                // The prefix goes first, so the color applies to the whole text.
                txtLabel.text = m_strLabelColor + m_strLabelValue;
            }
        }
    }

    public void SetButtonLabelColor(string strColor)
    {
        if (txtLabel != null)
        {
            // Stores the prefix that goes in front of the label text. This has the same effect as
            // the labelColor setter.
            m_strLabelColor = strColor;
            txtLabel.text = m_strLabelColor + m_strLabelValue;
        }
    }    

    public void SetButtonLabelColor(Color col)
    {
        if (txtLabel != null)
        {
            // Sets the label color directly and leaves the prefix alone. Leaving gray mode
            // restores txtColor, which replaces this color.
            txtLabel.color = col;
        }
    }

    /// <summary>
    /// 设置文本颜色
    /// </summary>
    public string labelColor
    {
        get
        {
            return m_strLabelColor;
        }
        set
        {
            if (txtLabel != null)
            {
                m_strLabelColor = value;
                txtLabel.text = m_strLabelColor + m_strLabelValue;
            }
        }
    }   
    /// <summary>
    /// 文本透明度
    /// </summary>
    public float labelAlpha
    {
        set
        {
            if (txtLabel != null)
            {
                // Also resets the label's RGB to white, discarding any earlier tint.
                txtLabel.color = new Color(1f, 1f, 1f, value);
            }
        }
    }
    /// <summary>
    /// 本地保存sprite的颜色
    /// </summary>
    public void UpdateSaveBase(bool isClear = false)
    {
        // Colors are captured only while the dictionary is empty, so the first press takes the
        // snapshot and later presses keep it. Pass true to take it again.
        if (isClear)
        {
            disColorBase.Clear();
        }
        if (disColorBase.Count == 0)
        {
            if (subSprites != null)
            {
                for (int i = 0; i < subSprites.Length; i++)
                {
                    if (subSprites[i] != null)
                    {
                        disColorBase.Add(subSprites[i].GetInstanceID(), subSprites[i].color);
                    }
                }
            }
            if (subTextures != null)
            {
                for (int i = 0; i < subTextures.Length; i++)
                {
                    if (subTextures[i] != null)
                    {
                        disColorBase.Add(subTextures[i].GetInstanceID(), subTextures[i].color);
                    }
                }
            }
            // The own widgets are already among the children collected by GetComponentsInChildren,
            // so they are checked before adding to avoid a duplicate key.
            if (tImage != null)
            {
                int key = tImage.GetInstanceID();
                if (!disColorBase.ContainsKey(key))
                    disColorBase.Add(key, tImage.color);
            }
            if (sImage != null)
            {
                int key = sImage.GetInstanceID();
                if (!disColorBase.ContainsKey(key))
                    disColorBase.Add(key, sImage.color);
            }
            if (normalSprite != null)
            {
                int key = normalSprite.GetInstanceID();
                if (!disColorBase.ContainsKey(key))
                    disColorBase.Add(key, normalSprite.color);
            }
        }
    }
    /// <summary>
    /// 修改指定的颜色
    /// </summary>
    /// <param name="col"></param>
    /// <param name="isLoadSaved"></param>
    protected void ChangeColor(Color col, bool isLoadSaved = false)
    {
        // Every tint keeps the target's current alpha. The own texture and sprite are looked up
        // here if Awake skipped them.
        if (tImage == null)
        {
            tImage = GetComponent<UITexture>();
        }
        if (tImage != null)
        {
            tImage.color = new Color(col.r, col.g, col.b, tImage.color.a);
        }
        if (sImage == null)
        {
            sImage = GetComponent<UISprite>();
        }
        if (sImage != null)
        {
            sImage.color = new Color(col.r, col.g, col.b, sImage.color.a);
        }
        if (normalSprite != null)
        {
            normalSprite.color = new Color(col.r, col.g, col.b, normalSprite.color.a);
        }
        // Children are tinted only when IncludeSubSprite is set, and only those not removed by
        // SetNotIncludeSprite.
        if (IncludeSubSprite)
        {
            if (subSprites != null)
            {
                for (int i = 0; i < subSprites.Length; i++)
                {
                    if (subSprites[i] != null)
                    {
                        subSprites[i].color = new Color(col.r, col.g, col.b, subSprites[i].color.a);
                    }
                }
            }
            if (subTextures != null)
            {
                for (int i = 0; i < subTextures.Length; i++)
                {
                    if (subTextures[i] != null)
                    {
                        subTextures[i].color = new Color(col.r, col.g, col.b, subTextures[i].color.a);
                    }
                }
            }
        }
        // With isLoadSaved, the colors just set are replaced by any saved in UpdateSaveBase.
        // Widgets with a saved color go back to it; the rest keep col.
        if (isLoadSaved)
        {
            if (tImage != null)
            {
                int key = tImage.GetInstanceID();
                if (disColorBase.ContainsKey(key))
                    tImage.color = disColorBase[key];
            }
            if (sImage != null)
            {
                int key = sImage.GetInstanceID();
                if (disColorBase.ContainsKey(key))
                    sImage.color = disColorBase[key];
            }
            if (normalSprite != null)
            {
                int key = normalSprite.GetInstanceID();
                if (disColorBase.ContainsKey(key))
                    normalSprite.color = disColorBase[key];
            }

            if (IncludeSubSprite)
            {
                if (subSprites != null)
                {
                    for (int i = 0; i < subSprites.Length; i++)
                    {
                        if (subSprites[i] != null)
                        {
                            int key = subSprites[i].GetInstanceID();
                            if (disColorBase.ContainsKey(key))
                                subSprites[i].color = disColorBase[key];
                        }
                    }
                }
                for (int i = 0; i < subTextures.Length; i++)
                {
                    if (subTextures[i] != null)
                    {
                        int key = subTextures[i].GetInstanceID();
                        if (disColorBase.ContainsKey(key))
                            subTextures[i].color = disColorBase[key];
                    }
                }
            }
        }
    }

}
