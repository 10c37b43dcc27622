/*
 * Lets the player choose which chat channels appear on the main HUD, using four toggles for
 * channel numbers 1, 2, 3 and 6. UpdateCurState copies the stored settings into the toggles, and
 * each toggle click writes all four toggle values back, so after any click the stored settings
 * match the whole panel. The close button and the mask both just deactivate the panel object.
 */
using UnityEngine;

public class ChatMainHudShowSetPanel : MonoBehaviour
{
    private UIToggle m_sysToggle;
    private UIToggle m_worldToggle;
    private UIToggle m_fmlToggle;
    private UIToggle m_prvToggle;

    private void Awake()
    {
        ExButton btnClose = transform.Find("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnBtnClose));

        GameObject sprMask = transform.Find("sprMask").gameObject;
        UIEventListener.Get(sprMask).onClick = OnHidePage;

        m_sysToggle = transform.Find("sysToggle").GetComponent<UIToggle>();
        m_worldToggle = transform.Find("worldToggle").GetComponent<UIToggle>();
        m_fmlToggle = transform.Find("fmlToggle").GetComponent<UIToggle>();
        m_prvToggle = transform.Find("prvToggle").GetComponent<UIToggle>();
        UIEventListener.Get(m_sysToggle.gameObject).onClick = OnClickToggle;
        UIEventListener.Get(m_worldToggle.gameObject).onClick = OnClickToggle;
        UIEventListener.Get(m_fmlToggle.gameObject).onClick = OnClickToggle;
        UIEventListener.Get(m_prvToggle.gameObject).onClick = OnClickToggle;
    }

    private void OnHidePage(GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void OnBtnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only this method reads the stored settings into the toggles; Awake does not, so the toggles
    /// keep their prefab values until it is called.
    /// </summary>
    public void UpdateCurState()
    {
        bool bWorldState = CData.playerInfo.IsMainHudShowByChannel(1);
        m_worldToggle.value = bWorldState;
        
        bool bFmlState = CData.playerInfo.IsMainHudShowByChannel(2);
        m_fmlToggle.value = bFmlState;

        bool bPrvState = CData.playerInfo.IsMainHudShowByChannel(3);
        m_prvToggle.value = bPrvState;

        bool bSysState = CData.playerInfo.IsMainHudShowByChannel(6);
        m_sysToggle.value = bSysState;
    }

    private void OnClickToggle(GameObject go)
    {
        // Writes all four channels whichever toggle was clicked, so one handler serves all of
        // them.
        CData.playerInfo.SetChatShowChannel(1, m_worldToggle.value);
        CData.playerInfo.SetChatShowChannel(2, m_fmlToggle.value);
        CData.playerInfo.SetChatShowChannel(3, m_prvToggle.value);
        CData.playerInfo.SetChatShowChannel(6, m_sysToggle.value);
    }
}
