/*
 * Fills one ranking row. The icon and aptitude sprite come from the weekly hero configured for
 * today, not from the row data, so every row shows the same role. The name, rank number and amount
 * come from the CCityPubRankUnitData entry and the rank passed in. Child references are looked up
 * once in Awake.
 */
using UnityEngine;

public class CityPubRankSubCell : MonoBehaviour {

    #region property
    private UILabel txtRank;
    private UILabel txtName;
    private UILabel txtItem;
    private UIRoleIconObject roleIcon;
    private UISprite sprApt;

    #endregion

    #region method
    void Awake()
    {
        txtRank = transform.FindChild("txtRank").GetComponent<UILabel>();
        txtName = transform.FindChild("txtName").GetComponent<UILabel>();
        txtItem = transform.FindChild("txtItem").GetComponent<UILabel>();
        roleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        sprApt = transform.FindChild("sprApt").GetComponent<UISprite>();
    }

    public void SetData(int nRank, CCityPubRankUnitData data)
    {
        if (data != null)
        {
            int eDay = Utils.GetDayOfWeek();
            CGeneralsWeeklyUnitcConfig hero = CConfig.GeneralsWeeklyConfig.GetData(eDay);
            if (hero != null && roleIcon != null)
            {
                roleIcon.roleType = hero.nGenerals;
                CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(hero.nGenerals);
                if (roleType != null)
                {
                    // The icon quality is the configured quality times ten, e.g. quality 3 becomes
                    // 30.
                    roleIcon.roleQuality = roleType.nQuality * 10;
                    if (sprApt != null)
                    {
                        sprApt.spriteName = Utils.GetRoleAptitudeImageName(roleType.nID);
                        // MakePixelPerfect resizes the sprite for the new image; the saved scale
                        // is put back afterwards so the row layout keeps its size.
                        Vector3 siz = sprApt.transform.localScale;
                        sprApt.MakePixelPerfect();
                        sprApt.transform.localScale = siz;
                    }
                }

            }

            // Ranks 1 to 3 each get their own NGUI color tag on name, rank and amount. Lower ranks
            // keep this default tag on rank and amount, but their name is left untagged.
            string sQua = "[5fd1ff]";
            if (nRank == 1)
            {
                sQua = "[ffd97d]";
                txtName.text = sQua + data.szUserName;
            }
            else if (nRank == 2)
            {
                sQua = "[aa65ff]";
                txtName.text = sQua + data.szUserName;
            }
            else if (nRank == 3)
            {
                sQua = "[00a2ff]";
                txtName.text = sQua + data.szUserName;
            }
            else
            {
                txtName.text = data.szUserName;
            }
            txtRank.text = sQua + nRank;
            // The amount is a localized format string filled with nAmount.
            txtItem.text = sQua + CConfig.CString.FormatStr("city_pub_debris_num", data.nAmount);

        }
    }
    #endregion

}
