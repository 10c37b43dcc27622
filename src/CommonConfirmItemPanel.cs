/*
 * Award popup whose content is filled when the UI manager reports that this panel has loaded. It
 * copies the dialog title and text from CGlobalData and merges CGlobalData.listAward into a local
 * list. It then clones a hidden template icon under the scroll view once for each entry. Listed
 * currency-like types and ordinary items have their amounts summed into one entry per type, while
 * items of certain page types are expanded into one entry per unit. OK destroys the panel, and the
 * event registered in Awake is removed in OnDestroy.
 */
using System;
using UnityEngine;
using Network;

public class CommonConfirmItemPanel : MonoBehaviour
{
	private GameObject objPanelMain;
    UILabel uiLabelTitle;
    UILabel uiLabelContent;
    UIScrollView m_scrollviewParent;
    ItemIconObject m_scriptItem;

    /// <summary>
    /// Starting x offsets for rows of one, two, and three or more icons; fewer icons start further
    /// right.
    /// </summary>
    System.Collections.Generic.List<float> posx_list = new System.Collections.Generic.List<float>();

    System.Collections.Generic.List<AwardInfo> listAward = new System.Collections.Generic.List<AwardInfo>();

	void Awake()
	{
        objPanelMain = transform.FindChild("PanelMain").gameObject;
        uiLabelTitle = objPanelMain.transform.FindChild("title").GetComponent<UILabel>();
        uiLabelContent = objPanelMain.transform.FindChild("content").GetComponent<UILabel>();
        ExButton btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));

        Transform parentSprcontent = objPanelMain.transform.FindChild("sprcontent");
        m_scrollviewParent = parentSprcontent.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_scriptItem = parentSprcontent.FindChild("Item").GetComponent<ItemIconObject>();
		// Content is filled only when LoadUIComplete fires, not in Awake, so CGlobalData must be
		// filled before the panel is loaded.
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);

        posx_list.Add(4f);
        posx_list.Add(-53f);
        posx_list.Add(-95f);
        m_scriptItem.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
	}

	private void OnClickOK()
	{
        CloseUI();
	}

	private object OnLoadUIComplete(params object[] objs)
	{
		int nID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nID != CUIIDDefine.UI_COMMON_CONFIRM_ITEM_PANEL_ID)
		{
			return null;
		}
		UpdateUI();
		
		return null;
	}

	private void UpdateUI()
    {
        uiLabelTitle.text = CGlobalData.strDialogTitle;
        uiLabelContent.text = CGlobalData.strDialogInfo;

        DealItemList();

        int count = listAward.Count;

        if (count == 0)
        {
            return;
        }

        // The index count-1 picks the start offset, and any count above three uses the last one.
        float x = 0;
        if (count <= 3)
        {
            x = posx_list[count - 1];
        }
        else
        {
            x = posx_list[posx_list.Count - 1];
        }

        // Icons are spaced 100 units apart from x. For example, three awards start at x=-95,
        // giving positions -95, 5 and 105; more than three also start at -95 and continue to the
        // right.
        for (int i = 0; i < count; ++i)
        {
            // A zero type ID is skipped, but i still advances, so its slot at x + i*100 stays
            // empty.
            if (listAward[i].awardTypeID == 0)
            {
                continue;
            }

            // The template is kept inactive, so each clone has to be activated explicitly.
            GameObject obj = NGUITools.AddChild(m_scrollviewParent.gameObject, m_scriptItem.gameObject);
            if (null != obj)
            {
                obj.SetActive(true);
                obj.transform.localPosition = new Vector3(x + i*100, 35, 0);                
                obj.GetComponent<ItemIconObject>().SetData(listAward[i].awardTypeID, 0, listAward[i].awardValue, false, false);
            }
        }
	}

    private void DealItemList()
    {
        // Cleared on every load so that a reload does not pile up entries from an earlier showing.
        listAward.Clear();
        for (int i = 0; i < CGlobalData.listAward.Count; ++i)
        {
            int awardID = CGlobalData.listAward[i].awardTypeID;

            switch (awardID)
            {
                case 1://金币
                case 2://元宝
                case 3://声望值
                case 4://抵用券
                case 5://宫贡值      
                case 6://经验值
                case 8://门派建设度
                case 9://军团建设度
                case 10://剧情副本积分
                case 11://精英副本积分
                case 13://屠魔副本积分
                case 14://天庭副本积分
                case 15://洗髓点
                case 16://灵玉行 
                case 17://将魂
                case 18://活动副本积分
                case 19://角斗副本积分
                case 20://百骑副本积分
                case 21://青龙副本积分
                case 22:
                case 999:
                    {
                        // Linear search for an entry of the same type; if j reaches Count, none
                        // was found and the award is appended.
                        int j = 0;
                        for (; j < listAward.Count; j++)
                        {
                            if (listAward[j].awardTypeID == awardID)
                            {
                                // Entries are the AwardInfo objects from CGlobalData.listAward
                                // themselves, since a list element can only be modified in place
                                // if it is a class. Adding to awardValue here therefore also
                                // changes that object in the global list.
                                listAward[j].awardValue += CGlobalData.listAward[i].awardValue;
                                break;
                            }
                        }

                        if (j == listAward.Count)
                        {
                            listAward.Add(CGlobalData.listAward[i]);
                        }
                    }
                    break;                
                default:
                    {
                        // Award IDs outside the fixed case list are looked up as item types; an ID
                        // with no config is dropped.
                        CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(awardID);
                        if (itemConfig != null)
                        {
                            if (itemConfig.nPageType == 1//装备
                                || itemConfig.nPageType == 17//令牌
                                || itemConfig.nPageType == 18) //天赋
                            {
                                // For these page types awardValue is used as a count. A value of 3
                                // adds the same object three times, so three icons are spawned.
                                for (int j = 0; j < CGlobalData.listAward[i].awardValue; j++)
                                {
                                    listAward.Add(CGlobalData.listAward[i]);
                                }
                            }
                            else
                            {
                                // Other item types are merged by type, in the same way as the
                                // currency-like cases above.
                                int j = 0;
                                for (; j < listAward.Count; j++)
                                {
                                    if (listAward[j].awardTypeID == awardID)
                                    {
                                        listAward[j].awardValue += CGlobalData.listAward[i].awardValue;
                                        break;
                                    }
                                }

                                if (j == listAward.Count)
                                {
                                    listAward.Add(CGlobalData.listAward[i]);
                                }
                            }                            
                        }                       
                    }break;
            }
        }
    }

	/// <summary>
	/// Destroys the panel through the UI manager instead of popping it from the panel stack.
	/// </summary>
	private void CloseUI()
	{
        CUIManager.singleton.DestroyUI(gameObject,false);
	}
}
