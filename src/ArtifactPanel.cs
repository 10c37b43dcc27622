/*
 * Hosts the artifact screen: a list, an attribute page for unlocked artifacts, a lock page for
 * locked ones, name and model textures, a progress tip and an effects layer. It is driven by
 * GameWorld events. Showing this panel rebuilds the list and selects a starting item. The list
 * reports the centred artifact as "event_artifact_select", whose handler stores
 * CData.artifact.nCurrentArtifactID and redraws the pages and model. Unlock, refine, save and
 * query results arrive as further events that refresh the matching parts and play or hide effects.
 * Events are registered in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class ArtifactPanel : MonoBehaviour
{
    private ArtifactPanelArtifactList m_artifactList;
    private ArtifactPanelAttrPage m_attrPage;
    private ArtifactPanelLockPage m_lockPage;
    private UITexture m_textureArtifactName;
    private UITexture m_textureArtifact;
    private ArtifactPanelProgressTip m_tipPage;
    private ArtifactPanelFxPage m_fxPage;

    private void Awake()
    {
        this.CreateUI();
        this.RegistEvents();
        Utils.UIOnClick(base.gameObject, "PanelMain/ArtifactModelCollider", new UIEventListener.VoidDelegate(this.OnClickArtifactModel), true);
        // Starts with no artifact selected, so the first select with a nonzero ID counts as a
        // change. Until then, UpdateUI does nothing.
        CData.artifact.nCurrentArtifactID = 0;
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath<ArtifactPanelArtifactList>(ref this.m_artifactList, base.transform, "PanelMain/PageArtifactList", false, true);
        Utils.AttachComponentByPath<ArtifactPanelAttrPage>(ref this.m_attrPage, base.transform, "PanelMain/PageAttr", false, true);
        Utils.AttachComponentByPath<ArtifactPanelLockPage>(ref this.m_lockPage, base.transform, "PanelMain/PageLock", false, true);
        Utils.AttachComponentByPath<UITexture>(ref this.m_textureArtifactName, base.transform, "PanelMain/TextureArtifactName", false, true);
        Utils.AttachComponentByPath<UITexture>(ref this.m_textureArtifact, base.transform, "PanelMain/TextureArtifact", false, true);
        Utils.AttachComponentByPath<ArtifactPanelProgressTip>(ref this.m_tipPage, base.transform, "PanelProgressTip", false, true);
        Utils.AttachComponentByPath<ArtifactPanelFxPage>(ref this.m_fxPage, base.transform, "PanelFx", false, true);
        // The attribute, lock and tip pages start hidden; UpdateUI or the tip event shows them.
        Utils.SetActiveSafety<ArtifactPanelAttrPage>(this.m_attrPage, false);
        Utils.SetActiveSafety<ArtifactPanelLockPage>(this.m_lockPage, false);
        Utils.SetActiveSafety<ArtifactPanelProgressTip>(this.m_tipPage, false);
    }

    private void OnClickArtifactModel(GameObject go)
    {
        this.UpdateArtifactModel();
    }

    private void OnDestroy()
    {
        this.UnRegistEvents();
    }

    private void OnDisable()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
    }

    private void OnEnable()
    {
        // Reloads the textures for the current artifact each time the panel is enabled, if a
        // config exists for it.
        this.UpdateArtifactModel();
    }

    private object OnEventArtifactClickItem(params object[] objs)
    {
        int itemIdx = EventDispatcher.GetParamValue<int>(0, objs);
        // The list itself checks whether the index is in range and selectable.
        this.m_artifactList.ClickArtifactItem(itemIdx);
        return null;
    }

    private object OnEventArtifactQuery(params object[] objs)
    {
        this.UpdateUI();
        return null;
    }

    private object OnEventArtifactRefine(params object[] objs)
    {
        this.m_fxPage.ShowRefineFx();
        this.UpdateAttribPage();
        return null;
    }

    private object OnEventArtifactSelect(params object[] objs)
    {
        int nArtifactID = EventDispatcher.GetParamValue<int>(0, objs);
        int nCurrentArtifactID = CData.artifact.nCurrentArtifactID;
        CData.artifact.nCurrentArtifactID = nArtifactID;
        // Redraws only when the selection changes, so re-centring on the same artifact leaves a
        // running refine effect alone.
        if (nCurrentArtifactID != nArtifactID)
        {
            this.m_fxPage.HideRefineFx();
            this.UpdateUI();
        }
        return null;
    }

    private object OnEventArtifactUnlock(params object[] objs)
    {
        // Rebuilds the list and reselects. It then re-queries artifact data, whose success event
        // leads to UpdateUI, and plays the unlock effect.
        this.UpdateArtifactListAndInitSelectItem();
        CData.artifact.QueryArtifact();
        this.m_fxPage.ShowUnlockFx();
        return null;
    }

    private object OnEventLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        return null;
    }

    private object OnEventRefineFxFinish(params object[] objs)
    {
        return null;
    }

    private object OnEventSaveRefine(params object[] objs)
    {
        // After a save, this hides the refine effect and redraws attributes. It refreshes the list
        // without changing the selection.
        this.m_fxPage.HideRefineFx();
        this.UpdateAttribPage();
        this.UpdateArtifactList();
        return null;
    }

    private object OnEventShowProgressTip(params object[] objs)
    {
        // The tip is shown only while an artifact is selected.
        if (CData.artifact.nCurrentArtifactID != 0)
        {
            this.m_tipPage.ShowMe();
        }
        return null;
    }

    private object OnEventShowUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // This event is shared by all panels; only this panel's ID acts on it.
        if (nPanelID == CUIIDDefine.UI_ARTIFACT_PANEL)
        {
            this.UpdateArtifactListAndInitSelectItem();
        }
        return null;
    }

    private object OnEventUpdateUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ARTIFACT_PANEL)
        {
            this.UpdateUI();
        }
        return null;
    }

    /// <summary>
    /// Each name here has a matching UnRegist in UnRegistEvents; the two lists must stay in step.
    /// </summary>
    private void RegistEvents()
    {
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(this.OnEventLoadUIComplete));
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", new MyEventHandler(this.OnEventShowUI));
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", new MyEventHandler(this.OnEventUpdateUI));
        EventDispatcher.GameWorld.Regist("event_artifact_select", new MyEventHandler(this.OnEventArtifactSelect));
        EventDispatcher.GameWorld.Regist("event_artifact_click_item", new MyEventHandler(this.OnEventArtifactClickItem));
        EventDispatcher.GameWorld.Regist("event_artifact_unlock_success", new MyEventHandler(this.OnEventArtifactUnlock));
        EventDispatcher.GameWorld.Regist("event_artifact_refine_success", new MyEventHandler(this.OnEventArtifactRefine));
        EventDispatcher.GameWorld.Regist("event_artifact_query_success", new MyEventHandler(this.OnEventArtifactQuery));
        EventDispatcher.GameWorld.Regist("event_artifact_show_progress_tip", new MyEventHandler(this.OnEventShowProgressTip));
        EventDispatcher.GameWorld.Regist("event_artifact_save_success", new MyEventHandler(this.OnEventSaveRefine));
        EventDispatcher.GameWorld.Regist("event_artifact_refine_fx_finish", new MyEventHandler(this.OnEventRefineFxFinish));
    }

    private void UnRegistEvents()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(this.OnEventLoadUIComplete));
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", new MyEventHandler(this.OnEventShowUI));
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", new MyEventHandler(this.OnEventUpdateUI));
        EventDispatcher.GameWorld.UnRegist("event_artifact_select", new MyEventHandler(this.OnEventArtifactSelect));
        EventDispatcher.GameWorld.UnRegist("event_artifact_click_item", new MyEventHandler(this.OnEventArtifactClickItem));
        EventDispatcher.GameWorld.UnRegist("event_artifact_unlock_success", new MyEventHandler(this.OnEventArtifactUnlock));
        EventDispatcher.GameWorld.UnRegist("event_artifact_refine_success", new MyEventHandler(this.OnEventArtifactRefine));
        EventDispatcher.GameWorld.UnRegist("event_artifact_query_success", new MyEventHandler(this.OnEventArtifactQuery));
        EventDispatcher.GameWorld.UnRegist("event_artifact_show_progress_tip", new MyEventHandler(this.OnEventShowProgressTip));
        EventDispatcher.GameWorld.UnRegist("event_artifact_save_success", new MyEventHandler(this.OnEventSaveRefine));
        EventDispatcher.GameWorld.UnRegist("event_artifact_refine_fx_finish", new MyEventHandler(this.OnEventRefineFxFinish));
    }

    private void UpdateArtifactList()
    {
        this.m_artifactList.UpdateUI();
    }

    private void UpdateArtifactListAndInitSelectItem()
    {
        this.m_artifactList.UpdateUI();
        this.m_artifactList.InitFirstSelectItem();
    }

    private void UpdateArtifactModel()
    {
        // If no config is found, both loads are skipped and the previous textures stay.
        CArtifactUnitConfig artifactUnitConfigByID = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nCurrentArtifactID);
        if (artifactUnitConfigByID != null)
        {
            CResManager.singleton.LoadArtifactUIRes(this.m_textureArtifactName, artifactUnitConfigByID.nNameIcon, string.Empty, true, true);
            CResManager.singleton.LoadArtifactUIRes(this.m_textureArtifact, artifactUnitConfigByID.nIcon, string.Empty, true, true);
        }
    }

    private void UpdateAttribPage()
    {
        // The attribute and lock pages are mutually exclusive; exactly one is active after this
        // call.
        Utils.SetActiveSafety<ArtifactPanelAttrPage>(this.m_attrPage, true);
        Utils.SetActiveSafety<ArtifactPanelLockPage>(this.m_lockPage, false);
        this.m_attrPage.UpdateUI();
    }

    private void UpdateLockPage()
    {
        Utils.SetActiveSafety<ArtifactPanelAttrPage>(this.m_attrPage, false);
        Utils.SetActiveSafety<ArtifactPanelLockPage>(this.m_lockPage, true);
        this.m_lockPage.UpdateUI();
    }

    private void UpdateUI()
    {
        // With no selection (ID 0), nothing is redrawn.
        if (CData.artifact.nCurrentArtifactID != 0)
        {
            CArtifactUnitData artifactDataByID = CData.artifact.GetArtifactDataByID(CData.artifact.nCurrentArtifactID);
            // Assumes data exists for every ID the list can select.
            if (artifactDataByID.bUnlock)
            {
                this.UpdateAttribPage();
            }
            else
            {
                this.UpdateLockPage();
            }
            this.UpdateArtifactModel();
        }
    }
}
