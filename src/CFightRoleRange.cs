/*
 * Keeps a pool of five range indicators for the controlled role and shows at most one at a time.
 * Init rebuilds the pool only when the fight has a control role, destroying any earlier indicators
 * and giving each new one an index from 1 to 5. ShowControlRange activates the indicator whose
 * index matches the requested type and hides the rest. CloseControlRange hides them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFightRoleRange
{
    #region Const
    /// <summary>
    /// Indicator count; indices run from 1 to this value and are what controlRangeType is matched
    /// against.
    /// </summary>
    private const int MAX_AMOUNT = 5;
    #endregion

    #region Field
    private List<CFightRange> m_rangeList = new List<CFightRange>();
    #endregion

    #region Function
    public void Init()
    {
        if (!CData.fight.GetControlRole())
        {
            return;
        }
        // Earlier indicators are destroyed first so repeated Init calls do not stack copies.
        for(int i = 0; i < m_rangeList.Count; i++)
        {
            m_rangeList[i].DestroySelf();
        }
        m_rangeList.Clear();

        for(int i = 1; i <= MAX_AMOUNT; i++)
        {
            GameObject rangeGameObject = new GameObject();
            rangeGameObject.name = "range" + i.ToString();
            rangeGameObject.transform.parent = CFightStage.singleton.GetFightContainer().transform;
            CFightRange range = rangeGameObject.AddComponent<CFightRange>();
            range.Init(i);
            m_rangeList.Add(range);
        }
    }

    //显示可控角色相关范围
    public void ShowControlRange(int controlRangeType, float range)
    {
        if (!CData.fight.GetControlRole())
        {
            return;
        }
        if (CFightRole.controlRole != null)
        {
            for (int i = 0; i < m_rangeList.Count; i++)
            {
                // A controlRangeType outside 1..5 matches no indicator, so every indicator ends up
                // hidden.
                if (m_rangeList[i].GetIndex() == controlRangeType)
                {
                    m_rangeList[i].gameObject.SetActive(true);
                    // The GameObject is activated before Show runs with the controlled role and
                    // the given range.
                    m_rangeList[i].Show(CFightRole.controlRole, range);
                }
                else
                {
                    // Hide runs before deactivation, the reverse of the show order.
                    m_rangeList[i].Hide();
                    m_rangeList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    //关闭可控角色相关范围
    public void CloseControlRange()
    {
        for (int i = 0; i < m_rangeList.Count; i++)
        {
            m_rangeList[i].Hide();
            m_rangeList[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
