/*
 * Shows one role in the other-player slot list: icon, level, rank and life bar. The parent calls
 * UpdateUI to bind a role ID, and UpdateLife and RoleDie act only when the given ID matches it.
 * Clicking the icon asks the fight stage to make that role the control role.
 */
using UnityEngine;

public class FightHudMainPanelSubRoleOtherPlayerRoleItem : MonoBehaviour
{
    UIRoleIconObject m_roleIcon = null;
    UISlider uiSliderLife;
    UILabel txtPlayerName;//用户名

    long nRoleID;

	void Awake()
    {
        m_roleIcon = Utils.FindChildComponentByPath<UIRoleIconObject>(gameObject, "UIRoleIconObject", true);
        uiSliderLife = transform.FindChild("Life").GetComponent<UISlider>();
        txtPlayerName = transform.FindChild("userName").GetComponent<UILabel>();
        txtPlayerName.gameObject.SetActive(false);

        TweenScale tw= gameObject.AddComponent<TweenScale>();
        tw.enabled = false;

        Utils.UIOnClick(m_roleIcon.gameObject, OnRoleClick, true);
	}

    void OnRoleClick(GameObject go)
    {
        CFightStage.singleton.SetControlRole(nRoleID, false);
    }

    /// <summary>
    /// A null role leaves the slot as it was. Otherwise the icon is un-greyed and the bar is set
    /// from the role's current life.
    /// </summary>
    public void UpdateUI(CFightRole role, int nDuplicateType)
	{
		if (null == role)
			return;

        nRoleID = role.roleID;

        m_roleIcon.lookFace = role.lookface;
        m_roleIcon.roleLevel =(int) role.level;
        m_roleIcon.UpdateRoleStar();

        uiSliderLife.value = (role.life * 1f) / role.maxLife;
        m_roleIcon.roleRank = role.rank;
        m_roleIcon.bGrayModel = false;
	}

    /// <summary>
    /// Reads the live role by ID. The ratio is clamped to the range 0 to 1, so life 150 of 100
    /// shows a full bar, and a maxLife of 0 gives an empty bar.
    /// </summary>
    public void UpdateLife(long nRoleIDChange)
    {
        if (nRoleID != nRoleIDChange)
            return;

        CFightRole role = CFightStage.singleton.GetRole(nRoleID);
        if (null != role)
        {
            if (role.maxLife != 0)
                uiSliderLife.value = Mathf.Clamp01((role.life * 1f) / role.maxLife);
            else
                uiSliderLife.value = 0f;
        }
    }

    public void RoleDie(long nRoleIDDie)
    {
        if (nRoleID != nRoleIDDie)
            return;

        m_roleIcon.bGrayModel = true;
    }

    /// <summary>
    /// Each call adds a new TweenScale that animates over 0.1 s from the current scale, to full
    /// size for the matching role or to 75% for any other.
    /// </summary>
    public void SelectRole(long nRoleIDSelect)
    {
        if (nRoleID != nRoleIDSelect)
        {
            TweenScale ts = gameObject.AddComponent<TweenScale>();
            ts.from = transform.localScale;
            ts.to = new Vector3(0.75f, 0.75f, 0.75f);
            ts.duration = 0.1f;
            ts.enabled = true;
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        else
        {
            TweenScale ts = gameObject.AddComponent<TweenScale>();
            ts.from = transform.localScale;
            ts.to = Vector3.one;
            ts.duration = 0.1f;
            ts.enabled = true;
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }
}
