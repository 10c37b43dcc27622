/*
 * A confirmation popup for the city mystery shop. Show fills the prompt with the city's name and
 * activates the panel, GOTO jumps to the secret shop interface, and the cancel button or the mask
 * hides it again.
 */
using UnityEngine;

// 返回点击城市神秘商店子面板
public class CityMainSubShopJumpPanel : MonoBehaviour
{
    // 提示文字
    private UILabel m_labelInfo;

    // 缓存的点击城市
    private int m_saveCityID = 0;

    #region 初始化等……
    void Awake()
    {
        CreateUI();

        Utils.UIOnClick(gameObject, "PanelMain/btnGOTO", OnBtnGOTOClick); 
        Utils.UIOnClick(gameObject, "PanelMain/btnCancel", OnBtnCancelClick); 
        Utils.UIOnClick(gameObject, "sprMask", OnBtnCancelClick);
    }

    void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_labelInfo, transform, "PanelMain/content");
    }

    // 显示界面
    public void Show(int nCityID)
    {
        // Called before activation as well, so the label is bound even when Show runs on a panel
        // whose Awake has not happened yet.
        CreateUI();

        // 绑定数据
        gameObject.SetActive(true);
        // The saved ID is used only for the prompt text; the GOTO jump does not pass it.
        m_saveCityID = nCityID;
       // 经纬度  “该城池未驻扎任何SLG联盟军团”
       // 此处不做SLG联盟军团判定 
        m_labelInfo.text = CConfig.CString.FormatStr("tips_black_shop_click", CConfig.CityType.GetCityName(m_saveCityID));
    }

    // 点击界面"挑战获前往"按钮
    void OnBtnGOTOClick(GameObject go)
    {
        // 切换到商店界面
        Utils.JumpPanel((int)ENInterfaceID.InterfaceID_Shop,(int)ENShopKindType.ENSKT_SecrectShop);
    }

    // 点击界面"返回"按钮
    void OnBtnCancelClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    #endregion
}
