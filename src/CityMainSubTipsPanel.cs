/*
 * A dialog built on CBaseDialogPanel: its rule button shows a fixed tip and its quit button closes
 * it. Closing only deactivates the object, so Show can bring it back.
 */
using UnityEngine;

// 返回点击军团入侵子面板
public class CityMainSubTipsPanel : CBaseDialogPanel
{
    private ExButton btnBattle;
    private ExButton btnQuit;

    #region 初始化等……
    /// <summary>
    /// Base setup runs before the button lookups under m_goPanel.
    /// </summary>
    protected override void OnDialogAwake()
    {
        // 指责说明提示
        base.OnDialogAwake();

        btnBattle = m_goPanel.transform.FindChild("btn_rule").GetComponent<ExButton>();
        btnBattle.onClick.Add(new EventDelegate(OnBtnBattleClick));

        btnQuit = m_goPanel.transform.FindChild("btnQuit").GetComponent<ExButton>();
        btnQuit.onClick.Add(new EventDelegate(OnBtnQuitClick));
    }
    public void Show()
    {
        base.gameObject.SetActive(true);
    }

    // 点击界面"挑战"按钮
    void OnBtnBattleClick()
    {
        CUIPanelContral.ShowTipByKey("tips_city_master_tip");
    }

    // 点击界面"希望下次再说"按钮
    void OnBtnQuitClick()
    {
        DialogDestroyPanel();
    }

    protected override void OnDialogDestroyPanel()
    {
        base.gameObject.SetActive(false);
    }
    #endregion
}
