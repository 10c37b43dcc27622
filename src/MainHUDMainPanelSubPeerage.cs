/*
 * Shows the player's current title in the HUD: an icon, a name sprite, five stars and an alert
 * flag. Awake calls CreateUI to cache the parts and build the star list, and registers for the
 * privilege-activated event. UpdateDisplay reads the title config for the player's current title
 * and refreshes every part, both on that event and when called from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainHUDMainPanelSubPeerage : MonoBehaviour
{
    UITexture m_imgPeerage;
    UISprite m_sprName;
    GameObject m_goFlag;

    List<UISprite> m_starList = new List<UISprite>();

    /// <summary>
    /// -1 means no icon has been loaded yet, so the first UpdateDisplay always loads one.
    /// </summary>
    int m_saveLookFace = -1;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("actPeeragePrivilegeActiveSuccess", OnActivePrivilegeSuccessEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("actPeeragePrivilegeActiveSuccess", OnActivePrivilegeSuccessEvent);
    }

    private object OnActivePrivilegeSuccessEvent(params object[] objs)
    {
        UpdateDisplay();
        return null;
    }

    public void UpdateDisplay()
    {
        CPeerageTypeUnitConfig peerage = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        if (peerage != null)
        {
            // The icon reloads only when its id changes, and the old texture is cleared first.
            if (m_saveLookFace != peerage.nIcon)
            {
                m_saveLookFace = peerage.nIcon;
                m_imgPeerage.mainTexture = null;
                CResManager.singleton.LoadPeerageIconUIRes(m_imgPeerage, m_saveLookFace, string.Empty);
            }

            // The sprite name is "z" plus type+1 in two digits, so type 4 gives "z05". CreateUI
            // starts it at "z00".
            m_sprName.spriteName = "z" + (peerage.peerageType + 1).ToString("d2");



            for (int i = 0; i < m_starList.Count; ++i)
            {
                Utils.SetActiveSafety(m_starList[i], true);
                // Stars whose index is below peerage.star turn white and the rest black. With star
                // 3, the first three are lit.
                m_starList[i].color = (i < peerage.star) ? Color.white : Color.black;
            }

            bool isCanActive = CData.playerInfo.IsCanActivePrivilege();
            bool isCanUpgrade = Utils.IsCanUpgradePeerage();
            // The flag shows when a privilege can be activated or the title can be upgraded.
            m_goFlag.SetActive(isCanActive || isCanUpgrade);
        }
    }

    void CreateUI()
    {
        // Each part is looked up only while it is null, so calling CreateUI again adds nothing
        // twice.
        if (m_imgPeerage == null)
        {
            m_imgPeerage = transform.FindChild("imgTitle").GetComponent<UITexture>();
            m_imgPeerage.mainTexture = null;
        }

        if (m_sprName == null)
        {
            m_sprName = transform.FindChild("sprStateIcon").GetComponent<UISprite>();
            m_sprName.spriteName = "z00";
        }

        if (m_starList.Count == 0)
        {
            ExButton btn = GetComponent<ExButton>();
            // Finds the children Start1 to Start5 in order. Each starts black, and its name is
            // passed to the button's SetNotIncludeSprite.
            for (int i = 1; i <= 5; ++i)
            {
                string strStarName = "StarList/Start" + i;
                UISprite star = transform.FindChild(strStarName).GetComponent<UISprite>();
                star.color = Color.black;

                if (btn != null)
                {
                    btn.SetNotIncludeSprite("Start" + i);
                }
                m_starList.Add(star);
            }
        }

        if (m_goFlag == null)
        {
            m_goFlag = transform.FindChild("sprFlag").gameObject;
            m_goFlag.SetActive(false);
        }
    }
}
