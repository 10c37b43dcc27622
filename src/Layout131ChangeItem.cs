/*
 * Shows one exchange entry: the reward icon, up to three required materials with bag count against
 * need, and the remaining exchange count. It also turns the exchange button on or off from those
 * values. UpdateUI reads the reward config, the linked task template, the player's task progress
 * and the bag, and leaves the task ID and remaining count in fields. OnBtnChange then acts on
 * those fields, so it reflects the latest UpdateUI call. Awake must run first, since it finds
 * every child widget by name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 131物品兑换
/// </summary>
public class Layout131ChangeItem : MonoBehaviour
{
    private UILabel m_labelAmount;                       //可以兑换的次数
    private ExButton m_btnChange;                        //兑换按钮
    private ItemIconObject m_awardItem;                  //兑换物品icon
    private UILabel m_labelItem1;                        //物品1数据
    private UILabel m_labelItem2;                        //物品2数据
    private UILabel m_labelItem3;                        //物品3数据

    private int m_nActiveID;
    private long m_lTaskID;

    /// <summary>
    /// Index 0, 1 and 2 hold the icons for the task template's material pairs nData1/nData2,
    /// nData3/nData4 and nData5/nData6.
    /// </summary>
    private List<ItemIconObject> m_lstItem = new List<ItemIconObject>();      //消耗物品的ICON信息
    /// <summary>
    /// Remaining exchanges, computed in UpdateUI as the template's nData7 minus the task's nData1
    /// and clamped at 0; a zero here picks which tip the gray button shows.
    /// </summary>
    private int m_nLeftTime;                                                  //剩余兑换时间

    void Awake()
    {
        m_labelAmount = transform.FindChild("Amount").GetComponent<UILabel>();
        m_btnChange = transform.FindChild("btnAward").GetComponent<ExButton>();
        m_btnChange.onClick.Add(new EventDelegate(OnBtnChange));
        m_awardItem = transform.FindChild("ItemPrefab").GetComponent<ItemIconObject>();
        // Picks up ItemPrefab1 to ItemPrefab3 in order, so a slot's list position is its material
        // slot number minus one.
        for (int i = 1; i < 4; i++)
        {
            ItemIconObject item = transform.FindChild("ItemPrefab" + i.ToString()).GetComponent<ItemIconObject>();
            m_lstItem.Add(item);
        }
        m_labelItem1 = transform.FindChild("Item1Amount").GetComponent<UILabel>();
        m_labelItem2 = transform.FindChild("Item2Amount").GetComponent<UILabel>();
        m_labelItem3 = transform.FindChild("Item3Amount").GetComponent<UILabel>();
    }

    private void OnBtnChange()
    {
        // The gray state is decided in UpdateUI; only an active button sends the completion query,
        // using the task ID from the last UpdateUI call, which stays 0 if no task record was ever
        // found.
        if (!m_btnChange.isGrayModel)
        {
            CData.taskData.CompleteTaskQuery(m_lTaskID);
        }
        else
        {
            // A gray button with no exchanges left shows the out-of-times tip; otherwise the gray
            // state came from missing materials.
            if (m_nLeftTime == 0)
            {
                CUIPanelContral.ShowTipByKey("collect_activity_times_empty");
            }
            else
            {
                CUIPanelContral.ShowTipByKey("collect_activity_key_lost");
            }
                      
        }
    }

    public void UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {
        Utils.SetActiveSafety(gameObject, true);
        // Running minimum of how many times the bag covers each configured material; it stays 0
        // when awardConfig or the task template is missing, which keeps the button gray.
        int amount = 0;
        if (awardConfig != null)
        {
            //显示可兑换物品信息
            m_awardItem.SetData(awardConfig.award0, 0, awardConfig.awardValue0);
            CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(awardConfig.data0);
            if (taskConfig != null)
            {
                // Starts from the full count in nData7; if the player has a task record, its
                // nData1 is subtracted below, e.g. nData7 of 5 and nData1 of 2 leave 3.
                m_nLeftTime = taskConfig.nData7;
                CTaskUnitData taskData = CData.taskData.GetTaskBynTaskTemplateID(taskConfig.nID);
                if (taskData != null)
                {
                    m_lTaskID = taskData.taskID;
                    m_nLeftTime = taskConfig.nData7-taskData.nData1;
                    if (m_nLeftTime < 0)
                    {
                        m_nLeftTime = 0;
                    }
                }
                // A slot is shown only when both the item type and the needed amount are nonzero;
                // otherwise its icon is hidden and its label cleared.
                if (taskConfig.nData1 != 0 && taskConfig.nData2 != 0)
                {
                    Utils.SetActiveSafety(m_lstItem[0].gameObject, true);
                    m_lstItem[0].SetData(taskConfig.nData1, 0, taskConfig.nData2);
                    int nBagItemAmount = CData.item.GetAmountByTypeID(taskConfig.nData1);
                    // This progress text is replaced by the colored text below, since the needed
                    // amount is already known to be nonzero here.
                    m_labelItem1.text = CConfig.CString.FormatStr("common_process", nBagItemAmount, taskConfig.nData2);

                    string strItemAmount = string.Empty;
                    if (taskConfig.nData2 != 0)
                    {
                        // Integer division gives the whole exchanges this material covers: 7 in
                        // the bag with 3 needed gives 2.
                        amount = nBagItemAmount / taskConfig.nData2;
                        // The bag count is wrapped in one color tag when at least one exchange is
                        // covered and in another when none is.
                        if (amount > 0)
                        {
                            strItemAmount = "[a2ff00]" + nBagItemAmount.ToString() + "[-]";
                            m_labelItem1.text = "[5fd1ff]" + CConfig.CString.FormatStr("map_event_hearsay_title_time", strItemAmount, taskConfig.nData2);
                        }
                        else
                        {
                            strItemAmount = "[ff3131]" + nBagItemAmount.ToString() + "[-]";
                            m_labelItem1.text = "[5fd1ff]" + CConfig.CString.FormatStr("map_event_hearsay_title_time", strItemAmount, taskConfig.nData2);
                        }
                    }
                }
                else
                {
                    Utils.SetActiveSafety(m_lstItem[0].gameObject, false);
                    m_labelItem1.text = string.Empty;
                }
                if (taskConfig.nData3 != 0 && taskConfig.nData4 != 0)
                {
                    Utils.SetActiveSafety(m_lstItem[1].gameObject, true);
                    m_lstItem[1].SetData(taskConfig.nData3, 0, taskConfig.nData4);
                    int nBagItemAmount = CData.item.GetAmountByTypeID(taskConfig.nData3);
                    string strItemAmount = string.Empty;
                    if (taskConfig.nData4 != 0)
                    {
                        // Keeps the smaller of this material's coverage and the running value,
                        // e.g. 5 in the bag with 4 needed gives 1, and min(2, 1) is 1; the color
                        // below follows this running minimum, so a shortfall in an earlier
                        // material also colors this label.
                        amount = (nBagItemAmount / taskConfig.nData4) < amount ? (nBagItemAmount / taskConfig.nData4) : amount;

                        if(amount > 0)
                        {
                            strItemAmount = "[a2ff00]" + nBagItemAmount.ToString() + "[-]";
                            m_labelItem2.text = "[5fd1ff]" +CConfig.CString.FormatStr("map_event_hearsay_title_time",strItemAmount ,taskConfig.nData4);
                        }
                        else
                        {
                            strItemAmount = "[ff3131]" + nBagItemAmount.ToString() + "[-]";
                            m_labelItem2.text = "[5fd1ff]" + CConfig.CString.FormatStr("map_event_hearsay_title_time", strItemAmount, taskConfig.nData4);
                        }
                    }      
                }
                else
                {
                    Utils.SetActiveSafety(m_lstItem[1].gameObject, false);
                    m_labelItem2.text = string.Empty;
                }

                if (taskConfig.nData5 != 0 && taskConfig.nData6 != 0)
                {
                    Utils.SetActiveSafety(m_lstItem[2].gameObject, true);
                    m_lstItem[2].SetData(taskConfig.nData5, 0, taskConfig.nData6);
                    int nBagItemAmount = CData.item.GetAmountByTypeID(taskConfig.nData5);

                    string strItemAmount = string.Empty;
                    if (taskConfig.nData6 != 0)
                    {
                        amount = (nBagItemAmount / taskConfig.nData6) < amount ? (nBagItemAmount / taskConfig.nData6) : amount;

                        if(amount > 0)
                        {
                            strItemAmount = "[a2ff00]" + nBagItemAmount.ToString() + "[-]";
                            m_labelItem3.text = "[5fd1ff]" + CConfig.CString.FormatStr("map_event_hearsay_title_time", strItemAmount, taskConfig.nData6);
                        }
                        else
                        {
                            strItemAmount = "[ff3131]" + nBagItemAmount.ToString() + "[-]";
                            m_labelItem3.text = "[5fd1ff]" + CConfig.CString.FormatStr("map_event_hearsay_title_time", strItemAmount, taskConfig.nData6);
                        }
                    }                    
                }
                else
                {
                    Utils.SetActiveSafety(m_lstItem[2].gameObject, false);
                    m_labelItem3.text = string.Empty;
                }                
            }
        }

        if (activityType != null)
        {
            m_nActiveID = activityType.nActivityType;
        }
        // The button is active only when the materials cover at least one exchange and exchanges
        // remain; when awardConfig is null, m_nLeftTime keeps its value from an earlier call.
        if (amount > 0 && m_nLeftTime>0)
        {
            m_btnChange.isGrayModel = false;
        }
        else
        {
            m_btnChange.isGrayModel = true;
        }
        m_labelAmount.text = m_nLeftTime.ToString();
    }
}
