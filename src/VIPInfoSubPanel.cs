/*
 * Pages through VIP levels, showing one level's description lines and its two gift cards.
 * nowDisplayVIP is the page; the prev/next buttons and JumpToVIPModel change it, and UpdataVIPInfo
 * redraws. Description lines come from a fixed pool of cloned cells stacked by their measured
 * heights. Both gift cards are filled for the same level.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPInfoSubPanel : MonoBehaviour
{
    private UILabel txtVIPLevel;

    private ExButton btnPrevPage;
    private ExButton btnNextPage;

    private UIScrollView infoScrollView;
    private GameObject infoCell;

    private VIPGiftObject vipShopItem;
    private VIPGiftObject vipFreeGift;

    private int nowDisplayVIP;

    private List<VIPInfoLineCell> infoList = new List<VIPInfoLineCell>();

    private void Awake()
    {
        txtVIPLevel = transform.FindChild("VIPDesc/sprTitle/txtVIPLevel").GetComponent<UILabel>();

        infoScrollView = transform.FindChild("VIPDesc/VIPInfo").GetComponent<UIScrollView>();
        infoCell = infoScrollView.transform.FindChild("InfoLine").gameObject;
        // The template is deactivated before cloning, so clones start inactive and only the rows
        // in use are turned on.
        infoCell.SetActive(false);
        // The pool has 20 cells, so description entries past the twentieth are not shown.
        for (int i = 0; i < 20; i++)
        {
            VIPInfoLineCell go = NGUITools.AddChild(infoScrollView.gameObject, infoCell).GetComponent<VIPInfoLineCell>();
            infoList.Add(go);
        }

        vipShopItem = transform.FindChild("VIPGift/VIPEMoneyGift").GetComponent<VIPGiftObject>();

        vipFreeGift = transform.FindChild("VIPGift/VIPFreeGift").GetComponent<VIPGiftObject>();

        btnPrevPage = transform.FindChild("btnPrevPage").GetComponent<ExButton>();
        btnPrevPage.onClick.Add(new EventDelegate(OnBtnPrevPageClick));

        btnNextPage = transform.FindChild("btnNextPage").GetComponent<ExButton>();
        btnNextPage.onClick.Add(new EventDelegate(OnBtnNextPageClick));
    }

    void Start()
    {
        // A default is chosen only when no level was set before Start, so a JumpToVIPModel call
        // made earlier keeps its level. VIP 0 starts on page 1.
        if (nowDisplayVIP == 0)
        {
            if (CData.playerInfo.nVip > 0)
                nowDisplayVIP = CData.playerInfo.nVip;
            else
                nowDisplayVIP = 1;
        }

        UpdataVIPInfo();
    }

    public void UpdateDisplay()
    {
        UpdataVIPInfo();
    }

    private void OnBtnPrevPageClick()
    {
        // There is no bounds check here. UpdataVIPInfo hides each button when no config exists in
        // that direction.
        nowDisplayVIP--;
        UpdataVIPInfo();
    }

    private void OnBtnNextPageClick()
    {
        nowDisplayVIP++;
        UpdataVIPInfo();
    }

    public void JumpToVIPModel(int nVIPLevel)
    {
        nowDisplayVIP = nVIPLevel;
        UpdataVIPInfo();
    }

    private void UpdataVIPInfo()
    {
        CVIPUnitConfig VIPCfg = CConfig.VIP.GetVIPConfig(nowDisplayVIP);
        CVIPUnitConfig VIPCfgPrev = CConfig.VIP.GetVIPConfig(nowDisplayVIP - 1);
        CVIPUnitConfig VIPCfgNext = CConfig.VIP.GetVIPConfig(nowDisplayVIP + 1);

        // Prev is hidden when the previous config is missing or is level 0, so page 1 is the
        // lowest page the button reaches.
        if (VIPCfgPrev != null && VIPCfgPrev.nLevel > 0)
            btnPrevPage.gameObject.SetActive(true);
        else
            btnPrevPage.gameObject.SetActive(false);

        if (VIPCfgNext != null)
            btnNextPage.gameObject.SetActive(true);
        else
            btnNextPage.gameObject.SetActive(false);

        // With no config for the current level, the text and gift cards keep their old content;
        // only the nav buttons above change.
        if (VIPCfg != null)
        {
            //========== 等级相关 ==========//
            txtVIPLevel.text = VIPCfg.nLevel.ToString();

            //========== 描述列表 ==========//
            infoScrollView.ResetPosition();

            List<string> descList = VIPCfg.GetDescList();
            Vector3 vStartPos = infoCell.transform.localPosition;
            float nOffsetY = vStartPos.y;

            // Rows stack downward by measured height, e.g. heights 25 and 30 place rows at y, y -
            // 25 and y - 55. Null or empty entries are hidden, reset to the template position and
            // skipped without moving the offset.
            for (int i = 0; i < infoList.Count; i++)
            {
                if (i < descList.Count && descList[i] != null && descList[i].Length > 0)
                {
                    infoList[i].transform.localPosition = new Vector3(vStartPos.x, nOffsetY, vStartPos.z);
                    infoList[i].gameObject.SetActive(true);

                    // The text is set before objHeight is read so the offset uses the height of
                    // the new text.
                    infoList[i].SetData(descList[i]);

                    nOffsetY -= (infoList[i].objHeight);
                }
                else
                {
                    infoList[i].gameObject.SetActive(false);
                    infoList[i].transform.localPosition = vStartPos;
                }
            }

            //========== 道具和礼包相关 ==========//
            vipShopItem.SetData(nowDisplayVIP, CConfig.ShopItem.GetVIPShopItem(nowDisplayVIP));

            vipFreeGift.SetData(nowDisplayVIP);
        }
    }
}
