/*
 * Fills one NMRQ role card from the role data and the NMRQ role state: level, name, life bar, head
 * texture, background, profession icon and star row. UpdateUI returns without changes if either
 * lookup by role ID fails. Awake binds the widgets and the seven star sprites, hiding every star,
 * before UpdateUI turns on as many stars as the role type's RoleStar value.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubWinNMRQRole : MonoBehaviour
{

    // public functions
    public void UpdateUI(long nRoleID)
    {
        CRoleUnitData role = CData.role.GetRoleByID(nRoleID);
        if (null == role)
        {
            return;
        }
        CDuplicateNMRQRoleUnitData nmrqRole = CData.duplicate.GetNMRQRoleByID(nRoleID);
        if (null == nmrqRole)
        {
            return;
        }
        lblLev.text = string.Format("Lv.{0:d}", role.nLevel);
        lblName.text = CStringUtils.GetRoleName(role.nTypeID, 2, role.nRank);

        // Multiplying by 1.0f forces float division, and the result is clamped to 0 to 1, e.g. 300
        // of 1200 life gives 0.25.
        sliderLife.value = Mathf.Clamp01(nmrqRole.nLife * 1.0f / nmrqRole.nMaxLife);

        CResManager.singleton.LoadRoleFaceHUDUIRes(imgHead, role.nLookface);

        CRoleTypeUnitConfig cfg = CConfig.RoleType.GetRoleTypeByID(role.nTypeID);
        if (null != cfg)
        {
            uiSpriteRoleBG.spriteName = CStringUtils.GetHudRoleBackgroundByType(role.nTypeID, role.nRank);

            // Professions without a case leave the army type sprite as it was.
            switch ((ENRoleType)cfg.nProfressType)
            {
                case ENRoleType.Military:
                    sprArmyType.spriteName = "pIcon1";
                    break;
                case ENRoleType.Politics:
                    sprArmyType.spriteName = "pIcon3";
                    break;
                case ENRoleType.Civil:
                    sprArmyType.spriteName = "pIcon4";
                    break;
                default:
                    break;
            }

            int nRoleStarNkm = cfg.RoleStar;
            // Shown stars are capped at the seven found in Awake, e.g. RoleStar 9 lights all
            // seven.
            for (int i = 0; i < nRoleStarNkm && i < sprStar.Count; i++)
            {
                sprStar[i].gameObject.SetActive(true);
            }
        }
        else
        {
            // Without a type config, the background uses type 0 and rank 0, while the army icon
            // and stars are left unchanged.
            uiSpriteRoleBG.spriteName = CStringUtils.GetHudRoleBackgroundByType(0, 0);
        }
    }

    // private functions
    private void Awake()
    {
        //=====================Find object Part====================
        uiSpriteRoleBG = transform.FindChild("bg").GetComponent<UISprite>();
        imgHead = transform.FindChild("head").GetComponent<UITexture>();
        sprArmyType = transform.FindChild("armyType").GetComponent<UISprite>();
        sliderLife = transform.FindChild("Life").GetComponent<UISlider>();
        lblName = transform.FindChild("name").GetComponent<UILabel>();
        lblLev = transform.FindChild("Lev").GetComponent<UILabel>();

        for (int i = 1; i <= 7; i++)
        {
            string path = "StarList/Star" + i;
            UISprite sprStarI = transform.FindChild(path).GetComponent<UISprite>();
            sprStar.Add(sprStarI);
            sprStarI.gameObject.SetActive(false);
        }

    }

    UISprite uiSpriteRoleBG = null;
    UITexture imgHead = null;
    UISprite sprArmyType = null;
    UISlider sliderLife = null;
    UILabel lblLev = null;
    UILabel lblName = null;
    List<UISprite> sprStar = new List<UISprite>();
}
