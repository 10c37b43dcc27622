/*
 * Shows a general's name and up to seven stars, and drives the avatar through events. SetData
 * sends the show event, and disabling the object sends the hide event, so hiding this view or the
 * panel above it also removes the avatar.
 */
using UnityEngine;

public class LotteryGeneralPanelOneNewGeneral : MonoBehaviour
{
    private UILabel m_labelGeneralName;
    private UISprite[] m_listGeneralStar = new UISprite[7];

    private void Awake()
    {
        this.m_labelGeneralName = base.transform.FindChild("NameLabel").GetComponent<UILabel>();
        for (int i = 0; i < 7; i++)
        {
            this.m_listGeneralStar[i] = base.transform.FindChild("Star/StarSprite" + i.ToString()).GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Runs whenever this object or a parent is deactivated, including when the panel switches to
    /// another layout.
    /// </summary>
    private void OnDisable()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
    }

    /// <summary>
    /// The name and stars are read from the config for nRoleTypeID, and slots beyond the role's
    /// star count are hidden. The show event is sent even when the ID is unknown.
    /// </summary>
    public void SetData(int nRoleTypeID, string strGeneralName, int nQuery, int iStar)
    {
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (roleTypeByID != null)
        {
            this.m_labelGeneralName.text = CStringUtils.GetRoleName(nRoleTypeID, 1, 0);
            // Centres the stars at 26 units apart. For example, 3 stars give x = -39, so the stars
            // sit at -39, -13 and 13.
            float x = ((int)roleTypeByID.RoleStar == 1) ? 0f : (((int)roleTypeByID.RoleStar == 2) ? -16f : ((float)((int)roleTypeByID.RoleStar * -13)));
            for (int i = 0; i < 7; i++)
            {
                if (i < (int)roleTypeByID.RoleStar)
                {
                    this.m_listGeneralStar[i].gameObject.SetActive(true);
                    this.m_listGeneralStar[i].transform.localPosition = new Vector3(x + (float)(i * 26), 0f, 0f);
                }
                else
                {
                    this.m_listGeneralStar[i].gameObject.SetActive(false);
                }
            }
        }
        EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleDraw", new object[]
        {
            nRoleTypeID
        });
    }

    /// <summary>
    /// Clears the name and all seven stars but sends no avatar event.
    /// </summary>
    public void SetExceptionData()
    {
        this.m_labelGeneralName.text = string.Empty;
        for (int i = 0; i < 7; i++)
        {
            this.m_listGeneralStar[i].gameObject.SetActive(false);
        }
    }
}
