/*
 * Confirms quitting the game. OK calls CGameApp.singleton.Quit, while Cancel and Close both
 * destroy this panel without quitting. Awake binds the three buttons under PanelMain and
 * subscribes to LoadUIComplete.
 */
using UnityEngine;

public class ExitGamePanel : MonoBehaviour
{
    void Awake()
    {
        GameObject mainPanel = transform.FindChild("PanelMain").gameObject;
        ExButton buttonOK = mainPanel.transform.FindChild("btnOK").GetComponent<ExButton>();
        buttonOK.onClick.Add(new EventDelegate(OnBtnOKClick));

        ExButton buttonCancel = mainPanel.transform.FindChild("btnCancel").GetComponent<ExButton>();
        buttonCancel.onClick.Add(new EventDelegate(OnBtnCancelClick));

        ExButton btnClose = mainPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnBtnCancelClick));

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (panelID == (int)CPanelConfig.ID.UI_Set_ExitPanel)
        {
            TopPanel();
        }
        return null;
    }

    void OnEnable()
    {
        TopPanel();
    }

    void TopPanel()
    {
        // The depth is raised only in a loading scene, to 100 above the loading panel's depth; for
        // example, loading depth 50 gives 150. If either UIPanel is missing, nothing changes.
        if (Singleton<CSceneManager>.singleton.IsInLoadingScene())
        {
            GameObject go = CUIManager.singleton.GetLoadingPanel();
            if (go != null)
            {
                UIPanel p = go.GetComponent<UIPanel>();
                UIPanel p2 = base.gameObject.GetComponent<UIPanel>();
                if (p != null && p2 != null)
                {
                    p2.depth = p.depth + 100;
                }
            }
        }
    }

    void OnBtnOKClick()
    {
        CGameApp.singleton.Quit();   
    }

    void OnBtnCancelClick()
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }
}
