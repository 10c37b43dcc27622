/*
 * Shows one floating number over a role, without the extra state sprite. UpdateUI stores the role
 * ID, fills and colours the label, restarts the alpha, scale and position tweens, and places the
 * popup. When the alpha tween ends, OnTweenFinish sets the flag that IsFinish returns. LateUpdate
 * re-projects the popup above the role every frame, including after it has finished. Unlike the CN
 * variant, UpdateUI runs even when the object is inactive.
 */
using UnityEngine;
using System;


public class FightHudMainPanelSubLifeRolePopLifeN : MonoBehaviour
{
    const int DEFAULT_POS_X = 0;
    const int STATE_CHANGE_POS_X = 20;
    const int DIFF_KEZHI_X = 2;

    long nRoleID;
    GameObject objPop;
    UILabel m_labelValue;
    TweenAlpha twAlpha;
    TweenScale twScale;
    TweenPosition twPos;
    bool bFinish;

	public FightHudMainPanelSubLifeRolePopLifeN()
	{

	}

    #region unity api

    void Awake()
    {
        objPop = transform.FindChild("PopLifeN").gameObject;
        m_labelValue = objPop.GetComponent<UILabel>();
        twScale = objPop.GetComponent<TweenScale>();
        twAlpha = objPop.GetComponent<TweenAlpha>();
        twPos = objPop.GetComponent<TweenPosition>();

        // Clearing the list leaves OnTweenFinish as the alpha tween's only finish handler.
        if (null != twAlpha)
        {
            twAlpha.onFinished.Clear();
            twAlpha.onFinished.Add(new EventDelegate(OnTweenFinish));
        }
    }

    void LateUpdate()
    {
        CheckAndMovePos();
    }
	
	#endregion

    #region func

    /// <summary>
    /// Uses the same projection as the life bar: a point 0.75 above the role goes through the main
    /// camera to screen space and back out through the NGUI camera. With no matching role, the
    /// popup stays where it is.
    /// </summary>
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
        bFinish = false;
        nRoleID = nRoleIDCur;

        // A missing label skips the text and colour, but the tweens below still restart.
        if (m_labelValue != null)
        {
            m_labelValue.text = nValue.ToString();
            m_labelValue.depth = nPopLifeDepth;

            // Colour is applied only when the role is found; otherwise the label keeps its
            // previous colours.
            CFightRole role = CFightStage.singleton.GetRole(nRoleID);
            if (role != null)
            {
                UpdateLabelColor(role, nLifeType, nAttackDamageType);
            }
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
                twPos.to = new Vector3((UnityEngine.Random.Range(0, 100) > 50 ? -25 : 25), twPos.to.y, twPos.to.z);
            }
            else
            {
                twPos.from = new Vector3(STATE_CHANGE_POS_X, twPos.from.y, twPos.from.z);
                twPos.to = new Vector3(STATE_CHANGE_POS_X, twPos.to.y, twPos.to.z);
            }

            twPos.ResetToBeginning();
            twPos.PlayForward();
        }
        

        CheckAndMovePos();
    }

    void OnTweenFinish()
    {
        bFinish = true;
    }

    public bool IsFinish()
    {
        return bFinish;
    }

    /// <summary>
    /// For Self-front roles, heal, critical, physical damage and magic damage each take a
    /// CommonDefine gradient, and other damage is plain white. On any other front, only heals get a
    /// gradient. Hit types that match none of these end as plain white.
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
    /// Writes applyGradient only when it changes. Gradient mode sets the top and bottom colours and
    /// leaves the plain colour alone; plain mode sets only the colour.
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
	#endregion
}
