/*
 * Shows a check toggle, only while auto fight is on, that flips CFightStage's auto fight type
 * between 1 and 2. Fight init and auto-fight change events both rerun UpdateUI. UpdateUI parks the
 * control for duplicate types 6, 10, 17, 19, 27 and 28 and for type 0; otherwise it shows the
 * control with the check hidden for 1 and visible for 2.
 */
using UnityEngine;

public class FightHudMainPanelSubAIAutoFire : MonoBehaviour
{
    private UISprite m_spriteCheck = null;
    private Transform m_transAutoFire = null;
    private BoxCollider m_collider = null;
    
    void Awake()
    {
        CreateUI();
        
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.Regist("fightDataAutoFightChange", OnFighDataAutoFightChange);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.UnRegist("fightDataAutoFightChange", OnFighDataAutoFightChange);
    }
    
    void CreateUI()
    {
        Utils.AttachComponentByPath<BoxCollider>(ref m_collider, transform, "SpriteBg");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteCheck, transform, "SpriteCheck");
        Utils.AttachComponentByPath<Transform>(ref m_transAutoFire, transform, null);
        // Parked until the first UpdateUI places it.
        m_transAutoFire.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

        Utils.UIOnClick(gameObject, "SpriteBg", OnClickAutoFireBtn);
    }

    void OnClickAutoFireBtn(GameObject go)
    {
        // Type 0 is left untouched; only 1 and 2 swap with each other.
        if (CFightStage.singleton.autoFightType == 2)
        {
            CFightStage.singleton.SetAutoFight(1);
        }
        else if (CFightStage.singleton.autoFightType == 1)
        {
            CFightStage.singleton.SetAutoFight(2);
        }
    }

    object OnFighDataAutoFightChange(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    object OnFighDataInitComplete(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    void UpdateUI()
    {
        int autoFightType = CFightStage.singleton.autoFightType;
        int duplicateType = CData.fight.GetDuplicateType();

        switch (duplicateType)
        {
            case 17:
            case 19:
            case 27:
            case 28:
            case 6:
            case 10:
            {
                m_transAutoFire.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                break;
            }
            default:
            {
                if (autoFightType == 0)
                {
                    m_transAutoFire.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                }
                else if (autoFightType == 1)
                {
                    m_transAutoFire.localPosition = Vector3.zero;
                    // Type 1 hides the check mark by alpha. Type 2 shows it.
                    m_spriteCheck.alpha = 0.0f;
                }
                else if (autoFightType == 2)
                {
                    m_transAutoFire.localPosition = Vector3.zero;
                    m_spriteCheck.alpha = 1.0f;
                }
                // The collider is re-enabled on each visible update. The forced-type branch leaves
                // it as it was.
                m_collider.enabled = true;
                break;
            }
        }
    }
}
