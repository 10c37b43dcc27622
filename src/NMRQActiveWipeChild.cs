/*
 * Drives one row of the sweep result list, which shows either a numbered wave with up to six award
 * icons or a finish banner. The parent panel fills the row with SetAwardInfo or SetFinishInfo. It
 * then either calls OnFinishTp directly or moves the row with TwChangeChildPos, whose tween calls
 * OnFinishTp on completion to pop in the finish label with a scale and fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class NMRQActiveWipeChild : MonoBehaviour
{
    /// <summary>
    /// Number of icon slots found under Award; merged awards beyond this count are not shown.
    /// </summary>
    const int MAX_AWARD_AMOUNT = 6;
    private UILabel m_labelIndex = null;
    private GameObject m_goFinish = null;
    private GameObject m_goProcess = null;
    /// <summary>
    /// Slots are named UIItemIcon0 to UIItemIcon5 and filled in order.
    /// </summary>
    ItemIconObject[] m_listAward = new ItemIconObject[MAX_AWARD_AMOUNT];
    TweenPosition m_tpChild = null;
    TweenScale m_tsFinish = null;
    TweenAlpha m_taFinish = null;
    GameObject m_goNoItemLabel = null;
    /// <summary>
    /// Looks up parts by fixed child paths. The row's TweenPosition is disabled so it does not play
    /// until TwChangeChildPos starts it.
    /// </summary>
    private void Awake()
    {
        m_goFinish = transform.FindChild("Finish").gameObject;
        m_goProcess = transform.FindChild("Process").gameObject;
        m_labelIndex = m_goProcess.transform.FindChild("Index/IndexLabel").GetComponent<UILabel>();
        Transform goAward = m_goProcess.transform.FindChild("Award");
        for (int i = 0; i < MAX_AWARD_AMOUNT; i++)
        {
            m_listAward[i] = goAward.FindChild("UIItemIcon" + i.ToString()).GetComponent<ItemIconObject>();
        }
        m_goNoItemLabel = goAward.FindChild("NoItemLabel").gameObject;
        m_tpChild = transform.GetComponent<TweenPosition>();
        m_tpChild.enabled = false;
        Transform goFinish = transform.FindChild("FinishLabel");
        m_tsFinish = goFinish.GetComponent<TweenScale>();
        m_taFinish = goFinish.GetComponent<TweenAlpha>();
        NGUITools.RegisterUIEffect(m_goFinish.transform.FindChild("UI_SaoDangWangCheng").gameObject);
    }

    private void OnDestroy()
    {
    }
    /// <summary>
    /// Merges all prize entries of the batch into display entries. Experience and money each become
    /// their own entry; item types at or above AWARD_TYPE_ITEM_BEGIN are added to an earlier entry
    /// of the same type when stackable; other types are dropped. For example, stackable amounts 3
    /// and 2 of one type give one icon of 5, while two money entries give two icons.
    /// </summary>
    public void SetAwardInfo(int nIndex,  List<CAwardPrizeData> awardList )
    {
        m_goProcess.SetActive(true);
        m_goFinish.SetActive(false);
        m_tsFinish.gameObject.SetActive(false);

        List<CAwardItemDataSub> listAward = new List<CAwardItemDataSub>();
        foreach (CAwardPrizeData data in awardList)
        {
            foreach (CAwardPrizeDataSub sub in data.lstAwardPrize)
            {
                switch (sub.nPrizeType)
                {
                    case (int)CAwardPrizeDataType.eAWARD_PRIZE_EXP:
                    case (int)CAwardPrizeDataType.eAWARD_PRIZE_MONEY:
                        {
                            CAwardItemDataSub temp = new CAwardItemDataSub();
                            temp.nItemTypeID = sub.nPrizeType;
                            temp.nAmount = sub.nAmount;
                            listAward.Add(temp);
                        }
                        break;
                    default:
                        if (sub.nPrizeType >= CommonDefine.AWARD_TYPE_ITEM_BEGIN)
                        {
                            //add a item
                            bool isAdded = false;
                            if (CConfig.ItemType.IsCanStack(sub.nPrizeType))
                            {
                                foreach (CAwardItemDataSub tempItem in listAward)
                                {
                                    if (tempItem.nItemTypeID == sub.nPrizeType)
                                    {
                                        //do agg amount
                                        tempItem.nAmount += sub.nAmount;
                                        isAdded = true;
                                        break;
                                    }
                                }
                            }
                            if (!isAdded)
                            {
                                CAwardItemDataSub temp = new CAwardItemDataSub();
                                temp.nItemTypeID = sub.nPrizeType;
                                temp.nAmount = sub.nAmount;
                                listAward.Add(temp);
                            }
                            
                        }
                        break;
                }
            }
        }
        // Wave numbers are shown 1-based, so batch 0 reads as wave 1.
        m_labelIndex.text = CConfig.CString.FormatStr("duplicate_wave_num", (nIndex + 1));
        if (listAward.Count != 0)
        {
            m_goNoItemLabel.SetActive(false);
            int count = 0;
            foreach (CAwardItemDataSub award in listAward)
            {
                // Only the first MAX_AWARD_AMOUNT merged entries get a slot.
                if (count == MAX_AWARD_AMOUNT)
                {
                    break;
                }
                m_listAward[count].gameObject.SetActive(true);
                m_listAward[count++].SetData(award.nItemTypeID, 0, award.nAmount, false, false, 0, false,false);
            }
            // Slots left filled by an earlier, longer batch are hidden.
            for (int i = count; i < MAX_AWARD_AMOUNT; i++)
            {
                m_listAward[i].gameObject.SetActive(false);
            }
        }
        else
        {
            // An empty batch shows the no-item label with all icons hidden.
            m_goNoItemLabel.SetActive(true);
            for (int i = 0; i < MAX_AWARD_AMOUNT; i++)
            {
                m_listAward[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Swaps the row to the finish state; FinishLabel is active only here, so the OnFinishTp tweens
    /// show on this row alone.
    /// </summary>
    public void SetFinishInfo()
    {
        m_goProcess.SetActive(false);
        m_goFinish.SetActive(true);
        m_tsFinish.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clearing onFinished before adding keeps a reused row from collecting one OnFinishTp callback
    /// per move; ResetToBeginning rewinds so each call plays from vecFrom.
    /// </summary>
    public void TwChangeChildPos(Vector3 vecFrom,Vector3 vecTo,float nDurationTime)
    {
        if (null != m_tpChild)
        {
            m_tpChild.from = vecFrom;
            m_tpChild.to = vecTo;
            m_tpChild.duration = nDurationTime;
            m_tpChild.onFinished.Clear();
            m_tpChild.onFinished.Add(new EventDelegate(OnFinishTp));
            m_tpChild.ResetToBeginning();
            m_tpChild.PlayForward();
            
        }
            
    }
    /// <summary>
    /// Acts only while the row is active. It restarts FinishLabel growing from scale 1.5 to 1 while
    /// fading from alpha 0 to 1, both over 0.35 seconds.
    /// </summary>
    public void OnFinishTp()
    {
        if (m_tpChild.gameObject.activeSelf)
        {
            m_tsFinish.from = new Vector3(1.5f, 1.5f, 1.5f);
            m_tsFinish.to = new Vector3(1, 1, 1);
            m_tsFinish.duration = 0.35f;
            m_tsFinish.ResetToBeginning();
            m_tsFinish.PlayForward();
            m_taFinish.from = 0;
            m_taFinish.to = 1;
            m_taFinish.duration = 0.35f;
            m_taFinish.ResetToBeginning();
            m_taFinish.PlayForward();
        }
    }
}
