/*
 * Shows one item in a ten-draw slot, plays the shrink-in animation and a sound on reveal, and
 * opens the item tips on click.
 */
using UnityEngine;

public class LotteryGeneralPanelTenItem : MonoBehaviour
{
    private ItemIconObject m_scriptItemIcon;
    private ExDragButton m_exdragBtn;
    private int m_iItemTypeID;

    private Vector3 vScalueInit = new Vector3(2f, 2f, 2f);

    private void Awake()
    {
        this.m_scriptItemIcon = base.transform.GetComponent<ItemIconObject>();
        this.m_exdragBtn = base.transform.GetComponent<ExDragButton>();
        // The click handler sits on this object, so a click anywhere on the item widget opens the
        // tips.
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
    }

    public void SetData(int iIndex, int iItemTypeID, int iItemCount)
    {
        CItemTypeUnitConfig itemTypeByID = CConfig.ItemType.GetItemTypeByID(iItemTypeID);
        this.m_scriptItemIcon.SetData(iItemTypeID, 0L, iItemCount, false, false, 0, false, false);
        // OnClickItem uses this stored type ID and always asks the tips for count 1, whatever
        // count was shown.
        this.m_iItemTypeID = iItemTypeID;
    }

    public void ShowAction()
    {
        // Uses the same animation as the general slot: scale goes from 2 to 1 over 0.16 seconds,
        // and ResetToBeginning lets it replay.
        base.transform.localScale = this.vScalueInit;
        TweenScale tweenScale = base.gameObject.GetComponent<TweenScale>();
        if (tweenScale == null)
        {
            tweenScale = base.gameObject.AddComponent<TweenScale>();
        }
        tweenScale.from = this.vScalueInit;
        tweenScale.to = Vector3.one;
        tweenScale.duration = 0.16f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        CSoundManager.singleton.PlayDuplicateStarEffect();
    }

    private void ShowActionEnd()
    {
    }

    private void OnClickItem(GameObject go)
    {
        this.m_exdragBtn.SetTipsData(0L, this.m_iItemTypeID, 1, false, true, 0, -1, 0);
    }
}
