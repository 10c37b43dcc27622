/*
 * Holds the two wheel variants as child panels and hides both on wake. When the load-complete
 * event reports the luck-draw circle panel, it shows and fills the one chosen by
 * CGlobalData.nTypeTurnCriclePage.
 */
using UnityEngine;

public class LuckDrawCriclePanel : MonoBehaviour
{
    private EmoneyCriclePanel m_emoneyCriclePanel;
    private CoinCriclePanel m_coinCriclePanel;

    void Awake()
    {
        m_emoneyCriclePanel = transform.FindChild("EmoneyPanel").GetComponent<EmoneyCriclePanel>();
        m_emoneyCriclePanel.gameObject.SetActive(false);

        m_coinCriclePanel = transform.FindChild("CoinPanel").GetComponent<CoinCriclePanel>();
        m_coinCriclePanel.gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nID != (int)CUIPanelType.MAIN_LUCK_DRAW_CIRCLE)
        {
            return null;
        }

        // A value of 1 selects the e-money wheel and 2 the coin wheel; any other value leaves both
        // hidden.
        if (CGlobalData.nTypeTurnCriclePage == 1)
        {
            m_emoneyCriclePanel.gameObject.SetActive(true);
            m_emoneyCriclePanel.ShowCricleInfo();
        }
        else if (CGlobalData.nTypeTurnCriclePage == 2)
        {
            m_coinCriclePanel.gameObject.SetActive(true);
            m_coinCriclePanel.ShowCricleInfo();
        }

        return null;
    }
}
