/*
 * Popup that shows a newly activated role. Show activates the panel, finds its child controls if
 * needed, clears the last display, and then fills in aptitude, face, centred stars, a quality
 * effect, the activation marker, a bold name and the profession icon from the role type config. An
 * unknown type ID leaves the panel open but cleared. Clicking the background hides the panel and
 * dispatches an update event.
 */
using System.Collections.Generic;
using UnityEngine;
/////////////////////////////////////////////////////
// 說明：此頁面為武將激活提示頁面，用於顯示剛激活的武將
/////////////////////////////////////////////////////

public class RoleListSubActivePage : MonoBehaviour
{
    #region 控件变量

    /// <summary>
    /// Background object whose click closes the popup.
    /// </summary>
    private GameObject m_goMask; // 玩家整個背板
    private UITexture m_imgRoleFace; // 武将头像图标控件
    private UISprite m_sprRoleProfressType; // 武将职业图标控件
    private UILabel m_labelRoleName; // 武将名称文本
    private UISprite m_sprAptitude;

    /// <summary>
    /// Five quality effects; Show turns on at most one, chosen by quality value 1 to 5.
    /// </summary>
    private GameObject m_goEffect1;
    private GameObject m_goEffect2;
    private GameObject m_goEffect3;
    private GameObject m_goEffect4;
    private GameObject m_goEffect5;

    private GameObject m_goActive; // 激活提示容器

    // 武将星星列表容器
    private List<UISprite> m_starList = new List<UISprite>();

    #endregion

    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// 显示激活面板
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    public void Show(int nRoleTypeID)
    {
        gameObject.SetActive(true);
        // CreateUI runs here as well, so Show works even when it is called before Awake on an
        // inactive panel.
        CreateUI();
        ResetDisplay();
        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (roleTypeConfig != null)
        {
            m_sprAptitude.gameObject.SetActive(true);
            m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(roleTypeConfig.nID);
            Vector3 v = m_sprAptitude.transform.localScale;
            m_sprAptitude.MakePixelPerfect();
            m_sprAptitude.transform.localScale = v;

            // 显示武将头像
            CResManager.singleton.LoadRoleFaceListUIRes(m_imgRoleFace, roleTypeConfig.nLookFace, string.Empty, false, false);

            // 显示星級
            int nShouXingNum = roleTypeConfig.RoleStar;
            // Centres the shown stars on 28-unit spacing. Example: 3 stars gives an offset of -28
            // and positions -28, 0 and 28.
            int nXOffset = nShouXingNum == 1 ? 0 : -(nShouXingNum - 1) * 14;
            for (int i = 0; i < m_starList.Count; i++)
            {
                Utils.SetActiveSafety(m_starList[i], i < nShouXingNum);
                m_starList[i].transform.localPosition = new Vector3(nXOffset + i * 28, 0f, 0f);
            }

            // 显示特效
            int nQua = roleTypeConfig.RoleBigQuality;
            // Quality comes from the config's RoleBigQuality, but the owned role's rank type
            // replaces it; values outside 1 to 5 show no effect.
            CRoleUnitData roleData = CData.role.GetRoleByTypeID(nRoleTypeID);
            if (roleData != null)
            {
                nQua = roleData.nRankType;
            }

            if (nQua == 1)
            {
                m_goEffect1.SetActive(true);
            }
            else if (nQua == 2)
            {
                m_goEffect2.SetActive(true);
            }
            else if (nQua == 3)
            {
                m_goEffect3.SetActive(true);
            }
            else if (nQua == 4)
            {
                m_goEffect4.SetActive(true);
            }
            else if (nQua == 5)
            {
                m_goEffect5.SetActive(true);
            }

            // 显示激活
            m_goActive.SetActive(true);

            // 显示武将名称文本
            m_labelRoleName.text = Utils.FormatBoldString(roleTypeConfig.strName);

            // 显示武将职业图标
            m_sprRoleProfressType.gameObject.SetActive(true);
            m_sprRoleProfressType.spriteName = CStringUtils.GetRoleProfressTypeIcon(roleTypeConfig.nProfressType);
        }
    }

    /// <summary>
    /// 重置显示
    /// </summary>
    private void ResetDisplay()
    {
        // Clears the previous role's face, name, profession icon, effects and activation marker so
        // nothing carries over between Show calls; the stars and aptitude are reset by Show
        // itself.
        m_imgRoleFace.mainTexture = null;
        m_labelRoleName.text = string.Empty;
        m_sprRoleProfressType.gameObject.SetActive(false);

        m_goEffect1.SetActive(false);
        m_goEffect2.SetActive(false);
        m_goEffect3.SetActive(false);
        m_goEffect4.SetActive(false);
        m_goEffect5.SetActive(false);

        m_goActive.SetActive(false);
    }

    /// <summary>
    /// 创建UI控件
    /// </summary>
    private void CreateUI()
    {
        // Each lookup is guarded by a null check, so repeated calls from Awake and Show find
        // children and add the mask handler only once.
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("sprBackground").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_imgRoleFace == null)
        {
            m_imgRoleFace = transform.FindChild("RoleItem/imgFace").GetComponent<UITexture>();
            m_imgRoleFace.mainTexture = null;
        }

        if (m_goEffect1 == null)
        {
            m_goEffect1 = transform.FindChild("RoleItem/Effect/UI_XuanJiang_001").gameObject;
            m_goEffect1.SetActive(false);
        }

        if (m_goEffect2 == null)
        {
            m_goEffect2 = transform.FindChild("RoleItem/Effect/UI_XuanJiang_002").gameObject;
            m_goEffect2.SetActive(false);
        }

        if (m_goEffect3 == null)
        {
            m_goEffect3 = transform.FindChild("RoleItem/Effect/UI_XuanJiang_003").gameObject;
            m_goEffect3.SetActive(false);
        }

        if (m_goEffect4 == null)
        {
            m_goEffect4 = transform.FindChild("RoleItem/Effect/UI_XuanJiang_004").gameObject;
            m_goEffect4.SetActive(false);
        }

        if (m_goEffect5 == null)
        {
            m_goEffect5 = transform.FindChild("RoleItem/Effect/UI_XuanJiang_005").gameObject;
            m_goEffect5.SetActive(false);
        }

        if (m_goActive == null)
        {
            m_goActive = transform.FindChild("RoleItem/UI_JiHuo").gameObject;
            m_goActive.SetActive(false);
        }

        if (m_sprRoleProfressType == null)
        {
            m_sprRoleProfressType = transform.FindChild("RoleItem/sprProfressIcon").GetComponent<UISprite>();
            m_sprRoleProfressType.gameObject.SetActive(false);
        }

        if (m_labelRoleName == null)
        {
            m_labelRoleName = transform.FindChild("ActiveInfo/RoleBaseInfo/txtRoleName").GetComponent<UILabel>();
        }

        if (m_sprAptitude == null)
        {
            m_sprAptitude = transform.FindChild("RoleItem/sprApt").GetComponent<UISprite>();
            m_sprAptitude.gameObject.SetActive(false);
        }

        if (m_starList.Count == 0)
        {
            // Stars Star1 to Star7 are stored in order and keep their active state until Show sets
            // them.
            for (int i = 1; i <= 7; i++)
            {
                string strStarName = "ActiveInfo/RoleBaseInfo/StarList/Star" + i;
                UISprite starSprite = transform.FindChild(strStarName).GetComponent<UISprite>();
                m_starList.Add(starSprite);
            }
        }
    }

    /// <summary>
    /// Hides the popup and dispatches an update event when the background is clicked.
    /// </summary>
    private void OnClickMaskEvent(GameObject go)
    {
        gameObject.SetActive(false);
        EventDispatcher.GameWorld.DispatchEvent("strGeneralsMapUpdateContract");
    }
}
