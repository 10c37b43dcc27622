/*
 * Holds one ten-draw slot, with a general view and an item view, and chooses which one to reveal.
 * SetGeneralData and SetItemData fill a view but keep both views hidden, so nothing shows until
 * the panel's timer calls ShowEffect. ShowItemSpecial can later switch a slot to the item view.
 */
using UnityEngine;

public class LotteryGeneralPanelTenResult : MonoBehaviour
{
    private LotteryGeneralPanelTenGeneral m_scriptLotteryResultGeneral;

    private LotteryGeneralPanelTenItem m_scriptLotteryResultItem;

    /// <summary>
    /// When true, ShowEffect shows the item view; when false, the general view. Only the two data
    /// setters change this flag.
    /// </summary>
    private bool bItem = true;
    private bool m_bComSoul;
    private void Awake()
    {
        this.m_scriptLotteryResultGeneral = base.transform.FindChild("General").GetComponent<LotteryGeneralPanelTenGeneral>();
        this.m_scriptLotteryResultItem = base.transform.FindChild("Item").GetComponent<LotteryGeneralPanelTenItem>();
        // Registration here is paired with UnRegist in OnDestroy. A new delegate still matches
        // there because delegates compare by target and method.
        EventDispatcher.GameWorld.Regist("InitLotteryData", new MyEventHandler(this.InitData));
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("InitLotteryData", new MyEventHandler(this.InitData));
    }

    private object InitData(params object[] objs)
    {
        return null;
    }

    public void SetGeneralData(int iIndex, int iGeneralTypeID, int nModel, bool bComSoul)
    {
        this.bItem = false;
        // Only this setter changes m_bComSoul, so SetItemData keeps whatever value this slot's
        // last general result set.
        this.m_bComSoul = bComSoul;
        this.m_scriptLotteryResultGeneral.SetData(iIndex, iGeneralTypeID, nModel);
        this.m_scriptLotteryResultGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(false);
    }

    public void SetItemData(int iIndex, int iItemType, int iNum)
    {
        this.bItem = true;
        this.m_scriptLotteryResultItem.SetData(iIndex, iItemType, iNum);
        this.m_scriptLotteryResultGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(false);
    }

    public void ShowEffect()
    {
        if (this.bItem)
        {
            this.m_scriptLotteryResultItem.gameObject.SetActive(true);
            this.m_scriptLotteryResultItem.ShowAction();
        }
        else
        {
            this.m_scriptLotteryResultGeneral.gameObject.SetActive(true);
            this.m_scriptLotteryResultGeneral.ShowAction();
        }
    }

    public void ShowItemSpecial(int iIndex, int iItemType, int iNum)
    {
        // When m_bComSoul is set, the item shown is CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT with
        // the given count. Otherwise the given item type is shown.
        if (m_bComSoul)
        {
            this.m_scriptLotteryResultItem.SetData(iIndex, CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT, iNum);
        }
        else
        {
            this.m_scriptLotteryResultItem.SetData(iIndex, iItemType, iNum);
        }
        this.m_scriptLotteryResultGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(true);
    }

    public void ShowBombEffect()
    {
    }

    public void HideBombEffect()
    {
    }

    /// <summary>
    /// The panel's InitData calls this to hide both views, so no result from the previous draw
    /// stays visible.
    /// </summary>
    public void InitData()
    {
        this.HideBombEffect();
        this.m_scriptLotteryResultGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(false);
    }
}
