/*
 * One selectable server row. It shows state and tag sprites, the server name and a selected or
 * plain background, and reports clicks by dispatching strServerSelect with its stored server ID.
 * There is no Awake, so child lookups and the click hook run on the first SetData or SelectServer.
 */
using UnityEngine;

public class UserLoginPanelSubSelectServerPanelServerItem : MonoBehaviour {
    // Server数据
    private int m_nServerID;

    // 标签
    private UISprite m_spriteTag; // 推荐，期待，新服标签

    // Server状态
    private UISprite m_spriteServerState; // Server状态

    // 服名
    private UILabel m_labelName;

    // Item背景Sprite
    private UISprite m_spriteBg;

    #region Sprite Name
    private string STR_SPRITE_NAME_CHOOSE_BG = "server_btn_select";
    private string STR_SPRITE_NAME_UNCHOOSE_BG = "server_btn";
    private string STR_SPRITE_NAME_STATE = "state{0}";
    private string STR_SPRITE_NAME_TAG_STATE = "state{0}_tag";
	private string STR_SPRITE_NAME_TAG_NEW = "new_tag";
    #endregion

    /// <summary>
    /// Stays true until CreateUI has run.
    /// </summary>
    private bool m_bCreateUI = true;

    private void CreateUI() {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteTag, transform, "SpriteTag");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteServerState, transform, "SpriteState");
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, transform, "LabelName");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteBg, transform);

        Utils.UIOnClick(gameObject, OnClickItem, true);

        m_bCreateUI = false;
    }

    public void SetData(int nServerID, int nServerState, bool bNew, string strName) {
        if (m_bCreateUI)
            CreateUI();

        m_nServerID = nServerID;

        // 更新Server状态标签
        string strServerState = string.Format(STR_SPRITE_NAME_STATE, nServerState);
        string strServerTag = string.Format(STR_SPRITE_NAME_TAG_STATE, nServerState);

        // States below 1 use state 1's sprites; for example, state 0 shows "state1" and
        // "state1_tag", while state 3 shows "state3".
        if (nServerState < 1) {
            strServerState = string.Format(STR_SPRITE_NAME_STATE, 1);
            strServerTag = string.Format(STR_SPRITE_NAME_TAG_STATE, 1);
        }

        // 状态
        m_spriteServerState.gameObject.SetActive(true);
        m_spriteServerState.spriteName = strServerState;
        
        // 标签
        // 只要Server为新服，就强制显示新服的标签
		if (bNew) {
			// A new server always shows the new tag, whatever its state.
			m_spriteTag.spriteName = STR_SPRITE_NAME_TAG_NEW;
		} else {
        	m_spriteTag.spriteName = strServerTag;
		}

        // 名字
        m_labelName.text = strName;
    }

    public void SelectServer(bool isSelect) {
        if (m_bCreateUI)
            CreateUI();

        m_spriteBg.spriteName = isSelect ? STR_SPRITE_NAME_CHOOSE_BG : STR_SPRITE_NAME_UNCHOOSE_BG;
    }

    private void OnClickItem(GameObject go) {
        // Sends the ID stored by the last SetData, which is 0 before any SetData.
        EventDispatcher.GameWorld.DispatchEvent(EventID.strServerSelect, m_nServerID);
    }
}
