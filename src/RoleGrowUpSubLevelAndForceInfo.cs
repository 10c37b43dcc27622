/*
 * Shows the selected role's force value and has two buttons. One broadcasts an event that asks for
 * the detail panel to be toggled. The other opens the GuiZhen panel after writing the chosen role
 * into shared globals. CreateUI resolves the children lazily and runs at the start of every public
 * method, so SetDisplay and UpdateDisplay can run before Awake. SetDisplay shows or hides the
 * force label and swaps the sprite name on the btnOpen button to match.
 */
using UnityEngine;

public class RoleGrowUpSubLevelAndForceInfo : MonoBehaviour
{
    private UILabel m_labelRoleForce;
    private ExButton m_btnShowDetail;
    private UISprite m_sprShowDetail;
    private ExButton m_btnGuiZhen;

    private void Awake()
    {
        this.CreateUI();
    }

    public void UpdateDisplay()
    {
        this.CreateUI();
        var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (null != nowSelectRole)
        {
            m_labelRoleForce.text = nowSelectRole.roleForce.ToString();
        }
    }

    public void SetDisplay(bool isShowFull)
    {
        this.CreateUI();

        m_labelRoleForce.gameObject.SetActive(isShowFull);

        m_sprShowDetail.spriteName = isShowFull ? "jt" : "jtf";
    }

    private void CreateUI()
    {
        if (m_labelRoleForce == null)
        {
            m_labelRoleForce = this.transform.FindChild("txtRoleForce").GetComponent<UILabel>();
            // The label starts empty, so it shows nothing until UpdateDisplay finds a role.
            m_labelRoleForce.text = string.Empty;
        }

        if (m_btnShowDetail == null)
        {
            m_btnShowDetail = this.transform.FindChild("btnOpen").GetComponent<ExButton>();
            m_btnShowDetail.onClick.Add(new EventDelegate(OnBtnDetailClick));
        }

        if (m_sprShowDetail == null)
        {
            // btnOpen carries both the ExButton and the UISprite, so two fields point at the same
            // child object.
            m_sprShowDetail = this.transform.FindChild("btnOpen").GetComponent<UISprite>();
        }

        if (m_btnGuiZhen == null)
        {
            m_btnGuiZhen = this.transform.FindChild("btnGuiZhen").GetComponent<ExButton>();
            m_btnGuiZhen.onClick.Add(new EventDelegate(OnBtnGuiZhenClick));
        }
    }

    private void OnBtnDetailClick()
    {
        // The detail state is not changed here; only the event is sent.
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoChangeDetailPanelVisible");
    }

    private void OnBtnGuiZhenClick()
    {
        var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (null != nowSelectRole)
        {
            // Only roles above level 1 can open the panel; a role at level 1 or lower gets a text
            // tip instead.
            if (nowSelectRole.nLevel > 1)
            {
                // The shared state is written before the panel opens: it marks a role-based
                // selection that does not use the item model, and it stores the current role.
                CGlobalData.isGuiZhenRole = true;
                CGlobalData.isGuiZhenUseItemModel = false;
                CGlobalData.nGuiZhenSelectRoleData = nowSelectRole;
                CUIPanelContral.ShowGuiZhenPanel();
            }
            else
            {
                CUIPanelContral.ShowTipByKey("tips_role_guizhen_level_not_enough");
            }
        }
    }
}
