/*
 * Shows a queue of kill notices for the PvP-style duplicate types. Each role-die event is
 * filtered, pets and summoned roles on the left are mapped to their owners, and a cloned item is
 * appended to m_itemList. Update shows the items one at a time in order: it hides the head once it
 * has shown long enough and a successor is waiting, and it destroys items that reach the Delete
 * state. OnDestroy destroys whatever items remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightHudMainPanelSubTopInfoKillBoard : MonoBehaviour
{
    /// <summary>
    /// Inactive template found in CreateUI; AddItem does nothing while this is null.
    /// </summary>
    private GameObject m_goKillboardItem = null;
    private BetterList<FightHudMainPanelSubTopInfoKillBoardSubItem> m_itemList = new BetterList<FightHudMainPanelSubTopInfoKillBoardSubItem>();
    /// <summary>
    /// Scratch list, so items are removed after the update pass instead of while m_itemList is
    /// being iterated.
    /// </summary>
    private BetterList<FightHudMainPanelSubTopInfoKillBoardSubItem> m_removeList = new BetterList<FightHudMainPanelSubTopInfoKillBoardSubItem>();
    
    private void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnEventRoleKill);
    }

    private void OnDestroy()
    {
        ClearAllItem();
        EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnEventRoleKill);
    }

    private void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goKillboardItem, transform, "KillBoardItem", false, true);
        Utils.SetActiveSafety(m_goKillboardItem, false);
    }
    
    private void Update()
    {
        if (m_itemList.size <= 0)
            return;

        // Only the head item starts on its own; each later item starts when the item ahead of it
        // has shown long enough.
        if (m_itemList[0] != null && m_itemList[0].itemState == FightHudMainPanelSubTopInfoKillBoardSubItem.KillBoardItemState.Init)
            m_itemList[0].Show();
        if (m_itemList.size > 1 &&
            m_itemList[0] != null && m_itemList[0].itemState == FightHudMainPanelSubTopInfoKillBoardSubItem.KillBoardItemState.ShowEnough &&
            m_itemList[1] != null && m_itemList[1].itemState == FightHudMainPanelSubTopInfoKillBoardSubItem.KillBoardItemState.Init)
        {
            m_itemList[0].Hide();
            m_itemList[1].Show();
        }
        //update & delete
        m_removeList.Clear();
        // Every item is updated each frame, so hidden items can still advance to Delete and be
        // collected.
        for (int i = 0; i < m_itemList.size; ++i)
        {
            if (m_itemList[i] == null)
                continue;
            m_itemList[i].UpdateUI();
            if (m_itemList[i].itemState == FightHudMainPanelSubTopInfoKillBoardSubItem.KillBoardItemState.Delete)
                m_removeList.Add(m_itemList[i]);
        }
        for (int i = 0; i < m_removeList.size; ++i)
        {
            if (m_removeList[i] == null)
                continue;
            // The Contains check stops an item from being removed or destroyed twice.
            if (m_itemList.Contains(m_removeList[i]))
            {
                m_itemList.Remove(m_removeList[i]);
                m_removeList[i].DestroyMe();
            }
        }
    }

    private void ClearAllItem()
    {
        for (int i = 0; i < m_itemList.size; ++i)
        {
            if (m_itemList[i] == null)
                continue;
            m_itemList[i].DestroyMe();
        }
        for (int i = 0; i < m_removeList.size; ++i)
        {
            if (m_removeList[i] == null)
                continue;
            m_removeList[i].DestroyMe();
        }
        // Release empties both lists after their items have been destroyed.
        m_itemList.Release();
        m_removeList.Release();
    }
    /// <summary>
    /// left and right are role instance IDs; an item is built only when both roles and both role
    /// types are found.
    /// </summary>
    private void AddItem(long leftId, long rightId)
    {
        if (m_goKillboardItem == null || CFightStage.singleton == null)
            return;
        CFightRole left = CFightStage.singleton.GetRole(leftId);
        CFightRole right = CFightStage.singleton.GetRole(rightId);
        if (left == null || right == null)
            return;

        // A pet in the right slot drops the notice, while a pet in the left slot is replaced by
        // the role it follows.
        if (right.isAttendant)
        {
            //如果是宠物被杀掉了 则不显示
            return;
        }

        if (left.isAttendant)
        {
            //如果左边是宠物杀掉了别人 则找到对应主人
            leftId = left.attendantFollowRoleID;
            left = CFightStage.singleton.GetRole(leftId);
            if (left == null)
                return;
        }

        // Summoned roles follow the same pattern: skipped in the right slot, and replaced by the
        // role at callRoleID in the left slot.
        if (right.isCallRole)
        {
            // GM 召唤不显示
            return;
        }

        if (left.isCallRole)
        {
            // GM 召唤不显示
            leftId = left.callRoleID;
            left = CFightStage.singleton.GetRole(leftId);
            if (left == null)
                return;
        }
        
        if (CConfig.RoleType.GetRoleTypeByID(left.roleTypeID) == null || CConfig.RoleType.GetRoleTypeByID(right.roleTypeID) == null)
            return; // 不应该有无role type存在，只是堵漏洞

        GameObject goItem = NGUITools.AddChild(gameObject, m_goKillboardItem);
        FightHudMainPanelSubTopInfoKillBoardSubItem subItem = FightHudMainPanelSubTopInfoKillBoardSubItem.Get(goItem);
        subItem.SetData(left, right);
        subItem.Init();
        m_itemList.Add(subItem);
    }

    private System.Object OnEventRoleKill(params System.Object[] objs)
    {
        // Kill events are ignored while the board is inactive, and only the listed duplicate types
        // produce notices.
        if (gameObject.activeInHierarchy)
        {
            Int32 nDuplicateType = CData.fight.GetDuplicateType();
            switch (nDuplicateType)
            {
                case EDuplicateType.DUPLICATE_TYPE_GUILDPVP:
                case EDuplicateType.DUPLICATE_TYPE_CHALLENGE: // 挑战
                case EDuplicateType.DUPLICATE_TYPE_PVP: // 1V1 PVP
                case EDuplicateType.DUPLICATE_TYPE_RANKINGLIST: // 排行榜
                case EDuplicateType.DUPLICATE_TYPE_CITYPVP: // 公会战
                case EDuplicateType.DUPLICATE_TYPE_CITYPVP_ATTACK: // 公会战
                case EDuplicateType.DUPLICATE_TYPE_CITYPVP_DEFEND:  // 公会战
                {
                    // Parameters 0 and 4 are read as Int64; the index-4 value goes to the left
                    // slot and the index-0 value to the right slot.
                    Int64 killerInstanceId = (Int64)EventDispatcher.GetParamValue<Int64>(0, objs);
                    Int64 dierInstanceId = (Int64)EventDispatcher.GetParamValue<Int64>(4, objs);
                    AddItem(dierInstanceId, killerInstanceId); // 格式为某某击杀了xxx 所以跟习惯逻辑反过来
                    break;
                }
            }
        }
        return null;
    }
}
