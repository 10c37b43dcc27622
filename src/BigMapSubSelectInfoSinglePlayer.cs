using UnityEngine;

/// <summary>
/// 大地图 选中城市 玩家
/// </summary>
public class BigMapSubSelectInfoSinglePlayer : MonoBehaviour
{

    #region  变量

    /// <summary>
    /// 城主名称
    /// </summary>
    private UILabel m_labelPlayerName;

    /// <summary>
    /// 数据 玩家id
    /// </summary>
    private long m_nPlayerID;

    /// <summary>
    /// 数据 玩家的名称
    /// </summary>
    private string m_strPlayerName;

    /// <summary>
    /// 初始化标志
    /// </summary>
    private bool m_bInit = false;

    #endregion

    #region 方法

    /// <summary>
    /// 绘制
    /// </summary>
    private void Awake()
    {
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelPlayerName, this.transform, "LabelPlayerName");
        Utils.UIOnClick(this.gameObject, "BtnPlayer", this.OnClickBtn);
    }

    /// <summary>
    /// 显示组件
    /// </summary>
    private void OnEnable()
    {
        // Data given by SetData while inactive is drawn when the object is enabled.
        if (m_bInit)
        {
            UpdateUI();
        }
    }

    /// <summary>
    /// 点击玩家
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtn(GameObject go)
    {
        // Clicks do nothing unless both a positive id and a non-empty name are set.
        if (this.m_nPlayerID > 0 && !string.IsNullOrEmpty(m_strPlayerName))
        {
            CUIPanelContral.ShowPlayerOperaPanel(this.m_nPlayerID, this.m_strPlayerName, CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_WORLD);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="nPlayerID"></param>
    /// <param name="strName"></param>
    public void SetData(long nPlayerID ,string strName)
    {
        this.m_nPlayerID = nPlayerID;
        this.m_strPlayerName = strName;
        this.m_bInit = true;
        // UpdateUI runs now only while active; otherwise OnEnable picks it up through m_bInit.
        if (this.gameObject.activeInHierarchy)
        {
            this.UpdateUI();
        }
    }

    /// <summary>
    /// 刷新组件
    /// </summary>
    private void UpdateUI()
    {
        if (this.m_nPlayerID != 0)
        {
            this.m_labelPlayerName.text = this.m_strPlayerName;
        }
        else
        {
            this.m_labelPlayerName.text = CConfig.CString.GetStr("comm_key_no");
        }
    }
    #endregion
}
