/*
 * Lets the player select any of three boss buffs, found under BuffBaoJi, BuffAtk and BuffAtkSpeed,
 * and buy them in one request. Each click toggles that slot's tick and adds or subtracts the
 * per-buff cost in m_iCost, and the buy button sends a bitmask of owned plus ticked slots.
 * InitBossBuff, called by BossPanel and by this script's own QueryRoleBossBuff handler, rebuilds
 * all slots and clears the selection. Buff clicks read m_nLeftTimes and the buy button reads the
 * shared m_iRoleBossBuff mask.
 */
using UnityEngine;

public class BossPanelBuff : MonoBehaviour
{
    /// <summary>
    /// Slot i uses the same index in every array and bit i of the buff mask.
    /// </summary>
    private const int ADD_ATTR_MAX_COUNT = 3;
    private UILabel[] m_listAddAttr = new UILabel[ADD_ATTR_MAX_COUNT];

    private GameObject[] m_listBuyGo = new GameObject[ADD_ATTR_MAX_COUNT];
    private GameObject[] m_listBuyTickGo = new GameObject[ADD_ATTR_MAX_COUNT];
    private GameObject[] m_listHaveBuyGo = new GameObject[ADD_ATTR_MAX_COUNT];

    private UILabel m_labelTotalCost;
    /// <summary>
    /// Total cost of the ticked but unbought buffs; InitBossBuff resets it to 0.
    /// </summary>
    private int m_iCost;
    private ExDragButton m_exdragBtnBuyBuff;

    /// <summary>
    /// Remaining fight count, set by BossPanel.GetLeftFightTimes; while it is zero, buff slots
    /// cannot be ticked.
    /// </summary>
    public int m_nLeftTimes { get; set; }

    void Awake()
    {
        // 暴击
        Transform bjGo = transform.FindChild("BuffBaoJi");
        m_listAddAttr[0] = bjGo.FindChild("AddAttrLabel").GetComponent<UILabel>();
        m_listBuyGo[0] = bjGo.FindChild("Buy").gameObject;
        m_listBuyTickGo[0] = m_listBuyGo[0].transform.FindChild("Tick").gameObject;
        m_listHaveBuyGo[0] = bjGo.FindChild("HaveBuyLabel").gameObject;
        // 攻击
        Transform gjGo = transform.FindChild("BuffAtk");
        m_listAddAttr[1] = gjGo.FindChild("AddAttrLabel").GetComponent<UILabel>();
        m_listBuyGo[1] = gjGo.FindChild("Buy").gameObject;
        m_listBuyTickGo[1] = m_listBuyGo[1].transform.FindChild("Tick").gameObject;
        m_listHaveBuyGo[1] = gjGo.FindChild("HaveBuyLabel").gameObject;
        // 攻速
        Transform gsGo = transform.FindChild("BuffAtkSpeed");
        m_listAddAttr[2] = gsGo.FindChild("AddAttrLabel").GetComponent<UILabel>();
        m_listBuyGo[2] = gsGo.FindChild("Buy").gameObject;
        m_listBuyTickGo[2] = m_listBuyGo[2].transform.FindChild("Tick").gameObject;
        m_listHaveBuyGo[2] = gsGo.FindChild("HaveBuyLabel").gameObject;

        m_exdragBtnBuyBuff = transform.FindChild("BuyBtn").GetComponent<ExDragButton>();
        m_labelTotalCost = m_exdragBtnBuyBuff.transform.FindChild("Price/CostLabel").GetComponent<UILabel>();
        // Gray until a click leaves at least one unowned slot ticked.
        m_exdragBtnBuyBuff.isGrayModel = true;
        UIEventListener.Get(transform.FindChild("BuyBtn").gameObject).onClick = OnClickBuyBtn;
        UIEventListener.Get(bjGo.gameObject).onClick = OnClickBuyBaoJi;
        UIEventListener.Get(gjGo.gameObject).onClick = OnClickBuyAtk;
        UIEventListener.Get(gsGo.gameObject).onClick = OnClickBuyAtkSpeed;

        // Registered here and removed in OnDestroy.
        EventDispatcher.GameWorld.Regist("QueryRoleBossBuff", UpdateRoleBossBuff);

        m_iCost = 0;
        for (int i = 0; i < ADD_ATTR_MAX_COUNT; i++)
        {
            m_listHaveBuyGo[i].gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("QueryRoleBossBuff", UpdateRoleBossBuff);
    }

    /// <summary>
    /// Bought slots show the HaveBuy label and orange text; the rest show the Buy widget with its
    /// tick cleared and yellow text. The configured bonus values fill the labels.
    /// </summary>
    public void InitBossBuff()
    {
        int bjAttr = 0;
        int atkAttr = 0;
        int atkSpeedAttr = 0;
        bool bjStatus = false;
        bool atkStatus = false;
        bool atkSpeedStatus = false;
        CConfig.Config.GetRoleBossAddAttr(ref bjAttr, ref atkAttr, ref atkSpeedAttr);
        CData.duplicate.GetRoleBossBuffBuyStatus(ref bjStatus, ref atkStatus, ref atkSpeedStatus);

        #region 暴击
        if (bjStatus)
        {
            m_listBuyGo[0].SetActive(false);
            m_listHaveBuyGo[0].SetActive(true);
            m_listAddAttr[0].text = "[ff641f]" + CConfig.CString.FormatStr("fightBossBuffBaoJi", bjAttr) + "[-]";
        }
        else
        {
            m_listHaveBuyGo[0].SetActive(false);
            m_listBuyGo[0].SetActive(true);
            m_listBuyTickGo[0].SetActive(false);
            m_listAddAttr[0].text = "[ffd97d]" + CConfig.CString.FormatStr("fightBossBuffBaoJi", bjAttr) + "[-]";
        }
        #endregion

        #region 攻击
        if (atkStatus)
        {
            m_listBuyGo[1].SetActive(false);
            m_listHaveBuyGo[1].SetActive(true);
            m_listAddAttr[1].text = "[ff641f]" + CConfig.CString.FormatStr("fightBossBuffAtk", atkAttr) + "[-]";
        }
        else
        {
            m_listHaveBuyGo[1].SetActive(false);
            m_listBuyGo[1].SetActive(true);
            m_listBuyTickGo[1].SetActive(false);
            m_listAddAttr[1].text = "[ffd97d]" + CConfig.CString.FormatStr("fightBossBuffAtk", atkAttr) + "[-]";
        }
        #endregion

        #region 攻速
        if (atkSpeedStatus)
        {
            m_listBuyGo[2].SetActive(false);
            m_listHaveBuyGo[2].SetActive(true);
            m_listAddAttr[2].text = "[ff641f]" + CConfig.CString.FormatStr("fightBossBuffAtkSpeed", atkSpeedAttr) + "[-]";
        }
        else
        {
            m_listHaveBuyGo[2].SetActive(false);
            m_listBuyGo[2].SetActive(true);
            m_listBuyTickGo[2].SetActive(false);
            m_listAddAttr[2].text = "[ffd97d]" + CConfig.CString.FormatStr("fightBossBuffAtkSpeed", atkSpeedAttr) + "[-]";
        }
        #endregion


        // Resetting the cost here drops any pending selection, matching the cleared ticks.
        m_iCost = 0;
        m_labelTotalCost.text = m_iCost.ToString();
        // Disabled only when all three buffs are owned; otherwise it stays enabled but gray until
        // something is ticked.
        m_exdragBtnBuyBuff.isEnabled = !(atkSpeedStatus && atkStatus && bjStatus);
        m_exdragBtnBuyBuff.isGrayModel = true;
    }

    /// <summary>
    /// Returns false, meaning not gray, as soon as one slot is ticked whose bit is still clear. For
    /// example, with mask 0b010 and slot 0 ticked, bit 0 is clear, so the result is false.
    /// </summary>
    public bool CheckBuyBtnGrayModel()
    {
        for (int i = 0; i < ADD_ATTR_MAX_COUNT; i++)
        {
            if ((CData.duplicate.m_iRoleBossBuff >> i & 1) == 0 && m_listBuyTickGo[i].activeSelf)
                return false;
        }

        return true;
    }

    #region  界面操作
    private void OnClickBuyBtn(GameObject go)
    {
        // Clicking the gray button shows an error tip, unless all three buffs are already owned,
        // in which case it does nothing.
        if (m_exdragBtnBuyBuff.isGrayModel)
        {
            bool bjStatus = false;
            bool atkStatus = false;
            bool atkSpeedStatus = false;
            CData.duplicate.GetRoleBossBuffBuyStatus(ref bjStatus, ref atkStatus, ref atkSpeedStatus);
            if (bjStatus && atkStatus && atkSpeedStatus)
            {
                return;
            }
            CUIPanelContral.ShowTipByKey("common_buy_buff_error_tips");
            return;
        }

        bool haveBuy = false;
        if (m_iCost > 0)
        {
            // Starts from the owned mask so the request carries the full wanted set. For example,
            // owned 0b001 with slots 1 and 2 ticked sends 0b111.
            int buffFlag = CData.duplicate.m_iRoleBossBuff;
            for (int i = 0; i < ADD_ATTR_MAX_COUNT; i++)
            {
                if (m_listBuyTickGo[i].activeSelf)
                {
                    haveBuy = true;
                    buffFlag |= 1 << i;
                }
            }

            if (haveBuy)
            {
                // Locked against repeat clicks until UpdateRoleBossBuff unlocks it after the
                // reply.
                m_exdragBtnBuyBuff.isLocked = true;
                CData.duplicate.BuyRoleBossBuff(buffFlag);
            }
        }
    }

    private void OnClickBuyBaoJi(GameObject go)
    {
        // Ticking needs an open activity window, a slot that is not yet bought and fights left.
        if (!CheckBossActivity())
        {
            return;
        }

        // 已购买的不能点
        if (m_listHaveBuyGo[0].activeSelf)
            return;

        int iCanFightTimes = m_nLeftTimes;
        if (iCanFightTimes == 0)
            return;

        // 点击状态改成收费状态
        int costPer = CConfig.Config.GetRoleBossBuyBuffCost();

        // The tick state decides the direction. With a cost of 20, ticking two slots gives 40, and
        // unticking one returns it to 20.
        if (m_listBuyTickGo[0].activeSelf)
        {
            m_iCost -= costPer;
        }
        else
        {
            m_iCost += costPer;
        }

        m_listBuyTickGo[0].SetActive(!m_listBuyTickGo[0].activeSelf);

        // Keeps the total from going below zero.
        if (m_iCost <= 0)
        {
            m_iCost = 0;
        }
        m_labelTotalCost.text = m_iCost.ToString();
        m_exdragBtnBuyBuff.isGrayModel = CheckBuyBtnGrayModel();
    }

    /// <summary>
    /// Same toggle as OnClickBuyBaoJi, applied to slot 1.
    /// </summary>
    private void OnClickBuyAtk(GameObject go)
    {
        if (!CheckBossActivity())
        {
            return;
        }

        // 已购买的不能点
        if (m_listHaveBuyGo[1].activeSelf)
            return;

        int iCanFightTimes = m_nLeftTimes;
        if (iCanFightTimes == 0)
            return;

        // 点击状态改成收费状态
        int costPer = CConfig.Config.GetRoleBossBuyBuffCost();

        if (m_listBuyTickGo[1].activeSelf)
        {
            m_iCost -= costPer;
        }
        else
        {
            m_iCost += costPer;
        }

        m_listBuyTickGo[1].SetActive(!m_listBuyTickGo[1].activeSelf);

        if (m_iCost <= 0)
        {
            m_iCost = 0;
        }

        m_labelTotalCost.text = m_iCost.ToString();
        m_exdragBtnBuyBuff.isGrayModel = CheckBuyBtnGrayModel();
    }

    /// <summary>
    /// Same toggle as OnClickBuyBaoJi, applied to slot 2.
    /// </summary>
    private void OnClickBuyAtkSpeed(GameObject go)
    {
        if (!CheckBossActivity())
        {
            return;
        }

        // 已购买的不能点
        if (m_listHaveBuyGo[2].activeSelf)
            return;

        int iCanFightTimes = m_nLeftTimes;
        if (iCanFightTimes == 0)
            return;

        // 点击状态改成收费状态
        int costPer = CConfig.Config.GetRoleBossBuyBuffCost();

        if (m_listBuyTickGo[2].activeSelf)
        {
            m_iCost -= costPer;
        }
        else
        {
            m_iCost += costPer;
        }

        m_listBuyTickGo[2].SetActive(!m_listBuyTickGo[2].activeSelf);

        if (m_iCost <= 0)
        {
            m_iCost = 0;
        }

        m_labelTotalCost.text = m_iCost.ToString();

        m_exdragBtnBuyBuff.isGrayModel = CheckBuyBtnGrayModel();
    }
    #endregion

    private object UpdateRoleBossBuff(params object[] objs)
    {
        // After a purchase, rebuilds the slots from the updated status, then unlocks the buy
        // button.
        CUIPanelContral.ShowTipByKey("buySuccess");

        InitBossBuff();

        m_exdragBtnBuyBuff.isLocked = false;
        return null;
    }

    /// <summary>
    /// Compares the server time's hour and minute with the configured seconds-from-midnight window;
    /// the start is inclusive and the end exclusive. For example, with 43200 to 46800, 12:00 and
    /// 12:59 return true and 13:00 returns false.
    /// </summary>
    private bool CheckBossActivity()
    {
        System.DateTime dtime = Utils.GetServerTime();
        int iStartTime = CConfig.Config.GetBossBeginTime();
        int nHour = iStartTime / 3600;
        int nMinute = (iStartTime - nHour * 3600) / 60;
        int iEndTime = CConfig.Config.GetBossEndTime();
        int eHour = iEndTime / 3600;
        int eMinute = (iEndTime - eHour * 3600) / 60;

        if (dtime.Hour > nHour)
        {
            if (dtime.Hour < eHour)
                return true;
            else if (dtime.Hour == eHour && dtime.Minute < eMinute)
                return true;
        }
        else if (dtime.Hour == nHour)
        {
            if (dtime.Minute >= nMinute)
            {
                if (dtime.Hour < eHour)
                    return true;
                else if (dtime.Hour == eHour && dtime.Minute < eMinute)
                    return true;
            }
        }
        return false;
    }
}
