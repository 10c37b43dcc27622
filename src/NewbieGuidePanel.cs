/*
 * Runs a tutorial overlay that points the player at one target per guide step. On each show event
 * it fetches the current step from CNewbieGuideManager and branches on its type: it frames a UI
 * widget (type 1) or a 3D scene object (type 2) with a hot marker and four mask sprites, or it
 * shows the drama panel (types 3 and 8). Awake caches the child parts and registers event
 * handlers, and OnDestroy removes them. Each LateUpdate compares the target's position with the
 * one stored at the last layout and redoes the layout in the same frame if it moved. Screen
 * resizes trigger the same redo. The clear and next events reset all of that stored state.
 */
using UnityEngine;

public class NewbieGuidePanel : MonoBehaviour {
    /// <summary>
    /// Shrinks the measured screen size of a scene object's collider before it becomes the gap
    /// between masks. For example, a collider spanning 0.25 of a 960-unit-wide UI gives 0.25 * 960
    /// * 0.8 = 192.
    /// </summary>
    private const float CORRECTION_FACTOR_HOT_3D = 0.8f;

    /// <summary>
    /// CheckInFunTip sets this panel's alpha to 0 or 1, which hides the whole overlay without
    /// deactivating it.
    /// </summary>
    private UIPanel uiPanelNewbieGuide = null;
    /// <summary>
    /// objContainer groups the hot marker and the four masks used for UI-widget steps. The SceneOBJ
    /// fields below are the matching set for scene-object steps.
    /// </summary>
    private GameObject objContainer = null;
    private UIWidget uiWidgetHot = null;
    private UISprite uiSpriteLeft = null;
    private UISprite uiSpriteRight = null;
    private UISprite uiSpriteBottom = null;
    private UISprite uiSpriteTop = null;
    /// <summary>
    /// Covers the whole screen when a hard step (nSoft 0) targets a panel that is not loaded yet.
    /// </summary>
    private UISprite uiSpriteFull = null;

    private GameObject objContainerSceneOBJ = null;
    private UIWidget uiWidgetHotSceneOBJ = null;
    private UISprite uiSpriteLeftSceneOBJ = null;
    private UISprite uiSpriteRightSceneOBJ = null;
    private UISprite uiSpriteBottomSceneOBJ = null;
    private UISprite uiSpriteTopSceneOBJ = null;

    /// <summary>
    /// Shown by the pre-show event. The layout methods call ClearPreWidget to hide it once a step
    /// is actually laid out.
    /// </summary>
    private GameObject objPreMask = null;

    private GameObject objExit = null;
    private NewbieGuidePanelSubTip uiSubTip = null;
    private NewbieGuidePanelSubDrama uiSubDrama = null;
    private NewbieGuidePanelSubSoft uiSubSoft = null;

    /// <summary>
    /// Alpha does not hide these effects, so they are parked at POS_EFFECT_DISABLE, far off screen,
    /// instead.
    /// </summary>
    private UIEffectRegister[] uiEffectRegisters = null;
    private readonly Vector3 POS_EFFECT_DISABLE = new Vector3(10000.0f, 10000.0f, 10000.0f);

    /// <summary>
    /// A null value means no step is on screen, and LateUpdate then does no position tracking.
    /// </summary>
    private CNewbieGuideUnitConfig newbieGuideCur = null;
    /// <summary>
    /// Set by a screen resize or by a detected movement. It is consumed and cleared at the end of
    /// LateUpdate.
    /// </summary>
    private bool bWidgetHotPosAdjust = false;

    /// <summary>
    /// Holds the instance ID of the target widget's Transform from the last successful UI layout. A
    /// value of 0 means no widget is recorded, so any widget found later is accepted.
    /// </summary>
    private int nUIPanelWidgetIDLast = 0;
    /// <summary>
    /// Holds the sum of local positions up the target's hierarchy at the last layout. It is
    /// compared every frame to detect movement.
    /// </summary>
    private Vector2 vPosUIPanelHotLast = Vector2.zero;
    private Vector3 vPosSceneOBJHotLast = Vector3.zero;
    /// <summary>
    /// Holds the scene object and camera found at the last scene layout, plus their world
    /// positions, so CheckNewbieGuideSceneOBJHotPos can spot movement of either one.
    /// </summary>
    private GameObject objSceneOBJLast = null;
    private Vector3 vPosSceneOBJCameraLast = Vector3.zero;
    private GameObject objSceneOBJCameraLast = null;
    /// <summary>
    /// Holds the last sound played. It is reset only by the clear event, so steps in a row that
    /// name the same sound do not replay it.
    /// </summary>
    private string strSoundEffect = string.Empty;

    /// <summary>
    /// Every named child must exist, because each lookup result is used directly. The effect
    /// registers are collected with includeInactive true and before the containers below are
    /// deactivated, so effects under hidden parts are still listed.
    /// </summary>
    void Awake() {
        uiSpriteFull = transform.FindChild("FullMask").GetComponent<UISprite>();
        uiPanelNewbieGuide = this.gameObject.GetComponent<UIPanel>();
        objContainer = transform.FindChild("Container").gameObject;
        uiWidgetHot = objContainer.transform.FindChild("hot").GetComponent<UIWidget>();
        uiSpriteLeft = objContainer.transform.FindChild("LeftMask").GetComponent<UISprite>();
        uiSpriteRight = objContainer.transform.FindChild("RightMask").GetComponent<UISprite>();
        uiSpriteBottom = objContainer.transform.FindChild("BottomMask").GetComponent<UISprite>();
        uiSpriteTop = objContainer.transform.FindChild("TopMask").GetComponent<UISprite>();
        uiEffectRegisters = gameObject.GetComponentsInChildren<UIEffectRegister>(true);
        uiSpriteFull.gameObject.SetActive(false);

        objContainerSceneOBJ = transform.FindChild("ContainerSceneOBJ").gameObject;
        uiWidgetHotSceneOBJ = objContainerSceneOBJ.transform.FindChild("hot").GetComponent<UIWidget>();
        uiSpriteLeftSceneOBJ = objContainerSceneOBJ.transform.FindChild("LeftMask").GetComponent<UISprite>();
        uiSpriteRightSceneOBJ = objContainerSceneOBJ.transform.FindChild("RightMask").GetComponent<UISprite>();
        uiSpriteBottomSceneOBJ = objContainerSceneOBJ.transform.FindChild("BottomMask").GetComponent<UISprite>();
        uiSpriteTopSceneOBJ = objContainerSceneOBJ.transform.FindChild("TopMask").GetComponent<UISprite>();

        objPreMask = transform.FindChild("premask").gameObject;
        objPreMask.gameObject.SetActive(false);

        objExit = transform.FindChild("ExitPanel").gameObject;
        objExit.SetActive(false);
        uiSubTip = transform.FindChild("TipContainer").GetComponent<NewbieGuidePanelSubTip>();
        uiSubDrama = transform.FindChild("DramaPanel").GetComponent<NewbieGuidePanelSubDrama>();
        uiSubDrama.gameObject.SetActive(false);
        uiSubSoft = transform.FindChild("SoftPanel").GetComponent<NewbieGuidePanelSubSoft>();
        uiSubSoft.gameObject.SetActive(false);

        objContainer.SetActive(false);
        objContainerSceneOBJ.SetActive(false);

        ExButton btnExit = objExit.transform.FindChild("Container/exit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(this.OnBtnExitNewGuideClick));

        // These six handler registrations must stay paired with the UnRegist calls in OnDestroy.
        // Otherwise the dispatcher keeps calling into a destroyed panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", this.OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("LoadUILateComplete", this.OnLoadUILateComplete);
        EventDispatcher.GameWorld.Regist("strNewbieGuideShowWidget", this.OnNewbieGuideShowWidget);
        EventDispatcher.GameWorld.Regist("strNewbieGuideClearWidget", this.OnNewbieGuideClearWidget);
        EventDispatcher.GameWorld.Regist("strNewbieGuidenNextWidget", this.OnNewbieGuideNextWidget);
        EventDispatcher.GameWorld.Regist("strNewbieGuidePreShowWidget", this.OnNewbieGuidePreShowWidget);

        UICamera.onScreenResize += this.ScreenSizeChanged;
    }

	void OnDestroy () {
        UICamera.onScreenResize -= this.ScreenSizeChanged;

        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", this.OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("LoadUILateComplete", this.OnLoadUILateComplete);
        EventDispatcher.GameWorld.UnRegist("strNewbieGuideShowWidget", this.OnNewbieGuideShowWidget);
        EventDispatcher.GameWorld.UnRegist("strNewbieGuideClearWidget", this.OnNewbieGuideClearWidget);
        EventDispatcher.GameWorld.UnRegist("strNewbieGuidenNextWidget", this.OnNewbieGuideNextWidget);
        EventDispatcher.GameWorld.UnRegist("strNewbieGuidePreShowWidget", this.OnNewbieGuidePreShowWidget);
    }

    /// <summary>
    /// Only raises the flag. The layout is redone in LateUpdate, and only if a step is current.
    /// </summary>
    void ScreenSizeChanged() {
        this.bWidgetHotPosAdjust = true;
    }

    /// <summary>
    /// The position checks run first so that a movement they detect sets bWidgetHotPosAdjust and is
    /// laid out in this same frame. The flag is cleared even when no step is current, so a stale
    /// resize does not apply to the next step.
    /// </summary>
    void LateUpdate() {
        if (newbieGuideCur != null) {
            this.CheckInFunTip();
            if (newbieGuideCur.nNewbieType == 1) {
                this.CheckNewbieGuideUIPanelHotPos();
            } else if (newbieGuideCur.nNewbieType == 2) {
                this.CheckNewbieGuideSceneOBJHotPos();
            }
        }

        if (bWidgetHotPosAdjust) {
            if (newbieGuideCur != null) {
                if (newbieGuideCur.nNewbieType == 1) {
                    this.UpdateNewbieGuideUIPanel();
                } else if(newbieGuideCur.nNewbieType == 2) {
                    this.UpdateNewbieGuideSceneOBJ();
                }
            }
            bWidgetHotPosAdjust = false;
        }
    }

    /// <summary>
    /// When the guide panel itself finishes loading, asks the manager to show any pending guide
    /// widget.
    /// </summary>
    object OnLoadUIComplete(params object[] objs) {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID) {
            CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
        }
        return null;
    }

    /// <summary>
    /// When a panel of UI type 6 finishes loading and it is the panel targeted by the current hard
    /// UI-widget step (nData1 matches), its type is changed to 3 through CUIManager.
    /// </summary>
    object OnLoadUILateComplete(params object[] objs) {
        int nForm = EventDispatcher.GetParamValue<int>(0, objs);
        GameObject objForm = EventDispatcher.GetParamValue<GameObject>(1, objs);
        int nUIType = CUIManager.singleton.GetUITypeByPanel(objForm);

        if (nUIType == 6 &&
            newbieGuideCur != null && newbieGuideCur.nSoft == 0 &&
            newbieGuideCur.nNewbieType == 1 && newbieGuideCur.nData1 == nForm) {
            CUIManager.singleton.ChangeUIPanelType(objForm, 3);
        }

        return null;
    }

    /// <summary>
    /// Re-enables the panel at its local origin and hides every sub-part. It then fetches the
    /// current step and calls the layout method for its type. A null step leaves the overlay active
    /// but empty.
    /// </summary>
    object OnNewbieGuideShowWidget(params object[] objs) {
        gameObject.SetActive(true);
        gameObject.transform.localPosition = Vector3.zero;
        objExit.SetActive(false);
        objContainer.SetActive(false);
        objContainerSceneOBJ.SetActive(false);
        uiSubDrama.gameObject.SetActive(false);
        this.bWidgetHotPosAdjust = false;
        uiSubTip.ClearTip();

        newbieGuideCur = CNewbieGuideManager.singleton.GetCurNewbieGuideStep();
        if (newbieGuideCur == null) {
            return null;
        }

        // The exit button appears only for steps with nFunOpen above 0.
        if (newbieGuideCur.nFunOpen > 0) {
            objExit.SetActive(true);
        }

        if (newbieGuideCur.nNewbieType == 1) {
            this.UpdateNewbieGuideUIPanel();
            CNewbieGuideUnitConfig last = CNewbieGuideManager.singleton.GetLastNewbieGuideStep();
            // When a UI-widget step follows a display-only drama step (type 8), the drama panel
            // stays up over the framed widget.
            if (last != null && last.nNewbieType == 8) {
                uiSubDrama.gameObject.SetActive(true);
            }
        } else if(newbieGuideCur.nNewbieType == 2) {
            this.UpdateNewbieGuideSceneOBJ();
        } else if (newbieGuideCur.nNewbieType == 3) {
            this.UpdateNewbieGuideDarma();
        } else if (newbieGuideCur.nNewbieType == 8) {
            this.UpdateNewbieGuideDarmaOnlyShow();
        }
        this.CheckInFunTip();

        // Plays the step's sound only when it is non-empty and differs from the last one played.
        if (!string.IsNullOrEmpty(newbieGuideCur.strSoundEffect)
            && !strSoundEffect.Equals(newbieGuideCur.strSoundEffect)) {
            this.strSoundEffect = newbieGuideCur.strSoundEffect;
            CSoundManager.singleton.PlayStaticEffect(this.strSoundEffect);
        }

        return null;
    }

    /// <summary>
    /// Full teardown: hides the full mask and the tip, forgets the step and all stored positions,
    /// resets the sound memory, and deactivates this panel. The deactivation stops LateUpdate until
    /// the show event reactivates it.
    /// </summary>
    object OnNewbieGuideClearWidget(params object[] objs) {
        this.ClearPreWidget();
        uiSpriteFull.gameObject.SetActive(false);
        newbieGuideCur = null;
        this.bWidgetHotPosAdjust = false;

        nUIPanelWidgetIDLast = 0;
        vPosUIPanelHotLast = Vector2.zero;
        vPosSceneOBJHotLast = Vector3.zero;
        objSceneOBJLast = null;
        vPosSceneOBJCameraLast = Vector3.zero;
        objSceneOBJCameraLast = null;

        objContainer.gameObject.SetActive(false);
        objContainerSceneOBJ.gameObject.SetActive(false);
        gameObject.SetActive(false);
        objExit.SetActive(false);
        uiSubDrama.gameObject.SetActive(false);
        uiSubTip.ClearTip();
        uiSubTip.gameObject.SetActive(false);

        this.strSoundEffect = string.Empty;

        return null;
    }

    /// <summary>
    /// Like the clear event, but it leaves the tip active and lets it show its next-step state. It
    /// leaves the full mask and the remembered sound as they are. The tip is a child of this
    /// now-inactive panel, so it becomes visible once the panel is shown again.
    /// </summary>
    object OnNewbieGuideNextWidget(params object[] objs) {
        this.ClearPreWidget();
        newbieGuideCur = null;
        this.bWidgetHotPosAdjust = false;

        nUIPanelWidgetIDLast = 0;
        vPosUIPanelHotLast = Vector2.zero;
        vPosSceneOBJHotLast = Vector3.zero;
        objSceneOBJLast = null;
        vPosSceneOBJCameraLast = Vector3.zero;
        objSceneOBJCameraLast = null;

        objContainer.SetActive(false);
        objContainerSceneOBJ.gameObject.SetActive(false);
        gameObject.SetActive(false);
        objExit.SetActive(false);
        uiSubDrama.gameObject.SetActive(false);
        uiSubTip.gameObject.SetActive(true);

        uiSubTip.UpdateUIByNextStep();

        return null;
    }

    object OnNewbieGuidePreShowWidget(params object[] objs) {
        objPreMask.gameObject.SetActive(true);
        return null;
    }

    private void ClearPreWidget() {
        objPreMask.gameObject.SetActive(false);
    }

    // ui panel object
    void UpdateNewbieGuideUIPanel() {
        // The stored widget ID and position are reset before any lookup. A failed lookup therefore
        // leaves nUIPanelWidgetIDLast at 0, and CheckNewbieGuideUIPanelHotPos will then accept the
        // widget when it appears and request a relayout. Each failed lookup hides the container.
        uiSpriteFull.gameObject.SetActive(false);
        this.ClearPreWidget();

        objContainer.SetActive(true);
        nUIPanelWidgetIDLast = 0;
        vPosUIPanelHotLast = Vector2.zero;

        if (newbieGuideCur == null) {
            objContainer.SetActive(false);
            return;
        }
        if (newbieGuideCur.nNewbieType != 1) {
            objContainer.SetActive(false);
            return;
        }

        if (newbieGuideCur.nSoft == 0) {
            uiSubSoft.gameObject.SetActive(false);
        }

        GameObject objUIPanel = CUIManager.singleton.GetUIPanelByID(newbieGuideCur.nData1);
        if (null == objUIPanel) {
            // The target panel is not loaded. For a hard step, the full mask blocks the screen
            // until the panel appears.
            if (newbieGuideCur.nSoft == 0) {
                uiSpriteFull.gameObject.SetActive(true);
            }
            objContainer.SetActive(false);
            return;
        }

        // The widget path comes from GetUIWidgetDynamicTarget applied to strWidgetName. FindChild
        // accepts slash-separated paths such as the "Container/exit" used in Awake.
        Transform transformUIPanelWidget = objUIPanel.transform.FindChild(CNewbieGuideManager.singleton.GetUIWidgetDynamicTarget(newbieGuideCur.strWidgetName));
        if (null == transformUIPanelWidget) {
            objContainer.SetActive(false);
            return;
        }

        // The BoxCollider's center and size define the rectangle to frame. A widget without one
        // cannot be framed.
        BoxCollider widgetBoxCollider = transformUIPanelWidget.gameObject.GetComponent<BoxCollider>();
        if (null == widgetBoxCollider) {
            objContainer.SetActive(false);
            return;
        }

        UIRoot rootCur = UIRoot.list[0];
        if (null == rootCur) {
            objContainer.SetActive(false);
            return;
        }

        if (UICamera.mainCamera == null) {
            objContainer.SetActive(false);
            return;
        }

        objContainer.SetActive(true);
        uiSpriteFull.gameObject.SetActive(false);

        // widget position calcuate
        CNewbieGuideManager.singleton.RecordUIPanelWidgetOBJID(transformUIPanelWidget.gameObject.GetInstanceID());
        // Adds up only the local translations from the widget to the root, ignoring ancestor scale
        // and rotation. For example, a widget at (20,10) under a panel at (100,-50) under a root
        // at (0,0) sums to (120,-40).
        float nPositionLocalXSum = 0;
        float nPositionLocalYSum = 0;
        Transform transformCur = transformUIPanelWidget.transform;
        while (true) {
            nPositionLocalXSum += transformCur.localPosition.x;
            nPositionLocalYSum += transformCur.localPosition.y;
            Transform transformParent = transformCur.parent;
            if (null == transformParent) {
                break;
            } else {
                transformCur = transformParent;
            }
        }
        // This stores the Transform's instance ID, which is the one CheckNewbieGuideUIPanelHotPos
        // compares. The manager above is given the GameObject's ID instead.
        this.nUIPanelWidgetIDLast = transformUIPanelWidget.GetInstanceID();
        this.vPosUIPanelHotLast.x = nPositionLocalXSum;
        this.vPosUIPanelHotLast.y = nPositionLocalYSum;

        // Worked example: a sum of (120,-40), a collider center of (0,5) and a size of (81,40)
        // give a hot center of (120,-35), a width of 81 and a height of 40.
        int nPositionX = Mathf.RoundToInt(nPositionLocalXSum + widgetBoxCollider.center.x);
        int nPositionY = Mathf.RoundToInt(nPositionLocalYSum + widgetBoxCollider.center.y);
        int nWidth = Mathf.RoundToInt(widgetBoxCollider.size.x);
        int nHeight = Mathf.RoundToInt(widgetBoxCollider.size.y);

        // hot widget position adjust
        this.uiWidgetHot.transform.localPosition = new Vector3(nPositionX, nPositionY, 0);
        if (newbieGuideCur.nHotShow != 0) {
            this.uiWidgetHot.gameObject.SetActive(true);
        } else {
            this.uiWidgetHot.gameObject.SetActive(false);
        }

        // mask widget position adjust
        int nWidgetLeft = nPositionX - nWidth / 2;
        int nWidgetBottom = nPositionY - nHeight / 2;
        int nWidgetRight = nPositionX + nWidth / 2;
        int nWidgetTop = nPositionY + nHeight / 2;

        // Gives the screen size in UI units. For example, 1920×1080 pixels at a
        // pixelSizeAdjustment of 0.5 gives 960×540.
        int nWidthUI = Mathf.RoundToInt(UICamera.mainCamera.pixelWidth * rootCur.pixelSizeAdjustment);
        int nHeightUI = Mathf.RoundToInt(UICamera.mainCamera.pixelHeight * rootCur.pixelSizeAdjustment);
        
        // left
        uiSpriteLeft.leftAnchor.absolute = 0;
        // The hole's edges are in coordinates centred on the screen. Adding half the UI width or
        // height turns them into distances from the left or bottom edge. With a width of 960, the
        // left edge 80 becomes 560.
        uiSpriteLeft.rightAnchor.absolute = nWidgetLeft + nWidthUI / 2;
        uiSpriteLeft.bottomAnchor.absolute = 0;
        uiSpriteLeft.topAnchor.absolute = 0;

        // right
        uiSpriteRight.leftAnchor.absolute = nWidgetRight + nWidthUI / 2;
        uiSpriteRight.rightAnchor.absolute = 0;
        uiSpriteRight.bottomAnchor.absolute = 0;
        uiSpriteRight.topAnchor.absolute = 0;

        // bottom
        uiSpriteBottom.leftAnchor.absolute = nWidgetLeft + nWidthUI / 2;
        uiSpriteBottom.rightAnchor.absolute = nWidgetRight + nWidthUI / 2;
        uiSpriteBottom.bottomAnchor.absolute = 0;
        uiSpriteBottom.topAnchor.absolute = nWidgetBottom + nHeightUI / 2;

        // top
        uiSpriteTop.leftAnchor.absolute = nWidgetLeft + nWidthUI / 2;
        uiSpriteTop.rightAnchor.absolute = nWidgetRight + nWidthUI / 2;
        uiSpriteTop.bottomAnchor.absolute = nWidgetTop + nHeightUI / 2;
        uiSpriteTop.topAnchor.absolute = 0;

        // sub tip
        uiSubTip.gameObject.SetActive(true);
        // The tip is placed from the hot center and the step data.
        uiSubTip.UpdateUI(nPositionX, nPositionY, newbieGuideCur);

        // change by mask show
        uiSpriteLeft.gameObject.SetActive(true);
        uiSpriteRight.gameObject.SetActive(true);
        uiSpriteBottom.gameObject.SetActive(true);
        uiSpriteTop.gameObject.SetActive(true);
        // With nMaskShow 0, all four masks are hidden while the hot marker and tip stay visible.
        if (newbieGuideCur.nMaskShow == 0) {
            uiSpriteLeft.gameObject.SetActive(false);
            uiSpriteRight.gameObject.SetActive(false);
            uiSpriteBottom.gameObject.SetActive(false);
            uiSpriteTop.gameObject.SetActive(false);
        }

        // The layout is still computed for an inactive widget, but the container and tip stay
        // hidden until CheckNewbieGuideUIPanelHotPos sees the widget become active.
        if (!transformUIPanelWidget.gameObject.activeInHierarchy) {
            objContainer.SetActive(false);
            uiSubTip.gameObject.SetActive(false);
        }

        // Soft steps drop the masks and tip and hand the widget, the hot marker and the center to
        // the soft panel.
        if (newbieGuideCur.nSoft != 0) {
            objContainer.SetActive(false);
            uiSubTip.gameObject.SetActive(false);
            uiSubSoft.gameObject.SetActive(true);
            uiSubSoft.UpdateNewbieGuideUIPanelBySoft(transformUIPanelWidget, uiWidgetHot, nPositionX, nPositionY, newbieGuideCur);
            if (!transformUIPanelWidget.gameObject.activeInHierarchy) {
                uiSubSoft.gameObject.SetActive(false);
            }
        } else {
            uiSubSoft.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only on hard steps, and only on the transition: it sets alpha to 0 when a function tip
    /// opens and to 1 when it closes. Effects are then parked far away or returned to their
    /// parent's origin. Because they are returned to Vector3.zero, every effect must sit at its
    /// parent's origin.
    /// </summary>
    void CheckInFunTip() {
        if (newbieGuideCur == null) {
            return;
        }
        if (newbieGuideCur.nSoft != 0) {
            return;
        }
        if (CUIManager.singleton.IsInFunTip() && this.uiPanelNewbieGuide.alpha != 0) {
            this.uiPanelNewbieGuide.alpha = 0;
            foreach (UIEffectRegister ui in uiEffectRegisters) {
                if (ui != null) {
                    ui.gameObject.transform.localPosition = this.POS_EFFECT_DISABLE;
                }
            }
        } else if (!CUIManager.singleton.IsInFunTip() && this.uiPanelNewbieGuide.alpha == 0) {
            this.uiPanelNewbieGuide.alpha = 1;
            foreach (UIEffectRegister ui in uiEffectRegisters) {
                if (ui != null) {
                    ui.gameObject.transform.localPosition = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// The per-frame watcher for UI-widget steps. It redoes the same hierarchy sum as the layout
    /// and keeps the container, tip or soft panel in step with the widget's activeInHierarchy. It
    /// requests a relayout when the sum differs from the one stored. If the panel is missing, it
    /// hides the tip but leaves the full mask alone.
    /// </summary>
    void CheckNewbieGuideUIPanelHotPos() {
        if (newbieGuideCur == null) {
            return;
        }
        if (newbieGuideCur.nNewbieType != 1) {
            return;
        }

        GameObject objUIPanel = CUIManager.singleton.GetUIPanelByID(newbieGuideCur.nData1);
        if (null == objUIPanel) {
            uiSubTip.gameObject.SetActive(false);
            if (newbieGuideCur.nSoft != 0 && uiSubSoft.gameObject.activeSelf) {
                uiSubSoft.gameObject.SetActive(false);
            }
            return;
        }

        Transform transformUIPanelWidget = objUIPanel.transform.FindChild(CNewbieGuideManager.singleton.GetUIWidgetDynamicTarget(newbieGuideCur.strWidgetName));
        if (null == transformUIPanelWidget) {
            if (newbieGuideCur.nSoft != 0 && uiSubSoft.gameObject.activeSelf) {
                uiSubSoft.gameObject.SetActive(false);
            }
            return;
        }

        // If a different widget now matches the path, tracking stops here and no relayout is
        // requested.
        if (nUIPanelWidgetIDLast != 0 && nUIPanelWidgetIDLast != transformUIPanelWidget.GetInstanceID()) { // widget changed
            return;
        }

        BoxCollider widgetBoxCollider = transformUIPanelWidget.gameObject.GetComponent<BoxCollider>();
        if (null == widgetBoxCollider) {
            return;
        }

        // widget position calcuate
        float nPositionLocalXSum = 0;
        float nPositionLocalYSum = 0;
        Transform transformCur = transformUIPanelWidget.transform;
        while (true) {
            nPositionLocalXSum += transformCur.localPosition.x;
            nPositionLocalYSum += transformCur.localPosition.y;
            Transform transformParent = transformCur.parent;
            if (null == transformParent) {
                break;
            } else {
                transformCur = transformParent;
            }
        }

        if (newbieGuideCur.nSoft == 0) {
            if (!transformUIPanelWidget.gameObject.activeInHierarchy) {
                if (objContainer.activeSelf) {
                    objContainer.SetActive(false);
                }
                if (uiSubTip.gameObject.activeSelf) {
                    uiSubTip.gameObject.SetActive(false);
                }
            } else {
                if (!objContainer.activeSelf) {
                    objContainer.SetActive(true);
                }
                if (!uiSubTip.gameObject.activeSelf) {
                    uiSubTip.gameObject.SetActive(true);
                    // The tip is told its hot target is visible again whenever this check re-shows
                    // it.
                    uiSubTip.UpdateUIByHotVisiable(true);
                }
            }
        } else {
            if (!transformUIPanelWidget.gameObject.activeInHierarchy) {
                if (uiSubSoft.gameObject.activeSelf) {
                    uiSubSoft.gameObject.SetActive(false);
                }
            } else {
                if (!uiSubSoft.gameObject.activeSelf) {
                    uiSubSoft.gameObject.SetActive(true);
                }
            }
        }

        // Uses Mathf.Approximately on each axis, so only a change beyond float rounding counts as
        // a move.
        if (!Mathf.Approximately(vPosUIPanelHotLast.x, nPositionLocalXSum) ||
            !Mathf.Approximately(vPosUIPanelHotLast.y, nPositionLocalYSum)) { // position changed
            this.bWidgetHotPosAdjust = true;
        }
    }

    // scene object
    void UpdateNewbieGuideSceneOBJ() {
        // Looks up the object and camera by name with GameObject.Find, which finds only active
        // objects. objSceneOBJLast and objSceneOBJCameraLast are set before later checks can fail,
        // while the stored positions stay at zero. If a later check fails, the watcher then sees a
        // difference and retries this layout each frame.
        uiSpriteFull.gameObject.SetActive(false);
        objContainerSceneOBJ.gameObject.SetActive(false);
        vPosSceneOBJHotLast = Vector3.zero;
        objSceneOBJLast = null;
        vPosSceneOBJCameraLast = Vector3.zero;
        objSceneOBJCameraLast = null;

        if (newbieGuideCur == null) {
            return;
        }
        if (newbieGuideCur.nNewbieType != 2) {
            return;
        }

        objSceneOBJLast = GameObject.Find(newbieGuideCur.strWidgetName);
        if (null == objSceneOBJLast) {
            return;
        }

        objSceneOBJCameraLast = GameObject.Find(newbieGuideCur.strWidgetCamera);
        if (null == objSceneOBJCameraLast) {
            return;
        }

        Camera cameraSceneOBJ = objSceneOBJCameraLast.camera;
        if (null == cameraSceneOBJ) {
            return;
        }

        BoxCollider objColliderSceneOBJ = objSceneOBJLast.gameObject.GetComponent<BoxCollider>();
        if (null == objColliderSceneOBJ) {
            return;
        }

        UIRoot rootCur = UIRoot.list[0];
        if (null == rootCur) {
            return;
        }

        if (UICamera.mainCamera == null) {
            return;
        }

        // The pre-mask is hidden only after every lookup succeeds, so it stays up while the scene
        // target is missing.
        this.ClearPreWidget();
        objContainerSceneOBJ.SetActive(true);

        vPosSceneOBJHotLast = objSceneOBJLast.transform.position;
        vPosSceneOBJCameraLast = objSceneOBJCameraLast.transform.position;

        // Builds the collider center from the object position plus the collider center, then two
        // opposite xy corners offset by half the size. Z is unchanged, and object rotation and
        // scale are not applied.
        Vector3 screenPosWldCenter = objSceneOBJLast.transform.position;
        screenPosWldCenter += objColliderSceneOBJ.center;
        Vector3 screenPosWldRight = screenPosWldCenter;
        screenPosWldRight.x += objColliderSceneOBJ.size.x / 2;
        screenPosWldRight.y -= objColliderSceneOBJ.size.y / 2;
        Vector3 screenPosWldLeft = screenPosWldCenter;
        screenPosWldLeft.x -= objColliderSceneOBJ.size.x / 2;
        screenPosWldLeft.y += objColliderSceneOBJ.size.y / 2;

        Vector3 screenPosPortCenter = cameraSceneOBJ.WorldToViewportPoint(screenPosWldCenter);
        Vector3 screenPosPortRight = cameraSceneOBJ.WorldToViewportPoint(screenPosWldRight);
        Vector3 screenPosPortLeft = cameraSceneOBJ.WorldToViewportPoint(screenPosWldLeft);

        int nWidthUI = Mathf.RoundToInt(UICamera.mainCamera.pixelWidth * rootCur.pixelSizeAdjustment);
        int nHeightUI = Mathf.RoundToInt(UICamera.mainCamera.pixelHeight * rootCur.pixelSizeAdjustment);
        // Maps viewport coordinates (0 to 1) onto a UI space centred on the screen. For example, x
        // 0.75 with a width of 960 gives 240, and y 0.4 with a height of 540 gives -54.
        float nWidget3DPositionX = (screenPosPortCenter.x - 0.5f) * nWidthUI;
        float nWidget3DPositionY = (screenPosPortCenter.y - 0.5f) * nHeightUI;
        int nPositionX = Mathf.RoundToInt(nWidget3DPositionX);
        int nPositionY = Mathf.RoundToInt(nWidget3DPositionY);
        // The width is the horizontal viewport distance between the corners times the UI width
        // times 0.8. For example, corners at 0.6 and 0.85 give 0.25 * 960 * 0.8 = 192.
        int nWidgetWidth = Mathf.RoundToInt(Mathf.Abs(screenPosPortLeft.x - screenPosPortRight.x) * nWidthUI * CORRECTION_FACTOR_HOT_3D);
        int nWidgetHeight = Mathf.RoundToInt(Mathf.Abs(screenPosPortLeft.y - screenPosPortRight.y) * nHeightUI * CORRECTION_FACTOR_HOT_3D);

        // hot widget position adjust
        this.uiWidgetHotSceneOBJ.transform.localPosition = new Vector3(nPositionX, nPositionY, 0);
        if (newbieGuideCur.nHotShow != 0) {
            this.uiWidgetHotSceneOBJ.gameObject.SetActive(true);
        } else {
            this.uiWidgetHotSceneOBJ.gameObject.SetActive(false);
        }

        // mask widget position adjust
        int nWidgetLeft = nPositionX - nWidgetWidth / 2;
        int nWidgetBottom = nPositionY - nWidgetHeight / 2;
        int nWidgetRight = nPositionX + nWidgetWidth / 2;
        int nWidgetTop = nPositionY + nWidgetHeight / 2;

        // left
        uiSpriteLeftSceneOBJ.leftAnchor.absolute = 0;
        uiSpriteLeftSceneOBJ.rightAnchor.absolute = nWidgetLeft + nWidthUI / 2;
        uiSpriteLeftSceneOBJ.bottomAnchor.absolute = 0;
        uiSpriteLeftSceneOBJ.topAnchor.absolute = 0;

        // right
        uiSpriteRightSceneOBJ.leftAnchor.absolute = nWidgetRight + nWidthUI / 2;
        uiSpriteRightSceneOBJ.rightAnchor.absolute = 0;
        uiSpriteRightSceneOBJ.bottomAnchor.absolute = 0;
        uiSpriteRightSceneOBJ.topAnchor.absolute = 0;

        // bottom
        uiSpriteBottomSceneOBJ.leftAnchor.absolute = nWidgetLeft + nWidthUI / 2;
        uiSpriteBottomSceneOBJ.rightAnchor.absolute = nWidgetRight + nWidthUI / 2;
        uiSpriteBottomSceneOBJ.bottomAnchor.absolute = 0;
        uiSpriteBottomSceneOBJ.topAnchor.absolute = nWidgetBottom + nHeightUI / 2;

        // top
        uiSpriteTopSceneOBJ.leftAnchor.absolute = nWidgetLeft + nWidthUI / 2;
        uiSpriteTopSceneOBJ.rightAnchor.absolute = nWidgetRight + nWidthUI / 2;
        uiSpriteTopSceneOBJ.bottomAnchor.absolute = nWidgetTop + nHeightUI / 2;
        uiSpriteTopSceneOBJ.topAnchor.absolute = 0;

        // sub tip
        uiSubTip.gameObject.SetActive(true);
        uiSubTip.UpdateUI(nPositionX, nPositionY, newbieGuideCur);
    }

    /// <summary>
    /// Requests a relayout when the target or the camera has moved more than 0.0001 world units
    /// since the last layout. Rotation of either one is not checked.
    /// </summary>
    void CheckNewbieGuideSceneOBJHotPos() {
        if (newbieGuideCur == null) {
            return;
        }
        if (newbieGuideCur.nNewbieType != 2) {
            return;
        }
        if (null == objSceneOBJLast) {
            return;
        }
        if (null == objSceneOBJCameraLast) {
            return;
        }

        if (Vector3.Distance(vPosSceneOBJHotLast, objSceneOBJLast.transform.position) > 0.0001f ||
            Vector3.Distance(vPosSceneOBJCameraLast, objSceneOBJCameraLast.transform.position) > 0.0001f) {
            this.bWidgetHotPosAdjust = true;
        }
    }

    // drama
    void UpdateNewbieGuideDarma() {
        // For a type 3 drama step, hides all framing parts and the tip and fills the drama panel
        // from the step. Any other type leaves everything hidden.
        uiSpriteFull.gameObject.SetActive(false);
        this.ClearPreWidget();

        this.objContainer.gameObject.SetActive(false);
        this.objContainerSceneOBJ.gameObject.SetActive(false);
        this.uiSubDrama.gameObject.SetActive(false);
        this.uiSubTip.gameObject.SetActive(false);

        if (newbieGuideCur == null) {
            return;
        }
        if (newbieGuideCur.nNewbieType != 3) {
            return;
        }

        uiSubDrama.gameObject.SetActive(true);
        uiSubDrama.UpdateUI(newbieGuideCur);
    }

    /// <summary>
    /// The type 8 variant uses the drama panel's display-only update. The show handler keeps this
    /// panel up if the following step is a UI-widget step.
    /// </summary>
    void UpdateNewbieGuideDarmaOnlyShow() {
        uiSpriteFull.gameObject.SetActive(false);
        this.ClearPreWidget();

        this.objContainer.gameObject.SetActive(false);
        this.objContainerSceneOBJ.gameObject.SetActive(false);
        this.uiSubDrama.gameObject.SetActive(false);
        this.uiSubTip.gameObject.SetActive(false);

        if (newbieGuideCur == null) {
            return;
        }
        if (newbieGuideCur.nNewbieType != 8) {
            return;
        }

        uiSubDrama.gameObject.SetActive(true);
        uiSubDrama.UpdateUIByOnlyShow(newbieGuideCur);
    }

    /// <summary>
    /// Reachable only while the exit panel is shown, that is, for steps with nFunOpen above 0. The
    /// exit itself is handled by the manager.
    /// </summary>
    void OnBtnExitNewGuideClick() {
        CNewbieGuideManager.singleton.ExitNewGuide();
    }
}
