/*
 * Shows one ten-draw reward icon. SetData fills it and shows the highlight child only for items
 * whose config page type is 1. ShowAction plays a scale-in from double size with a sound. A click
 * opens tips for the stored type ID.
 */
using UnityEngine;
/// <summary>
/// 抽装备界面的十连抽奖励
/// </summary>
public class LotteryEquipPanelTenItem : MonoBehaviour
{
    private ItemIconObject m_scriptItemIcon;
    private ExDragButton m_exdragBtn;
    int m_iItemTypeID;
    GameObject m_goEffect;
    /// <summary>
    /// Starting scale of the reveal tween, shrinking to Vector3.one.
    /// </summary>
    Vector3 vScalueInit = new Vector3(2, 2, 2);

    private void Awake()
    {
        m_scriptItemIcon = transform.GetComponent<ItemIconObject>();
        m_exdragBtn = transform.GetComponent<ExDragButton>();
         m_goEffect = transform.FindChild("UI_HuoDeYingXiong").gameObject;

        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    public void SetData(int iIndex, int iItemTypeID, int iItemCount)
    {
       CItemTypeUnitConfig pConfig = CConfig.ItemType.GetItemTypeByID(iItemTypeID);
       // With no config for the ID, the icon is hidden and the earlier type ID and effect state
       // stay as they were.
       if(pConfig == null)
       {
           m_scriptItemIcon.gameObject.SetActive(false);
           return;
       }

        m_scriptItemIcon.SetData(iItemTypeID, 0, iItemCount, false);
        m_iItemTypeID = iItemTypeID;

        if (pConfig.nPageType == 1)
        {
            m_goEffect.SetActive(true);
        }
        else
        {
            m_goEffect.SetActive(false);
        }
    }

    public void ShowAction()
    {
        transform.localScale = this.vScalueInit;
        TweenScale scale = gameObject.GetComponent<TweenScale>();
        // The old tween is destroyed so each call restarts from double size instead of adding a
        // second TweenScale.
        if (null != scale)
        {
            Destroy(scale);
        }

        scale = gameObject.AddComponent<TweenScale>();
        scale.from = vScalueInit;
        scale.to = Vector3.one;
     
        scale.duration = 0.16f;
        scale.ignoreTimeScale = false;
        scale.onFinished.Clear();
        scale.ResetToBeginning();
        scale.PlayForward();
        CSoundManager.singleton.PlayDuplicateStarEffect();

        Invoke("ShowActionEnd", 0.3f);
    }
 
    void ShowActionEnd()
    { 
    }

    private void OnClickItem(GameObject go)
    {
        m_exdragBtn.SetTipsData(0, m_iItemTypeID, 1, false);
    }

}
