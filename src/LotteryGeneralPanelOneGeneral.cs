/*
 * Fills in a general's name and star row from the role config and sends an event asking the scene
 * to show that general's avatar. It sends the hide event when the object is destroyed.
 */
using UnityEngine;

public class LotteryGeneralPanelOneGeneral : MonoBehaviour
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

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
    }

    /// <summary>
    /// The name and star count come from the config entry for nRoleTypeID. Stars are spaced 16
    /// units apart, starting at x 0 for one star, -16 for two, and otherwise -8 per star. For
    /// example, 4 stars sit at -32, -16, 0 and 16. Unused star slots are hidden, and the show event
    /// is sent even when the ID is not in the config.
    /// </summary>
    public void SetData(int nRoleTypeID, string strGeneralName, int iStar)
    {
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (roleTypeByID != null)
        {
            this.m_labelGeneralName.text = CStringUtils.GetRoleName(nRoleTypeID, 1, 0);
            float x = ((int)roleTypeByID.RoleStar == 1) ? 0f : (((int)roleTypeByID.RoleStar == 2) ? -16f : ((float)((int)roleTypeByID.RoleStar * -8)));
            for (int i = 0; i < 7; i++)
            {
                if (i < (int)roleTypeByID.RoleStar)
                {
                    this.m_listGeneralStar[i].gameObject.SetActive(true);
                    this.m_listGeneralStar[i].transform.localPosition = new Vector3(x + (float)(i * 16), 0f, 0f);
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
}
