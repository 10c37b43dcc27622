/*
 * Shows a progress strip for pursuit and escort fights. When the fight data event arrives, it
 * shows or hides itself by battle type. It then re-checks about twice a second how far the
 * controlled role and the pursuit or escort target have each come toward the target's end
 * position. The strip fills to the target's progress, and two markers slide to both positions.
 */
using UnityEngine;

public class FightHudMainPanelSubLifeRoleConvoy : MonoBehaviour
{
    private Transform m_trans;

    private UISprite m_spriteConvoyBar;

    private GameObject m_goTarget; //移动的目标对象
    private GameObject m_goPlayer; //玩家对象

    private UILabel m_labelDesc;

    private float m_nLastUpdateTime = 0.0f;

    #region system
    private void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }
    #endregion

    #region interface
    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_trans, transform, "GoMain");
        Utils.AttachComponentByPath(ref m_spriteConvoyBar, transform, "GoMain/SpriteConvoyBar");
        Utils.AttachGameObjectByPath(ref m_goTarget, transform, "GoMain/SpriteConvoyBar/SpriteTarget");
        Utils.AttachGameObjectByPath(ref m_goPlayer, transform, "GoMain/SpriteConvoyBar/SpritePlayer");
        Utils.AttachComponentByPath(ref m_labelDesc, transform, "GoMain/LabelDesc");

        // Parks the panel at the disabled-load position until the fight data event decides whether
        // it is used.
        m_trans.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
    }



    private object OnFighDataInitComplete(params object[] objs)
    {
        // Only pursuit and escort battle types show the panel and set the tips text; every other
        // type hides it.
        if (CData.fight.GetDuplicateBattleType() == CDuplicateTypeUnitConfig.DUPLICATE_TYPE13_PURSUIT || CData.fight.GetDuplicateBattleType() == CDuplicateTypeUnitConfig.DUPLICATE_TYPE14_ESCORT)
        {
            m_trans.localPosition = Vector3.zero;
            Utils.SetActiveSafety(m_trans, true);
            UpdateUI();
        }
        else
        {
            Utils.SetActiveSafety(m_trans, false);
        }
        return null;
    }

    private void UpdateUI()
    {
        CDuplicateRoleAbilityUnitConfig abilityConfig = CData.fight.GetRoleAbilityCfg();
        if (abilityConfig != null)
        {
            m_labelDesc.text = abilityConfig.strTips;
        }
    }

    private void UpdateConvoy()
    {
        if (!gameObject.activeInHierarchy || CFightStage.singleton == null)
        {
            return;
        }

        CFightRole role = null;
        CFightRole targetRole = null;
        // Both battle types track the player-controlled role; only the target differs.
        switch (CData.fight.GetDuplicateBattleType())
        {
            case CDuplicateTypeUnitConfig.DUPLICATE_TYPE14_ESCORT:
                role = CFightRole.controlRole;
                targetRole = CFightStage.singleton.GetEscortRole();
                break;
            case CDuplicateTypeUnitConfig.DUPLICATE_TYPE13_PURSUIT:
                role = CFightRole.controlRole;
                targetRole = CFightStage.singleton.GetPursuitRole();
                break;
        }

        if (role == null || targetRole == null)
        {
            return;
        }
       

        // Progress is the straight-line distance still left to the end, taken from the
        // start-to-end distance. Example: start to end 100, player 40 from the end and target 25
        // from the end give 0.6 and 0.75.
        float fMaxDistance = Vector3.Distance(targetRole.rolePursuitEscortEndPos, targetRole.rolePursuitEscortStartPos);
        float fCurDistance = Vector3.Distance(role.transform.position, targetRole.rolePursuitEscortEndPos);
        float fTargetDistance = Vector3.Distance(targetRole.transform.position, targetRole.rolePursuitEscortEndPos);

        // Clamp01 keeps roles that are farther away than the start, or past the end, on the strip.
        float fValue = Mathf.Clamp01((fMaxDistance - fCurDistance) / fMaxDistance);
        float fTargetValue = Mathf.Clamp01((fMaxDistance - fTargetDistance) / fMaxDistance);

        m_spriteConvoyBar.fillAmount = fTargetValue;

        float nMaxWidth = m_spriteConvoyBar.width;


        // Markers are placed along local x at their fraction times the bar's current width.
        m_goPlayer.transform.localPosition = new Vector3(fValue * nMaxWidth, 0, 0);
        m_goTarget.transform.localPosition = new Vector3(fTargetValue * nMaxWidth, 0, 0);

    }
    #endregion

    #region callback
    private void Update()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Limits the work to one refresh per HALF_SECOND_UPDATE_LIMIT_TIME interval.
        if ((Time.time - m_nLastUpdateTime) > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_nLastUpdateTime = Time.time;
            UpdateConvoy();
        }
    }
    #endregion
}
