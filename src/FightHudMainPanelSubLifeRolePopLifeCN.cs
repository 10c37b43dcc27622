/*
 * Shows one floating damage or heal number over a role, with an optional critical-hit sprite
 * beside it. UpdateUI stores the role ID, writes the value and depth, colours the label by the
 * role's side and the hit type, places or parks the state sprite, then restarts the alpha, scale
 * and position tweens. The alpha tween's finish callback sets bFinish and parks the sprite again;
 * until then LateUpdate keeps the popup over the role, and IsFinish reports the flag. Awake must
 * run before UpdateUI so the label, sprite and tweens are attached.
 */
using UnityEngine;

public class FightHudMainPanelSubLifeRolePopLifeCN : MonoBehaviour
{
    const int DEFAULT_POS_X = 0;
    const int STATE_CHANGE_POS_X = 20;
    const int DIFF_KEZHI_X = 5;
    const float STATE_POS_DIFF = 3.5f;

    const string kStrCriticalSpriteName = "instant_state_critical";

    long nRoleID;
    GameObject objPop;
    UILabel m_labelValue;
    UISprite m_spriteState;
    TweenAlpha twAlpha;
    TweenScale twScale;
    TweenPosition twPos;
    /// <summary>
    /// Cleared by UpdateUI and set when the alpha tween ends; once it is set, LateUpdate stops
    /// following the role.
    /// </summary>
    bool bFinish;

    #region unity api

    void Awake()
    {
        CreateUI();

        // Clearing the list first leaves OnTweenFinish as the alpha tween's only finish handler.
        if (null != twAlpha)
        {
            twAlpha.onFinished.Clear();
            twAlpha.onFinished.Add(new EventDelegate(OnTweenFinish));
        }
    }

    void CreateUI()
    {
        // The label and all three tweens sit on the same PopLifeCN child, so one tween set drives
        // the number; the state sprite is a child of that object.
        Utils.AttachGameObjectByPath(ref objPop, transform, "PopLifeCN");

        Utils.AttachComponentByPath<UILabel>(ref m_labelValue, transform, "PopLifeCN");
        Utils.AttachComponentByPath<TweenScale>(ref twScale, transform, "PopLifeCN");
        Utils.AttachComponentByPath<TweenAlpha>(ref twAlpha, transform, "PopLifeCN");
        Utils.AttachComponentByPath<TweenPosition>(ref twPos, transform, "PopLifeCN");

        Utils.AttachComponentByPath<UISprite>(ref m_spriteState, transform, "PopLifeCN/SpriteState");
        // The state sprite starts parked at CUIManager's POS_PANEL_DISABLE_LOAD position. It is
        // moved next to the label only for critical hits on Self-front roles.
        m_spriteState.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
    }

    void LateUpdate()
    {
        if (IsFinish())
        {
            return;
        }

        CheckAndMovePos();
    }

    #endregion

    #region func

    void CheckAndMovePos()
    {
        CFightRole role = CFightStage.singleton.GetRole(nRoleID);
        if (role != null)
        {
            Vector3 pos = role.transform.position;
            pos.y += 0.75f;
            Vector3 viewportPos = Camera.main.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(viewportPos);
            transform.position = worldPos;
        }
    }

    public void UpdateUI(long nRoleIDCur, int nLifeType, int nValue, int nAttackDamageType, int nPopLifeDepth, bool bStateChange, bool bKeZhi)
    {
        //get active state
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        bFinish = false;
        nRoleID = nRoleIDCur;

        m_labelValue.text = nValue.ToString();
        m_labelValue.depth = nPopLifeDepth;


        // Colour and state sprite are updated only when the role still exists; otherwise the label
        // keeps the colours from its previous use.
        CFightRole role = CFightStage.singleton.GetRole(nRoleID);
        if (role != null)
        {
            UpdateLabelColor(role, nLifeType, nAttackDamageType);
            UpdatePopLifeState(role, nLifeType);
        }

        //alpha
        if (null != twAlpha)
        {
            twAlpha.ResetToBeginning();
            twAlpha.PlayForward();
        }

        //scale
        if (null != twScale)
        {
            twScale.ResetToBeginning();
            twScale.PlayForward();
        }

        //pos
        if (null != twPos)
        {
            //策划需求
            if (!bStateChange)
            {
                twPos.from = new Vector3(DEFAULT_POS_X, twPos.from.y, twPos.from.z);
                twPos.to = new Vector3(DEFAULT_POS_X, twPos.to.y, twPos.to.z);
            }
            else
            {
                twPos.from = new Vector3(STATE_CHANGE_POS_X, twPos.from.y, twPos.from.z);
                twPos.to = new Vector3(STATE_CHANGE_POS_X, twPos.to.y, twPos.to.z);
            }

            twPos.ResetToBeginning();
            twPos.PlayForward();
        }
        
        // Snaps the popup over the role immediately rather than waiting for LateUpdate.
        CheckAndMovePos();
    }

    void OnTweenFinish()
    {
        bFinish = true;
        m_spriteState.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
    }

    public bool IsFinish()
    {
        return bFinish;
    }

    /// <summary>
    /// For Self-front roles, heal, critical, physical damage and magic damage each get a
    /// CommonDefine gradient, and other damage types fall back to plain white. For any other front,
    /// only heals get a gradient. A hit type that matches none of these cases also ends as plain
    /// white.
    /// </summary>
    void UpdateLabelColor(CFightRole targetRole, int nPopLifeType, int nAttackDamageType)
    {
        if (m_labelValue == null)
        {
            return;
        }
        if (targetRole == null)
        {
            return;
        }

        bool bGradient = false;
        Color colorTop = Color.white;
        Color colorBottom = Color.white;

        if (targetRole.roleFront == (byte)RoleFrontType.eRoleFrontType_Self)
        {
            if (nPopLifeType == (int)FightHudMainPanelRolePopLifeLifeType.Heal)
            {
                bGradient = true;
                colorTop = CommonDefine.COLOR_POP_LIFE_HEAL_TOP;
                colorBottom = CommonDefine.COLOR_POP_LIFE_HEAL_BOTTOM;
            }
            else if (nPopLifeType == (int)FightHudMainPanelRolePopLifeLifeType.CriticalDamage)
            {
                bGradient = true;
                colorTop = CommonDefine.COLOR_POP_LIFE_CRITICAL_DAMAGE_TOP;
                colorBottom = CommonDefine.COLOR_POP_LIFE_CRITICAL_DAMAGE_BOTTOM;
            }
            else if (nPopLifeType == (int)FightHudMainPanelRolePopLifeLifeType.Damage)
            {
                if (nAttackDamageType == (int)ATTACK_DAMAGE_TYPE.PHYSICAL)
                {
                    bGradient = true;
                    colorTop = CommonDefine.COLOR_POP_LIFE_PHYSICAL_DAMAGE_TOP;
                    colorBottom = CommonDefine.COLOR_POP_LIFE_PHYSICAL_DAMAGE_BOTTOM;
                }
                else if (nAttackDamageType == (int)ATTACK_DAMAGE_TYPE.MAGIC)
                {
                    bGradient = true;
                    colorTop = CommonDefine.COLOR_POP_LIFE_MAGIC_DAMAGE_TOP;
                    colorBottom = CommonDefine.COLOR_POP_LIFE_MAGIC_DAMAGE_BOTTOM;
                }
                else
                {
                    bGradient = false;
                    colorTop = Color.white;
                }
            }
        }
        else
        {
            if (nPopLifeType == (int)FightHudMainPanelRolePopLifeLifeType.Heal)
            {
                bGradient = true;
                colorTop = CommonDefine.COLOR_POP_LIFE_HEAL_TOP;
                colorBottom = CommonDefine.COLOR_POP_LIFE_HEAL_BOTTOM;
            }
            else
            {
                bGradient = false;
                colorTop = Color.white;
            }
        }

        SetLabelColor(bGradient, colorTop, colorBottom);
    }

    /// <summary>
    /// applyGradient is written only when it changes. Gradient mode sets the top and bottom colours
    /// and leaves the plain colour as it was; plain mode sets only the colour and ignores
    /// colorBottom.
    /// </summary>
    void SetLabelColor(bool bGradient, Color color, Color colorBottom)
    {
        if (m_labelValue == null)
        {
            return;
        }

        if (m_labelValue.applyGradient != bGradient)
        {
            m_labelValue.applyGradient = bGradient;
        }

        if (bGradient)
        {
            m_labelValue.gradientTop = color;
            m_labelValue.gradientBottom = colorBottom;
        }
        else
        {
            m_labelValue.color = color;
        }
    }

    void UpdatePopLifeState(CFightRole targetRole, int nPopLifeType)
    {
        if (m_spriteState == null || m_labelValue == null)
        {
            return;
        }
        m_spriteState.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        // x is minus half the label width, so an 80-wide label puts the sprite at x -40, y 3.5.
        // Every other case leaves the sprite parked.
        if (targetRole.roleFront == (byte)RoleFrontType.eRoleFrontType_Self && nPopLifeType == (int)FightHudMainPanelRolePopLifeLifeType.CriticalDamage)
        {
            m_spriteState.transform.localPosition = new Vector3(-m_labelValue.width * 0.5f, STATE_POS_DIFF, 0);
        }
    }

	#endregion

}
