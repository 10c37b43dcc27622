/*
 * Shows up to three reward amounts as icon-and-number rows that play a position tween and are then
 * parked off screen. CreateUI binds the tween and the three label and sprite slots once, and is
 * reached from Awake or ShowAward, whichever runs first. ShowAward fills the slots in order with
 * the positive amounts and starts the tween, and OnTweenFinish moves the item back to the parking
 * position.
 */
using UnityEngine;

public class FamilySubFireAwardItem : MonoBehaviour
{
    const int MAX_AWARD = 3;
    const string SPRITE_NAME_YUELI = "yl";
    const string SPRITE_NAME_JINGYAN = "jy";
    const string SPRITE_NAME_GONGXIAN = "gx";

    TweenPosition m_tp;
    UISprite[] m_arraySprite = new UISprite[MAX_AWARD];
    UILabel[] m_arrayLabel = new UILabel[MAX_AWARD];
    /// <summary>
    /// True until CreateUI has bound the references, so the binding happens only once.
    /// </summary>
    bool m_bCreateUI = true;

    void Awake()
    {
        if (m_bCreateUI)
        {
            CreateUI();
        }
    }

    void CreateUI()
    {
		Utils.AttachComponentByPath<TweenPosition>(ref m_tp, transform, null);

        // Kept off so the tween plays only when ShowAward starts it.
        m_tp.enabled = false;

        for (int i = 0; i < MAX_AWARD; ++i)
        {
            // Slot i binds LabelAward_{i+1} and its Sprite child, so index 0 maps to LabelAward_1.
            string strLabelPath = string.Format("LabelAward_{0}", i + 1);
            string strSpritePath = string.Format("LabelAward_{0}/Sprite", i + 1);

            Utils.AttachComponentByPath<UILabel>(ref m_arrayLabel[i], transform, strLabelPath);
            Utils.AttachComponentByPath<UISprite>(ref m_arraySprite[i], transform, strSpritePath);
        }

        // Parks the item at the UI manager's disabled position until an award is shown.
        transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

        m_bCreateUI = false;
    }
        
    public static FamilySubFireAwardItem Get(GameObject go)
    {
        FamilySubFireAwardItem fsfAwardItem = null;

        if (go != null)
        {
            fsfAwardItem = go.GetComponent<FamilySubFireAwardItem>();

            if (fsfAwardItem == null)
            {
                fsfAwardItem = go.AddComponent<FamilySubFireAwardItem>();
            }
        }

        return fsfAwardItem;
    }

    /// <summary>
    /// Slots fill one after another, skipping amounts of zero or less: for (0, 5, 7), slot 0 shows
    /// 5 with the yl sprite, slot 1 shows 7 with gx, and slot 2 stays at alpha 0.
    /// </summary>
    public void ShowAward(int nJingYan, int nYueLi, int nGongXian)
    {
        // Repeated here in case Awake has not run yet, as on a component added to an inactive
        // object.
        if (m_bCreateUI)
        {
            CreateUI();
        }

        // Resets every label so that slots from an earlier call do not stay visible.
        for (int i = 0; i < MAX_AWARD; ++i)
        {
            m_arrayLabel[i].alpha = 0f;
        }

        int nAwardIndex = 0;

        if (nJingYan > 0)
        {
            m_arrayLabel[nAwardIndex].alpha = 1f;
            m_arrayLabel[nAwardIndex].applyGradient = true;
            m_arrayLabel[nAwardIndex].gradientTop = CommonDefine.COLOR_POP_LIFE_HEAL_TOP;
            m_arrayLabel[nAwardIndex].gradientBottom = CommonDefine.COLOR_POP_LIFE_HEAL_BOTTOM;
            m_arrayLabel[nAwardIndex].text = nJingYan.ToString();
            m_arraySprite[nAwardIndex].spriteName = SPRITE_NAME_JINGYAN;
            m_arraySprite[nAwardIndex].MakePixelPerfect();
            ++nAwardIndex;
        }

        if (nYueLi > 0)
        {
            m_arrayLabel[nAwardIndex].alpha = 1f;
            m_arrayLabel[nAwardIndex].applyGradient = true;
            m_arrayLabel[nAwardIndex].gradientTop = CommonDefine.COLOR_POP_LIFE_CRITICAL_DAMAGE_TOP;
            m_arrayLabel[nAwardIndex].gradientBottom = CommonDefine.COLOR_POP_LIFE_CRITICAL_DAMAGE_BOTTOM;
            m_arrayLabel[nAwardIndex].text = nYueLi.ToString();
            m_arraySprite[nAwardIndex].spriteName = SPRITE_NAME_YUELI;
            m_arraySprite[nAwardIndex].MakePixelPerfect();
            ++nAwardIndex;
        }

        if (nGongXian > 0)
        {
            m_arrayLabel[nAwardIndex].alpha = 1f;
            m_arrayLabel[nAwardIndex].applyGradient = true;
            m_arrayLabel[nAwardIndex].gradientTop = CommonDefine.COLOR_POP_LIFE_CRITICAL_DAMAGE_TOP;
            m_arrayLabel[nAwardIndex].gradientBottom = CommonDefine.COLOR_POP_LIFE_CRITICAL_DAMAGE_BOTTOM;
            m_arrayLabel[nAwardIndex].text = nGongXian.ToString();
            m_arraySprite[nAwardIndex].spriteName = SPRITE_NAME_GONGXIAN;
            m_arraySprite[nAwardIndex].MakePixelPerfect();
            ++nAwardIndex;
        }     

        Utils.StartUITween(m_tp, new EventDelegate(OnTweenFinish), true, true);
    }

    void OnTweenFinish()
    {
        transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
    }
}
