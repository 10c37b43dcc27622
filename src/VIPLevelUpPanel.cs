/*
 * Pops up a notice that the player's VIP level went up. The level to show is passed in through the
 * static s_nNextVIPLevel before the panel loads. It is read when LoadUIComplete fires for this
 * panel's ID and again when the button is pressed. Clicking the mask only closes the popup; the
 * button closes it and opens the VIP panel at that level.
 */
using UnityEngine;

public class VIPLevelUpPanel : MonoBehaviour
{
    public static int s_nBaseVIPLevel = 0;
    /// <summary>
    /// Static, so it must be set before the panel loads; UpdateUI and OnBtnGoClick both read it.
    /// </summary>
    public static int s_nNextVIPLevel;
    private UILabel m_labelVIPNext;

    private void Awake()
    {
        GameObject goMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnMaskClickEvent;

        m_labelVIPNext = transform.FindChild("MainPanel/VIP/txtLabel").GetComponent<UILabel>();

        ExButton btnGetAward = transform.FindChild("MainPanel/BtnGetAward").GetComponent<ExButton>();
        btnGetAward.onClick.Add(new EventDelegate(OnBtnGoClick));

        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_VIP_LEVEL_UP_PANEL)
        {
            UpdateUI();
        }
        return null;
    }


    private void UpdateUI()
    {
        m_labelVIPNext.text = s_nNextVIPLevel.ToString();
    }

    private void OnMaskClickEvent(GameObject go)
    {
        CloseUI();
    }

    private void OnBtnGoClick()
    {
        CloseUI();
        // The popup is closed first, then the VIP panel opens at the new level.
        CUIPanelContral.ShowVIPPanel(s_nNextVIPLevel);
    }

    private void CloseUI()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }
}
