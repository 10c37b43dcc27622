/*
 * Wraps one ten-draw slot. Setting data fills the child Item and hides it, so the slot stays empty
 * until ShowEffect activates it and plays its scale-in.
 */
using UnityEngine;
/// <summary>
/// 抽装备界面的十连抽奖励：一个物品跟一个背景
/// </summary>
public class LotteryEquipPanelTenResult : MonoBehaviour
{
    LotteryEquipPanelTenItem m_scriptLotteryResultItem;

    private void Awake()
    {
        m_scriptLotteryResultItem = transform.FindChild("Item").GetComponent<LotteryEquipPanelTenItem>();
    }

    public void SetItemData(int iIndex, int iItemType, int iNum)
    {
        m_scriptLotteryResultItem.SetData(iIndex, iItemType, iNum);
        m_scriptLotteryResultItem.gameObject.SetActive(false);
    }

    public void SetExceptionData(int iIndex)
    {
        // Placeholder data: item type 0 with count 0.
        m_scriptLotteryResultItem.SetData(iIndex, 0, 0);
        m_scriptLotteryResultItem.gameObject.SetActive(false);
    }

    public void ShowEffect()
    {
        m_scriptLotteryResultItem.gameObject.SetActive(true);
        m_scriptLotteryResultItem.ShowAction();
    }
}
