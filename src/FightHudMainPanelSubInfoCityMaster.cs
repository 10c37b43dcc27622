/*
 * Shows attack and defence step flags in multipleWheelWar battles. The panel hides itself at
 * creation. When fight data finishes initializing for that duplicate type, it reactivates, reads
 * the self and enemy steps from CFightStage and writes each step number into its label. It colours
 * the first flag of each side white for STEP_1 and black for STEP_2, while the second flags are
 * always set to white.
 */
using UnityEngine; 

public class FightHudMainPanelSubInfoCityMaster : MonoBehaviour
{
    UISprite m_spriteFlagAtk1;
    UISprite m_spriteFlagAtk2;
    UISprite m_spriteFlagDef1;
    UISprite m_spriteFlagDef2;

    UILabel m_labelFlagAtk;
    UILabel m_labelFlagDef;
    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }
    void CreateUI()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteFlagAtk1, this.transform, "SpriteFlagAtk1");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteFlagAtk2, this.transform, "SpriteFlagAtk2");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteFlagDef1, this.transform, "SpriteFlagDef1");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteFlagDef2, this.transform, "SpriteFlagAtk1");
        Utils.AttachComponentByPath<UILabel>(ref m_labelFlagAtk, this.transform, "SpriteFlagAtk/Label");
        Utils.AttachComponentByPath<UILabel>(ref m_labelFlagDef, this.transform, "SpriteFlagDef/Label");
        // Hidden until the init event; the Awake registration still lets it reactivate itself.
        Utils.SetActiveSafety(this.gameObject, false);
    }
    object OnFighDataInitComplete(params object[] objs)
    {
        // Without a fight stage there are no steps to read, so nothing is shown.
        if (CFightStage.singleton == null)
        {
            return null;
        }
        int nDuplicateType = CData.fight.GetDuplicateType();
        if (nDuplicateType == _duplicate_type.multipleWheelWar)
        {
            Utils.SetActiveSafety(this.gameObject, true);
            int nUnSelfStep = CFightStage.singleton.multipleWheelWarSelfStep;
            int nUnEnemyStep = CFightStage.singleton.multipleWheelWarEnemyStep;
            m_spriteFlagAtk2.color = Color.white;
            m_spriteFlagDef2.color = Color.white;
            // A step other than STEP_1 or STEP_2 leaves that side's label and first flag colour
            // unchanged.
            if (nUnSelfStep == (int)_multipleWheelWarStep.STEP_1)
            {
                m_labelFlagAtk.text = nUnSelfStep.ToString();
                m_spriteFlagAtk1.color = Color.white; 
            }
            else if (nUnSelfStep == (int)_multipleWheelWarStep.STEP_2)
            {
                m_labelFlagAtk.text = nUnSelfStep.ToString();
                m_spriteFlagAtk1.color = Color.black;
            }
            if (nUnEnemyStep == (int)_multipleWheelWarStep.STEP_1)
            {
                m_labelFlagDef.text = nUnEnemyStep.ToString();
                m_spriteFlagDef1.color = Color.white;
            }
            else if (nUnEnemyStep == (int)_multipleWheelWarStep.STEP_2)
            {
                m_labelFlagDef.text = nUnEnemyStep.ToString();
                m_spriteFlagDef1.color = Color.black;
            }
        }
        

        return null;
    }
}
