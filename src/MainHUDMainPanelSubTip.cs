/*
 * Shows floating name tips over scene objects on the HUD, driven by game-world events that Awake
 * registers and OnDestroy unregisters. The inactive Role child serves as a template: role tips and
 * activity-monster tips are cloned from it on create events, kept in dictionaries keyed by ID, and
 * destroyed on destroy events. Up to three tour plates are cloned from the same template on first
 * use into a fixed array, then only refreshed and never removed here. The single Task child is not
 * cloned; it is shown or hidden in place. Each clone positions and fills itself, while this class
 * decides which tips exist and which data they receive.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainHUDMainPanelSubTip : MonoBehaviour
{
    /// <summary>
    /// Format for tour plate object names; index 2 gives "Tour2".
    /// </summary>
    private const string kStrTourName = "Tour{0}";

    /// <summary>
    /// Live role tips keyed by role ID; each value is a clone of m_uiRoleTip parented to this
    /// object, so removing an entry must go together with destroying its GameObject.
    /// </summary>
    private Dictionary<long, MainHUDMainPanelSubTipRole> m_dictRoleTip = new Dictionary<long, MainHUDMainPanelSubTipRole>();
    /// <summary>
    /// Monster tips keyed by monster ID; the ID arrives as int and widens to long here, and the
    /// values are also clones of the role template.
    /// </summary>
    private Dictionary<long, MainHUDMainPanelSubTipRole> m_dictMonsterTip = new Dictionary<long, MainHUDMainPanelSubTipRole>();
    
    /// <summary>
    /// Template found under the Role child; it is kept inactive so it never shows itself, and every
    /// role, monster and tour tip is instantiated from it.
    /// </summary>
    private MainHUDMainPanelSubTipRole m_uiRoleTip = null;
    private MainHUDMainPanelSubTipTask m_uiTaskTip = null;

    /// <summary>
    /// Slots for tour indices 1 to 3 at array positions 0 to 2; a null slot means that plate has
    /// not been created yet.
    /// </summary>
    private MainHUDMainPanelSubTipRole[] m_arrRoleTour = new MainHUDMainPanelSubTipRole[3];

    void Awake()
    {
        // CreateUI runs before the handlers are registered, so the templates already exist when
        // any handler clones or toggles them.
        CreateUI();

        EventDispatcher.GameWorld.Regist("strSocialRoleCreate", new MyEventHandler(OnSocialRoleCreate));
        EventDispatcher.GameWorld.Regist("strSocialRoleDestroy", new MyEventHandler(OnSocialRoleDestroy));
        EventDispatcher.GameWorld.Regist("strSocialTaskObjectCreate", new MyEventHandler(OnSocialTaskObjectCreate));
        EventDispatcher.GameWorld.Regist("strSocialTaskObjectDestroy", new MyEventHandler(OnSocialTaskObjectDestroy));
        EventDispatcher.GameWorld.Regist("syncPlayerInfoSync", new MyEventHandler(OnTipRoleChange));
        EventDispatcher.GameWorld.Regist("socialRoleEnabled", new MyEventHandler(OnSocialRoleSync));
        EventDispatcher.GameWorld.Regist("worldTourCreate", new MyEventHandler(OnEventWorldTourCreate));
        EventDispatcher.GameWorld.Regist("worldTourUIUpdate", new MyEventHandler(OnEventWorldTourUpdate));
        EventDispatcher.GameWorld.Regist("strSocialActivityMonsterCreate", new MyEventHandler(OnSocialMonsterCreate));
        EventDispatcher.GameWorld.Regist("strSocialActivityMonsterDestroy", new MyEventHandler(OnSocialMonsterDestroy));
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strSocialRoleCreate", new MyEventHandler(OnSocialRoleCreate));
        EventDispatcher.GameWorld.UnRegist("strSocialRoleDestroy", new MyEventHandler(OnSocialRoleDestroy));
        EventDispatcher.GameWorld.UnRegist("strSocialTaskObjectCreate", new MyEventHandler(OnSocialTaskObjectCreate));
        EventDispatcher.GameWorld.UnRegist("strSocialTaskObjectDestroy", new MyEventHandler(OnSocialTaskObjectDestroy));
        EventDispatcher.GameWorld.UnRegist("syncPlayerInfoSync", new MyEventHandler(OnTipRoleChange));
        EventDispatcher.GameWorld.UnRegist("socialRoleEnabled", new MyEventHandler(OnSocialRoleSync));
        EventDispatcher.GameWorld.UnRegist("worldTourCreate", new MyEventHandler(OnEventWorldTourCreate));
        EventDispatcher.GameWorld.UnRegist("worldTourUIUpdate", new MyEventHandler(OnEventWorldTourUpdate));
        EventDispatcher.GameWorld.UnRegist("strSocialActivityMonsterCreate", new MyEventHandler(OnSocialMonsterCreate));
        EventDispatcher.GameWorld.UnRegist("strSocialActivityMonsterDestroy", new MyEventHandler(OnSocialMonsterDestroy));
    }

    private void CreateUI()
    {
    	Utils.AttachComponentByPath<MainHUDMainPanelSubTipRole>(ref m_uiRoleTip, transform, "Role", false, true);
		// The template is hidden so the prototype itself stays off screen; clones are activated
		// explicitly after AddChild.
		Utils.SetActiveSafety(m_uiRoleTip, false);

		Utils.AttachComponentByPath<MainHUDMainPanelSubTipTask>(ref m_uiTaskTip, transform, "Task", false, false);
        // The task tip stays hidden until a task-object create event arrives.
        Utils.SetActiveSafety(m_uiTaskTip, false);
    }

    object OnSocialRoleCreate(params object[] objs)
    {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        // An ID of 0 is treated as no role and ignored, so no "Role0" tip is ever created.
        if (nRoleID == 0)
        {
            return null;
        }

        CheckAndCreateRoleTip(nRoleID);

        return null;
    }

    object OnSocialRoleDestroy(params object[] objs)
    {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        if (nRoleID == 0)
        {
            return null;
        }

        DestroyRoleTip(nRoleID);

        return null;
    }

    object OnSocialTaskObjectCreate(params object[] objs)
    {
        CheckAndCreateTaskObjectTip();

        return null;
    }

    object OnSocialTaskObjectDestroy(params object[] objs)
    {
        DestroyTaskObjectTip();

        return null;
    }

    object OnTipRoleChange(params object[] objs)
    {
        // Refreshes the name of the tip whose role ID equals the local account ID, using the
        // player name from CData; if no such tip exists, nothing happens.
        if (m_dictRoleTip != null && m_dictRoleTip.ContainsKey(CData.playerInfo.nAccountID) && m_dictRoleTip[CData.playerInfo.nAccountID] != null)
        {
            m_dictRoleTip[CData.playerInfo.nAccountID].UpdateName(CData.playerInfo.strPlayerName);
        }

        return null;
    }

    object OnSocialRoleSync(params object[] objs)
    {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        // The second event parameter is the visibility flag for the tip of the role in the first
        // parameter.
        bool bEnabled = EventDispatcher.GetParamValue<bool>(1, objs);

        // Only toggles visibility and keeps the tip alive; IDs with no tip are ignored.
        if (m_dictRoleTip.ContainsKey(nRoleID))
        {
            m_dictRoleTip[nRoleID].gameObject.SetActive(bEnabled);
        }

        return null;
    }

    object OnSocialMonsterCreate(params object[] objs)
    {
        // Monster IDs are read as int, unlike the long role IDs.
        int nRoleID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nRoleID == 0)
        {
            return null;
        }

        CheckAndCreateWorldMonsterTip(nRoleID);

        return null;
    }

    object OnSocialMonsterDestroy(params object[] objs)
    {
        int nRoleID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nRoleID == 0)
        {
            return null;
        }

        DestroyMonsterTip(nRoleID);

        return null;
    }

    void CheckAndCreateRoleTip(long nRoleID)
    {
        // Skips when the template is missing or a tip already exists for this ID; the check also
        // keeps Dictionary.Add below from throwing on a duplicate key.
        if (m_uiRoleTip == null || m_dictRoleTip.ContainsKey(nRoleID))
        {
            return;
        }

        // A tip is made only for roles the social stage can resolve, so a create event for an
        // unknown ID does nothing.
        CSocialRole uiSocialRole = CSocialStage.singleton.GetRole(nRoleID);
        if (null == uiSocialRole)
        {
            return;
        }

        // NGUITools.AddChild instantiates the template under this object, and the clone starts
        // inactive like its source.
        GameObject objRoleTip = NGUITools.AddChild(this.gameObject, m_uiRoleTip.gameObject);
        if (null == objRoleTip)
        {
            return;
        }
        // Clones are named by ID; role 42 becomes "Role42".
        objRoleTip.name = string.Format("Role{0:d}", nRoleID);
        // Activation runs OnEnable's layout before any data is set; UpdateTipRole then loads the
        // role and lays the tip out again while it is active.
        objRoleTip.SetActive(true);

        MainHUDMainPanelSubTipRole roleTip = objRoleTip.GetComponent<MainHUDMainPanelSubTipRole>();
        roleTip.UpdateTipRole(uiSocialRole);

        // The entry is added only after setup succeeds, so a failed AddChild leaves no entry and a
        // later create event can retry.
        m_dictRoleTip.Add(nRoleID, roleTip);
    }

    void DestroyRoleTip(long nRoleID)
    {
        if (!m_dictRoleTip.ContainsKey(nRoleID))
        {
            return;
        }

        MainHUDMainPanelSubTipRole uiMainHUDMainPanelSubTip = m_dictRoleTip[nRoleID];
        // Unity defers the actual destruction to the end of the frame, but the entry is removed at
        // once, so a create event later in the same frame builds a fresh tip.
        Destroy(uiMainHUDMainPanelSubTip.gameObject);

        m_dictRoleTip.Remove(nRoleID);
    }

    void CheckAndCreateTaskObjectTip()
    {
        // The shared task tip is refreshed only when Utils.SetActiveSafety returns true; the tip
        // also refreshes itself in Start the first time it becomes active.
        if (Utils.SetActiveSafety(m_uiTaskTip, true))
        {
            m_uiTaskTip.UpdateTip();
        }
    }

    void DestroyTaskObjectTip()
    {
		Utils.SetActiveSafety(m_uiTaskTip, false);
    }

    void CheckAndCreateWorldMonsterTip(int nMonsterID)
    {
        // Monsters reuse the role template, and the duplicate check guards the monster
        // dictionary's Add in the same way as for roles.
        if (m_uiRoleTip == null || m_dictMonsterTip.ContainsKey(nMonsterID))
        {
            return;
        }

        CSocialActivityMonster uiSocialMonser = CSocialStage.singleton.GetActivityMonster(nMonsterID);
        if (null == uiSocialMonser)
        {
            return;
        }

        GameObject objMonsterTip = NGUITools.AddChild(this.gameObject, m_uiRoleTip.gameObject);
        if (null == objMonsterTip)
        {
            return;
        }
        // Monster 7 becomes "Monster7"; these names share the same parent as the role and tour
        // clones.
        objMonsterTip.name = string.Format("Monster{0:d}", nMonsterID);
        objMonsterTip.SetActive(true);

        MainHUDMainPanelSubTipRole monserTip = objMonsterTip.GetComponent<MainHUDMainPanelSubTipRole>();
        monserTip.UpdateTipMonster(uiSocialMonser);

        m_dictMonsterTip.Add(nMonsterID, monserTip);
    }

    void DestroyMonsterTip(int nMonsterID)
    {
        if (!m_dictMonsterTip.ContainsKey(nMonsterID))
        {
            return;
        }

        MainHUDMainPanelSubTipRole uiMainHUDMainPanelSubTip = m_dictMonsterTip[nMonsterID];
        Destroy(uiMainHUDMainPanelSubTip.gameObject);

        m_dictMonsterTip.Remove(nMonsterID);
    }

    /// <summary>
    /// Returns null for indices outside 1 to 3 or when AddChild fails; the plate it returns is
    /// still inactive, because UpdateTipTour decides its visibility.
    /// </summary>
    MainHUDMainPanelSubTipRole CreateTourNamePlate(int idx)
    {
        MainHUDMainPanelSubTipRole node = null;
        if (idx <= 0 || idx > 3)
        {
            return node;
        }

        GameObject objTour = NGUITools.AddChild(this.gameObject, m_uiRoleTip.gameObject);
        if (objTour != null)
        {
            objTour.name = string.Format(kStrTourName, idx);
            node = objTour.GetComponent<MainHUDMainPanelSubTipRole>();
        }

        return node;
    }

    void UpdateTourNamePlate()
    {
        // In family or guild-war scenes tour plates are neither created nor refreshed, so plates
        // made earlier keep their last state.
        if (Singleton<CSceneManager>.singleton.IsInFamilyScene() || Singleton<CSceneManager>.singleton.IsInGuildWarScene())
        {
            return;
        }
        
        // Slot i holds tour index i + 1, and a failed creation leaves the slot null so the next
        // tour event tries again.
        for (int i = 0; i < 3; i++)
        {
            if (m_arrRoleTour[i] == null)
            {
                var node = CreateTourNamePlate(i + 1);
                if (node == null)
                    continue;
                m_arrRoleTour[i] = node;
            }
            
            // Runs on every tour event, including for existing plates, so each plate rereads its
            // tour data and shows or hides itself.
            m_arrRoleTour[i].UpdateTipTour(i + 1);
        }
    }

    object OnEventWorldTourCreate(params object[] objs)
    {
        // Creation and update events share one refresh, because the lazy creation in
        // UpdateTourNamePlate covers both cases.
        UpdateTourNamePlate();

        return null;
    }

    object OnEventWorldTourUpdate(params object[] objs)
    {
        UpdateTourNamePlate();

        return null;
    }
}
