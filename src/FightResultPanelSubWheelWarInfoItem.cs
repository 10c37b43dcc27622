/*
 * Fills one row of the detail list. It shows both sides' role names, head portraits and head
 * backgrounds, taken from the role type config, plus a win marker sprite and a background stripe
 * that alternates by index. Awake caches the children by name, and GetCell activates the row
 * before UpdateUI is called, so they are ready in time.
 */
using UnityEngine;


public class FightResultPanelSubWheelWarInfoItem : MonoBehaviour
{
    UILabel uiLabelNameSelf;
    UITexture uiTextureHeadSelf;
    UILabel uiLabelNameEnemy;
    UITexture uiTextureHeadEnemy;
    UISprite uiSpriteWin;
    UISprite uiSpriteBG;

    UISprite uiSpriteAttrRoleBG;
    UISprite uiSpriteDefRoleBG;

    void Awake()
    {
        uiLabelNameSelf = transform.FindChild("NameSelf").GetComponent<UILabel>();
        uiTextureHeadSelf = transform.FindChild("HeadSelf").GetComponent<UITexture>();
        uiLabelNameEnemy = transform.FindChild("NameEnemy").GetComponent<UILabel>();
        uiTextureHeadEnemy = transform.FindChild("HeadEnemy").GetComponent<UITexture>();
        uiSpriteWin = transform.FindChild("win").GetComponent<UISprite>();
        uiSpriteBG = transform.FindChild("bg").GetComponent<UISprite>();
        uiSpriteAttrRoleBG = transform.FindChild("HeadBGSelf").GetComponent<UISprite>();
        uiSpriteDefRoleBG = transform.FindChild("HeadBGEnemy").GetComponent<UISprite>();
    }

    public void UpdateUI(CWheelWarFightStepRecordUnit unit, int nIndex)
    {
        if (unit == null)
        {
            // A null record leaves the row showing whatever it showed last.
            return;
        }

        CRoleTypeUnitConfig roleConfigA = CConfig.RoleType.GetRoleTypeByID(unit.attackRoleTypeID);
        // If the role type ID is not found, this side's name, portrait and background stay
        // unchanged.
        if (roleConfigA != null)
        {
            uiLabelNameSelf.text = CStringUtils.GetRoleName(unit.attackRoleTypeID, 2, unit.attackRoleRank);
            CResManager.singleton.LoadRoleFaceHUDUIRes(uiTextureHeadSelf, roleConfigA.nLookFace, string.Empty, true, false, false);
            uiSpriteAttrRoleBG.spriteName = CStringUtils.GetHudRoleBackgroundByType(unit.attackRoleTypeID, unit.attackRoleRank);
        }

        CRoleTypeUnitConfig roleConfigB = CConfig.RoleType.GetRoleTypeByID(unit.defendRoleTypeID);
        if (roleConfigB != null)
        {
            uiLabelNameEnemy.text = CStringUtils.GetRoleName(unit.defendRoleTypeID, 2, unit.defendRoleRank);
            CResManager.singleton.LoadRoleFaceHUDUIRes(uiTextureHeadEnemy, roleConfigB.nLookFace, string.Empty, true, false, false);
            uiSpriteDefRoleBG.spriteName = CStringUtils.GetHudRoleBackgroundByType(unit.defendRoleTypeID, unit.defendRoleRank);
        }

        // A true win flag selects the sprite "b1", and a false one selects "b".
        uiSpriteWin.spriteName = unit.win ? "b1" : "b";

        // Even indices hide the background and odd ones show it. Since the list passes 1-based
        // positions, rows 1, 2 and 3 come out shown, hidden and shown.
        if (nIndex % 2 == 0)
        {
            uiSpriteBG.gameObject.SetActive(false);
        }
        else
        {
            uiSpriteBG.gameObject.SetActive(true);
        }

    }
}
