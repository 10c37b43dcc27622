/*
 * A filter panel with twelve toggle slots, laid out as in the comment on m_listTick. Clicks flip
 * the working state in m_listTick. m_listOldTick is the committed state: it is copied from
 * m_listTick only when the mask or close button is clicked, and "EquipChangeChoose" is dispatched
 * if any slot changed. Other code reads the committed state through GetEquipChooseList. The show
 * event carries a left-side index; index 5 greys out slots 0 and 1 and makes them ignore clicks. A
 * separate event can set slots 0 and 1 directly in both arrays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EquipChoose : MonoBehaviour
{
    private const int m_iConstChooseCount = 12;

    private List<UISprite> m_listTickSprite = new List<UISprite>();
    private List<UILabel> m_listTickLabel = new List<UILabel>();

	//准备装备槽位、使用中装备槽位、
	//武器1、武器2、
	//衣服1、衣服2、
	//裤子1、裤子2、
	//翅膀1、翅膀2、
	//饰品1、饰品2
    private bool[] m_listTick = new bool[m_iConstChooseCount];
    /// <summary>
    /// Committed state. GetEquipChooseList returns this array itself, so callers see later commits.
    /// </summary>
    private bool[] m_listOldTick = new bool[m_iConstChooseCount];

    private int m_nCurrenChooseLeftIndex;
    
    void Awake()
    {
        Transform tCenter = transform.FindChild("Center");
        for (Int32 i = 0; i < m_iConstChooseCount; ++i)
        {
            // Children are named "0" to "11". OnClickEquipChoose parses the name back into the
            // slot index.
            Transform tChild = tCenter.FindChild(i.ToString());
            m_listTickSprite.Add(tChild.FindChild("TickSprite").GetComponent<UISprite>());
            m_listTickLabel.Add(tChild.FindChild("Label").GetComponent<UILabel>());

            // init data
            m_listTick[i] = true;
            m_listOldTick[i] = true;
            UIEventListener.Get(tChild.gameObject).onClick = OnClickEquipChoose;
        }
        Transform tBG = transform.FindChild("BG");

        UIEventListener.Get(tBG.FindChild("MaskSprite").gameObject).onClick = OnMaskClick;
        UIEventListener.Get(tBG.FindChild("btnClose").gameObject).onClick = OnMaskClick;

        EventDispatcher.GameWorld.Regist("EquipShowEquipChoose", ShowEquipChoose);
        EventDispatcher.GameWorld.Regist("EquipHideEquipChoose", HideEquipChoose);
        EventDispatcher.GameWorld.Regist("EquipChangeEquipChoosePanelEquipTickStatus", ChangeEquipChooseEquipTickStatus);

		// 特殊处理， 把第2个关了
        m_listTickSprite[1].gameObject.SetActive(false);
        // Slot 1 starts off in both arrays, so closing the panel without clicks reports no change.
        m_listTick[1] = false;
        m_listOldTick[1] = false;
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("EquipShowEquipChoose", ShowEquipChoose);
        EventDispatcher.GameWorld.UnRegist("EquipHideEquipChoose", HideEquipChoose);
        EventDispatcher.GameWorld.UnRegist("EquipChangeEquipChoosePanelEquipTickStatus", ChangeEquipChooseEquipTickStatus);
    }

    private object ShowEquipChoose(params object[] objs)
    {
        gameObject.SetActive(true);

        // This left-side index decides the colouring in DealChooseStatus and whether slots 0 and 1
        // accept clicks.
        m_nCurrenChooseLeftIndex = EventDispatcher.GetParamValue<int>(0, objs);

        DealChooseStatus();

        return null;
    }

    private object HideEquipChoose(params object[] objs)
    {
        gameObject.SetActive(false);

        return null;
    }

    /// <summary>
    /// 某个可选槽位点击事件
    /// </summary>
    private void OnClickEquipChoose(GameObject go)
    {
        // int.Parse throws if a clicked child's name is not a number.
        Int32 nIndex = int.Parse(go.name);
        if (nIndex == 0 || nIndex == 1)
        {
            // 武器无此限制
            if (m_nCurrenChooseLeftIndex == 5)
            {
                return;
            }
            Boolean bSelect_0 = false;
            Boolean bSelect_1 = false;
            if (nIndex == 0)
            {
                bSelect_0 = !m_listTick[0];
                bSelect_1 = m_listTick[1];
            }
            else if (nIndex == 1)
            {
                bSelect_0 = m_listTick[0];
                bSelect_1 = !m_listTick[1];
            }

            // 看看是否有关掉 使用中这项所有可选槽位的可能
            if (!bSelect_0 && !bSelect_1)
            {
                CUIPanelContral.ShowTipByKey("equip_choose_on_tips");

                return;
            }
        }

        // Guards the array index, since the value comes from a name.
        if (nIndex >= 0 && nIndex < m_iConstChooseCount)
        {
            m_listTick[nIndex] = !m_listTick[nIndex];
            m_listTickSprite[nIndex].gameObject.SetActive(m_listTick[nIndex]);
        }
    }

    /// <summary>
    /// 确认所有选择【不点击确认，所有选择结果就当无选中】
    /// </summary>
    /// <param name="go"></param>
    private void OnMaskClick(GameObject go)
    {
        Boolean bRefresh = false;
        // For example, if only slot 3 was flipped, only index 3 is copied and one event is sent.
        // If a slot was flipped twice, the arrays match and no event is sent.
        for (Int32 i = 0; i < m_iConstChooseCount; ++i)
        {
            if (m_listOldTick[i] != m_listTick[i])
            {
                m_listOldTick[i] = m_listTick[i];
                bRefresh = true;
            }
        }
        if (bRefresh)
        {
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeChoose");
        }
        
        gameObject.SetActive(false);
    }

    public bool[] GetEquipChooseList()
    {
        return m_listOldTick;
    }

    /// <summary>
    /// according to left tick choose
    /// we need tick status
    /// </summary>
    private void DealChooseStatus()
    {
        // Cases 0 to 4 show slots 0 and 1 in white and case 5 in grey. Any other value leaves the
        // colours as they were.
        switch (m_nCurrenChooseLeftIndex)
        {
            case 0:
			case 1:
			case 2:
			case 3:
			case 4:
                m_listTickSprite[0].color = Color.white;
                m_listTickSprite[1].color = Color.white;

                m_listTickLabel[0].color = Color.white;
                m_listTickLabel[1].color = Color.white;

                break;
            case 5:
                m_listTickSprite[0].color = Color.gray;
                m_listTickSprite[1].color = Color.gray;
                m_listTickLabel[0].color = Color.gray;
                m_listTickLabel[1].color = Color.gray;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 切换技能选项的对号状态，但是由于目前的表现，只有一方可选，因此这里把另一方的对号设置为取反
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object ChangeEquipChooseEquipTickStatus(params object[] objs)
    {
        // True turns slot 1 on and leaves slot 0 alone. False turns slot 0 on and slot 1 off. Both
        // arrays are written, so the next close does not count this as a change.
        bool bTick = EventDispatcher.GetParamValue<bool>(0, objs);
        if (bTick)
        {
            // 对号	被选中
            m_listTickSprite[1].gameObject.SetActive(bTick);
            m_listTick[1] = bTick;
            m_listOldTick[1] = bTick;
        }
        else
        {
            m_listTickSprite[0].gameObject.SetActive(!bTick);
            m_listTick[0] = !bTick;
            m_listOldTick[0] = !bTick;

            m_listTickSprite[1].gameObject.SetActive(bTick);
            m_listTick[1] = bTick;
            m_listOldTick[1] = bTick;
        }
        return null;
    }
}
