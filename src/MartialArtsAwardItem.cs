using UnityEngine;
using System.Collections.Generic;
using Network;

/// <summary>
/// 这个界面是指每个物品项，由4个物品信息组成
/// </summary>
public class MartialArtsAwardItem : MonoBehaviour 
{

    //think: 排名名字字段1-1
    UILabel titleLabel;
    //think: 排名字段1-1
    UILabel rankLabel;
    //think: 排名名字字段
    UILabel titleLabel2;
    //think: 排名字段
    UILabel rankLabel2;
    //think: 道具信息列表
    List<ItemIconObject> m_lstAwardItem = new List<ItemIconObject>();

	void Awake () {
        titleLabel = transform.FindChild("titleLabel").GetComponent<UILabel>();
        rankLabel = transform.FindChild("rankLabel").GetComponent<UILabel>();
        titleLabel2 = transform.FindChild("titleLabel2").GetComponent<UILabel>();
        rankLabel2 = transform.FindChild("rankLabel2").GetComponent<UILabel>();

        // think: 最多4个物品信息列表
        for(int i = 1; i <= 4; i++)
        {
            string strTemp = "UIItemIcon_" + i.ToString();
            ItemIconObject tempItem = transform.FindChild(strTemp).GetComponent<ItemIconObject>();
            tempItem.gameObject.SetActive(false);
            m_lstAwardItem.Add(tempItem);
        }
	}
	
    /// <summary>
    /// Labels that a previous config turned off are turned back on here, so an item reused for
    /// another config gets the layout for that config.
    /// </summary>
    public void SetAwardInfo(CAwardUnitConfig config)
    {
        if (config == null)
        {
            return;
        }

        //think: 默认显示描述1，这个要与描述2排斥显示
        titleLabel2.gameObject.SetActive(false);
        rankLabel2.gameObject.SetActive(false);
        titleLabel.gameObject.SetActive(true);
        rankLabel.gameObject.SetActive(true);
        
        //think: 取得奖励发放的排名结束数
        int nFront = config.data1 % 10000;
        //think: 取得奖励发放的排名开始数
        int nBehind = config.data1 / 10000;
        //think: 如果是相等的话，则进来了以后是显示一个排名，否则是开始到结束的排名
        if (nFront == nBehind)
        {
            rankLabel.text = nBehind.ToString();
        }
        else
        {
            rankLabel.text = nBehind.ToString() + "-" + nFront.ToString();
            //think: 美术要求的排版
            titleLabel.spacingX = (int)rankLabel.width;
        }

        // A start of 0 switches to the second label pair, which shows only the end value.
        if (nBehind == 0)
        {
            rankLabel.gameObject.SetActive(false);
            titleLabel.gameObject.SetActive(false);

            titleLabel2.gameObject.SetActive(true);
            rankLabel2.gameObject.SetActive(true);
            rankLabel2.text = nFront.ToString();
        }
        //think: 设置这个等级发放的道具奖励信息列表
        List<AwardInfo> lstAward = config.GetAwardList();
        // At most 4 awards are shown; any extra ones are dropped. Slots beyond the list are
        // hidden again.
        int nCount = m_lstAwardItem.Count < lstAward.Count ? m_lstAwardItem.Count : lstAward.Count;
        for (int i = 0; i < nCount; i++)
        {
            m_lstAwardItem[i].gameObject.SetActive(true);
            m_lstAwardItem[i].SetData(lstAward[i].awardTypeID, 0, lstAward[i].awardValue);
        }
        for (int i = nCount; i < m_lstAwardItem.Count; i++)
        {
            m_lstAwardItem[i].gameObject.SetActive(false);
        }
    }
}
