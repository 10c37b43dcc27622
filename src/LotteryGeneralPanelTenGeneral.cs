/*
 * Shows one general in a ten-draw slot, with a NewSprite marker when nModel is 0. On reveal it
 * plays a shrink-in animation and a sound.
 */
using UnityEngine;

public class LotteryGeneralPanelTenGeneral : MonoBehaviour
{
    private UIRoleIconObject m_scriptRole;

    private GameObject m_goNew;

    private Vector3 vScalueInit = new Vector3(2f, 2f, 2f);

    private bool m_bLoadEffect;

    private void Awake()
    {
        this.m_scriptRole = base.transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        this.m_goNew = base.transform.FindChild("NewSprite").gameObject;
    }

    public void SetData(int iIndex, int iGeneralTypeID, int nModel)
    {
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(iGeneralTypeID);
        if (roleTypeByID == null)
        {
            this.m_scriptRole.roleType = 0;
            this.m_goNew.SetActive(false);
            return;
        }
        this.m_scriptRole.roleType = iGeneralTypeID;
        if (nModel == 0)
        {
            this.m_goNew.SetActive(true);
        }
        else
        {
            this.m_goNew.SetActive(false);
        }
        // The UI effect is loaded into this object once per component, so later draws reuse it. An
        // unknown type ID returns earlier and loads nothing.
        if (!this.m_bLoadEffect)
        {
            CUIManager.singleton.LoadUIEffectToScene(base.gameObject, "UI_HuoDeYingXiong", false);
            this.m_bLoadEffect = true;
        }
    }

    public void ShowAction()
    {
        // The scale starts at 2 and eases to 1 over 0.16 seconds, the same as the panel's reveal
        // interval. The tween component is added on first use, and ResetToBeginning lets it replay
        // on later draws.
        base.transform.localScale = this.vScalueInit;
        TweenScale tweenScale = base.gameObject.GetComponent<TweenScale>();
        if (tweenScale == null)
        {
            tweenScale = base.gameObject.AddComponent<TweenScale>();
        }
        tweenScale.from = this.vScalueInit;
        tweenScale.to = Vector3.one;
        tweenScale.duration = 0.16f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        CSoundManager.singleton.PlayDuplicateStarEffect();
    }
}
