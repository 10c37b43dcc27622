/*
 * Fills one member row (name, level, donation, position, last login, face and VIP) when its data
 * property is assigned. The row's text color and background sprite depend on whether the member is
 * the local player and whether they are offline. Clicking the name asks CData.role for that
 * player's details, except for the player's own row.
 */
using UnityEngine;

public class CorpMemberItemCell : MonoBehaviour
{
    private UISprite sprBackground = null;

    private UILabel txtMemberName = null;

    private UILabel txtMemberLevel = null;

    private UILabel txtMemberScore = null;

    private UILabel txtMemberPosition = null;

    private UILabel txtMemberLastLogin = null;

    private UITexture roleFace = null;

    private UILabel txtVIIP = null;

    private CCorpsMemberUnitData saveData;

    private void Awake()
    {
        this.sprBackground = base.transform.FindChild("sprBG").GetComponent<UISprite>();
        this.txtMemberName = base.transform.FindChild("txtName").GetComponent<UILabel>();
        this.txtMemberLevel = base.transform.FindChild("txtLevel").GetComponent<UILabel>();
        this.txtMemberScore = base.transform.FindChild("txtScore").GetComponent<UILabel>();
        this.txtMemberPosition = base.transform.FindChild("txtOffice").GetComponent<UILabel>();
        this.txtMemberLastLogin = base.transform.FindChild("txtLastLogin").GetComponent<UILabel>();
        this.roleFace = base.transform.FindChild("roleIcon/TextureRoleFace").GetComponent<UITexture>();
        this.txtVIIP = base.transform.FindChild("Vip").GetComponent<UILabel>();
    }

    /// <summary>
    /// The setter does all the drawing, so assigning data again is what refreshes the row. A null
    /// value, or a missing component among the first five checked, stores the value but leaves the
    /// display unchanged.
    /// </summary>
    public CCorpsMemberUnitData data
    {
        get
        {
            return this.saveData;
        }
        set
        {
            this.saveData = value;
            if (this.saveData != null && null != this.sprBackground && null != this.txtMemberName && null != this.txtMemberLevel && null != this.txtMemberScore && null != this.txtMemberPosition)
            {
                // Offline is checked after the self test and overrides it. Example: the local
                // player shown as offline gets sprite "l2" and gray "[747474]", not "l1" and gold.
                string text = string.Empty;
                this.sprBackground.spriteName = "l";
                if (this.saveData.nUserID == CData.playerInfo.nAccountID)
                {
                    this.sprBackground.spriteName = "l1";
                    text = "[ffd97d]";
                }
                else
                {
                    text = "[e7e7e7]";
                }
                if (this.saveData.isOffline)
                {
                    this.sprBackground.spriteName = "l2";
                    text = "[747474]";
                }
                // The color tag goes inside the underline tags, so the whole name is both
                // underlined and colored.
                this.txtMemberName.text = "[u]" + text + this.saveData.strUserName + "[/u]";
                // Assigning with = replaces any earlier handler, so re-binding the row never piles
                // up click callbacks.
                UIEventListener.Get(this.txtMemberName.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnShowRoleInfoEvent);
                this.txtMemberLevel.text = text + CConfig.CString.FormatStr("comm_level_ex_cn", new object[]
                {
                    this.saveData.nLevel
                });
                this.txtMemberScore.text = text + this.saveData.nAllDonate.ToString();
                this.txtMemberPosition.text = text + CStringUtils.GetCorpPosition(this.saveData.nPosition);
                // Offline members show a last-seen string from their data; online members show the
                // localized online label.
                if (this.saveData.isOffline)
                {
                    this.txtMemberLastLogin.text = text + this.saveData.GetOffLineString();
                }
                else
                {
                    this.txtMemberLastLogin.text = text + CConfig.CString.GetStr("status_online");
                }
                CResManager.singleton.LoadRoleFaceHUDUIRes(this.roleFace, this.saveData.nFace, string.Empty, false, false, false);
                this.txtVIIP.text = this.saveData.nVip.ToString();
            }
        }
    }

    /// <summary>
    /// Does nothing for the local player's own name, so you cannot open your own info from the
    /// list.
    /// </summary>
    private void OnShowRoleInfoEvent(GameObject go)
    {
        if (this.saveData.nUserID == CData.playerInfo.nAccountID)
        {
            return;
        }
        CData.role.QueryOtherPlayerInfo(this.saveData.nUserID, this.saveData.strUserName);
    }
}
