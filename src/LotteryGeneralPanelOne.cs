/*
 * Shows the result of a single draw and lets the player draw again or go back. Awake caches the
 * child widgets, wires the three buttons and hides the panel. The caller then picks one layout by
 * calling SetNewGeneralData, SetOldGeneralData, SetItemData or SetExceptionData, and each call
 * toggles the new-general view, the old-general view, the item view and the background. The
 * old-general layout stores an item type and count and shows only Continue, whose click switches
 * to the item layout using the stored values. Each layout that shows Again and Sure ends with
 * UpdateMainOneStatus, which sets the Again button's cost display from the player's draw status.
 */
using UnityEngine;

public class LotteryGeneralPanelOne : MonoBehaviour
{
    private GameObject m_goAgainBtn;
    private GameObject m_goSureBtn;
    private GameObject m_goContinueBtn;
    private UILabel m_labelPrice;
    private LotteryGeneralPanelOneNewGeneral m_scriptLotteryResultNewGeneral;
    private LotteryGeneralPanelOneOldGeneral m_scriptLotteryResultOldGeneral;
    private LotteryGeneralPanelOneItem m_scriptLotteryResultItem;
    private UILabel m_labelSoul;
    /// <summary>
    /// SetOldGeneralData sets this item type and count, and the Continue click shows them. Both
    /// keep their last values until the next SetOldGeneralData call.
    /// </summary>
    private int m_nItemTypeID = 0;
    private int m_nItemNum = 0;
    private GameObject m_goBG;
    private Transform m_tfGoOn;
    private UITexture m_iconCost;
    /// <summary>
    /// Button y positions are -185 for the item layouts and -260 for the new-general layout, while
    /// x is kept as placed in the scene.
    /// </summary>
    private int ITEM_POS_Y = -185;
    private int GENERAL_POS_Y = -260;

    private void Awake()
    {
        this.m_goAgainBtn = base.transform.FindChild("AgainBtn").gameObject;
        this.m_goSureBtn = base.transform.FindChild("SureBtn").gameObject;
        this.m_goContinueBtn = base.transform.FindChild("ContinueBtn").gameObject;
        this.m_labelPrice = base.transform.FindChild("AgainBtn/PriceLabel").GetComponent<UILabel>();
        this.m_scriptLotteryResultNewGeneral = base.transform.FindChild("NewGeneral").GetComponent<LotteryGeneralPanelOneNewGeneral>();
        this.m_scriptLotteryResultOldGeneral = base.transform.FindChild("OldGeneral").GetComponent<LotteryGeneralPanelOneOldGeneral>();
        this.m_scriptLotteryResultItem = base.transform.FindChild("Item").GetComponent<LotteryGeneralPanelOneItem>();
        this.m_labelSoul = base.transform.FindChild("SoulLabel").GetComponent<UILabel>();
        this.m_goBG = base.transform.FindChild("BG").gameObject;
        // These two children sit under AgainBtn, and UpdateMainOneStatus moves the label and
        // toggles the icon.
        this.m_tfGoOn = this.m_goAgainBtn.transform.FindChild("GoOnLabel");
        this.m_iconCost = this.m_goAgainBtn.transform.FindChild("CostTexture").GetComponent<UITexture>();
        UIEventListener.Get(this.m_goAgainBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickAgainBtn);
        UIEventListener.Get(this.m_goSureBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSureBtn);
        UIEventListener.Get(this.m_goContinueBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickContinueBtn);
        // The panel starts hidden, and the soul label stays inactive here. The setters below
        // change only its text and position.
        base.gameObject.SetActive(false);
        this.m_labelSoul.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
    }

    private void OnClickAgainBtn(GameObject go)
    {
        // Statuses 1 and 2 skip the money check, which matches UpdateMainOneStatus showing no
        // price for status 1 and an item cost for status 2. Any other status needs nEMoney of at
        // least luckDrawRoleSingleCost. For example, with a cost of 100 and 99 owned, the pay tips
        // panel opens and no draw event is sent.
        int lotteryGeneralStatus = CData.playerInfo.GetLotteryGeneralStatus();
        if (lotteryGeneralStatus != 1 && lotteryGeneralStatus != 2 && CData.playerInfo.nEMoney < CConfig.Config.luckDrawRoleSingleCost)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }
        // Both this click and Sure send strHideRoleAvatarSingle first. The new-general view sends
        // the matching show event when it next gets data.
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
        EventDispatcher.GameWorld.DispatchEvent("LotteryGeneralOneAgain", new object[0]);
    }

    private void OnClickSureBtn(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
        // Deactivating the panel also fires OnDisable on an active new-general view, which sends
        // the hide event once more.
        EventDispatcher.GameWorld.DispatchEvent("ShowLotteryGeneralMain", new object[0]);
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets up the new-general layout: only the new-general view is shown, the background is
    /// hidden, and Again and Sure move to y -260.
    /// </summary>
    public void SetNewGeneralData(int iGeneralTypeID)
    {
        this.m_scriptLotteryResultNewGeneral.gameObject.SetActive(true);
        this.m_scriptLotteryResultOldGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(false);
        this.m_goBG.SetActive(false);
        this.m_goAgainBtn.transform.localPosition = new Vector3(this.m_goAgainBtn.transform.localPosition.x, (float)this.GENERAL_POS_Y, 0f);
        this.m_goSureBtn.transform.localPosition = new Vector3(this.m_goSureBtn.transform.localPosition.x, (float)this.GENERAL_POS_Y, 0f);
        // If the type ID is missing from the role config, SetExceptionData blanks the name and
        // hides all stars, and no avatar show event is sent.
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(iGeneralTypeID);
        if (roleTypeByID != null)
        {
            this.m_scriptLotteryResultNewGeneral.SetData(roleTypeByID.nID, roleTypeByID.strName, (int)roleTypeByID.RoleQuality, (int)roleTypeByID.RoleStar);
        }
        else
        {
            this.m_scriptLotteryResultNewGeneral.SetExceptionData();
        }
        // The soul label sits at y -207 here and at -145 in the item layouts; every layout shows the
        // single-draw soul amount.
        this.m_labelSoul.transform.localPosition = new Vector3(0f, -207f, 0f);
        this.m_labelSoul.text = CConfig.CString.FormatStr("lottery_general_get_soul", new object[]
        {
            CConfig.Config.luckDrawRoleSingleSoul
        });
        this.m_goAgainBtn.SetActive(true);
        this.m_goSureBtn.SetActive(true);
        this.m_goContinueBtn.SetActive(false);
        this.UpdateMainOneStatus();
    }

    /// <summary>
    /// Sets up the old-general layout: Again and Sure are hidden, only Continue shows, and the item
    /// is kept for OnClickContinueBtn rather than shown now. Button positions and the soul label
    /// stay as the previous layout left them, and UpdateMainOneStatus waits for the Continue click.
    /// </summary>
    public void SetOldGeneralData(int nGeneralTypeID, int nItemTypeID, int nItemNum)
    {
        this.m_scriptLotteryResultNewGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultOldGeneral.gameObject.SetActive(true);
        this.m_scriptLotteryResultItem.gameObject.SetActive(false);
        this.m_goBG.SetActive(true);
        this.m_scriptLotteryResultOldGeneral.SetData(nGeneralTypeID, 1);
        this.m_nItemTypeID = nItemTypeID;
        this.m_nItemNum = nItemNum;
        this.m_goAgainBtn.SetActive(false);
        this.m_goSureBtn.SetActive(false);
        this.m_goContinueBtn.SetActive(true);
    }

    /// <summary>
    /// Sets up the plain item layout: the background is shown, the buttons move to y -185 and the
    /// soul label moves to y -145.
    /// </summary>
    public void SetItemData(int iItemType, int iNum)
    {
        this.m_scriptLotteryResultNewGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultOldGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(true);
        this.m_goBG.SetActive(true);
        this.m_goAgainBtn.transform.localPosition = new Vector3(this.m_goAgainBtn.transform.localPosition.x, (float)this.ITEM_POS_Y, 0f);
        this.m_goSureBtn.transform.localPosition = new Vector3(this.m_goSureBtn.transform.localPosition.x, (float)this.ITEM_POS_Y, 0f);
        this.m_scriptLotteryResultItem.SetData(iItemType, iNum);
        this.m_labelSoul.transform.localPosition = new Vector3(0f, -145f, 0f);
        this.m_labelSoul.text = CConfig.CString.FormatStr("lottery_general_get_soul", new object[]
        {
            CConfig.Config.luckDrawRoleSingleSoul
        });
        this.m_goAgainBtn.SetActive(true);
        this.m_goSureBtn.SetActive(true);
        this.m_goContinueBtn.SetActive(false);
        this.UpdateMainOneStatus();
    }

    /// <summary>
    /// Sets up the fallback layout: the item view gets type 0 and count 0, the background is
    /// hidden, and the buttons and soul label take the item-layout positions.
    /// </summary>
    public void SetExceptionData()
    {
        this.m_scriptLotteryResultNewGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultOldGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(true);
        this.m_goBG.SetActive(false);
        this.m_goAgainBtn.transform.localPosition = new Vector3(this.m_goAgainBtn.transform.localPosition.x, (float)this.ITEM_POS_Y, 0f);
        this.m_goSureBtn.transform.localPosition = new Vector3(this.m_goSureBtn.transform.localPosition.x, (float)this.ITEM_POS_Y, 0f);
        this.m_scriptLotteryResultItem.SetData(0, 0);
        this.m_labelSoul.transform.localPosition = new Vector3(0f, -145f, 0f);
        this.m_labelSoul.text = CConfig.CString.FormatStr("lottery_general_get_soul", new object[]
        {
            CConfig.Config.luckDrawRoleSingleSoul
        });
        this.m_goAgainBtn.SetActive(true);
        this.m_goSureBtn.SetActive(true);
        this.m_goContinueBtn.SetActive(false);
        this.UpdateMainOneStatus();
    }

    /// <summary>
    /// Finishes the old-general layout by showing the stored item with the item-layout button
    /// positions. The background stays on from SetOldGeneralData, and the soul label is neither
    /// moved nor given new text here.
    /// </summary>
    private void OnClickContinueBtn(GameObject go)
    {
        this.m_goAgainBtn.SetActive(true);
        this.m_goSureBtn.SetActive(true);
        this.m_goContinueBtn.SetActive(false);
        this.m_scriptLotteryResultNewGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultOldGeneral.gameObject.SetActive(false);
        this.m_scriptLotteryResultItem.gameObject.SetActive(true);
        this.m_goAgainBtn.transform.localPosition = new Vector3(this.m_goAgainBtn.transform.localPosition.x, (float)this.ITEM_POS_Y, 0f);
        this.m_goSureBtn.transform.localPosition = new Vector3(this.m_goSureBtn.transform.localPosition.x, (float)this.ITEM_POS_Y, 0f);
        this.m_scriptLotteryResultItem.SetData(this.m_nItemTypeID, this.m_nItemNum);
        this.UpdateMainOneStatus();
    }

    /// <summary>
    /// Sets the Again button's cost display from the draw status. Status 1 shows only the GoOn
    /// label, at the button centre. Status 2 shows the nLotteryGeneralFreeItem icon and task_status
    /// text filled with the owned amount of that item and 1. Any other status shows the icon of
    /// item type 2 and luckDrawRoleSingleCost. For every status except 1, the label shifts to x -50
    /// to make room for the icon.
    /// </summary>
    private void UpdateMainOneStatus()
    {
        int lotteryGeneralStatus = CData.playerInfo.GetLotteryGeneralStatus();
        switch (lotteryGeneralStatus)
        {
            case 1:
            {
                this.m_tfGoOn.localPosition = Vector3.zero;
                this.m_iconCost.gameObject.SetActive(false);
                this.m_labelPrice.gameObject.SetActive(false);
                break;
            }
            case 2:
            {
                this.m_tfGoOn.localPosition = new Vector3(-50f, 0f, 0f);
                this.m_iconCost.gameObject.SetActive(true);
                CResManager.singleton.LoadItemUIRes(this.m_iconCost, CConfig.Config.nLotteryGeneralFreeItem, string.Empty, false, false);
                this.m_labelPrice.gameObject.SetActive(true);
                this.m_labelPrice.text = CConfig.CString.FormatStr("task_status", new object[]
                {
                    CData.item.GetAmountByTypeID(CConfig.Config.nLotteryGeneralFreeItem),
                    1
                });
                break;
            }
            default:
            {
                this.m_tfGoOn.localPosition = new Vector3(-50f, 0f, 0f);
                this.m_iconCost.gameObject.SetActive(true);
                CResManager.singleton.LoadItemUIRes(this.m_iconCost, 2, string.Empty, false, false);
                this.m_labelPrice.gameObject.SetActive(true);
                this.m_labelPrice.text = CConfig.Config.luckDrawRoleSingleCost.ToString();
                break;
            }
        }
    }
}
