/*
 * Hosts the item tip popup and coordinates its two child pages through global events and shared
 * CGlobalData state. When the item tips UI reports it has loaded, the popup resets its layout and
 * refreshes the info page and the drop-source help page from CGlobalData.nowShowTipsItemInfo. It
 * shows the help page beside a shifted info page only when nowShowTipsIsShowDropPanel is set. A
 * mask click, or the visibility event sent by either page, destroys the whole popup and clears the
 * tip globals.
 */
using UnityEngine;

public class ItemTipsPanel : MonoBehaviour {

    private GameObject m_sprMask;

    private ItemTipsSubInfoPage m_subInfoPage;
    private ItemTipsSubHelpPage m_subHelpPage;

    /// <summary>
    /// Info page offset while the help page is visible; otherwise the info page sits at the origin.
    /// </summary>
    private Vector3 m_posTipsShow = new Vector3(-200, 0, 0);

    private void Awake()
    {
        CreateUI();

        // Registered here and removed in OnDestroy with the same delegates, so a destroyed panel
        // stops receiving these world events.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strItemTipJump", OnItemTipHelpJumpEvent);
        EventDispatcher.GameWorld.Regist("strItemTipChangeHelpPageVisible", OnSetHelpPageVisibleEvent);    
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strItemTipJump", OnItemTipHelpJumpEvent);
        EventDispatcher.GameWorld.UnRegist("strItemTipChangeHelpPageVisible", OnSetHelpPageVisibleEvent);  
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIType = EventDispatcher.GetParamValue<int>(0, objs);

        // The first parameter is a UI type; loads of any other type are ignored.
        if (nUIType == (int)EUIType.ItemTipsUI)
        {
            InitScreen();
        }

        return null;
    }

    private object OnItemTipHelpJumpEvent(params object[] objs)
    {
        CItemDropSubUnitConfig dropConfig = EventDispatcher.GetParamValue<CItemDropSubUnitConfig>(0, objs);
        if (dropConfig != null)
        {
            // InitScreen clears this flag again the next time the tips UI finishes loading.
            CGlobalData.bShowTipReturnFromDuplicate = true;
            // Runs before JumpPanel so the duplicate globals are already set when the jump
            // happens; it reads nowShowTipsItemInfo, which must still be non-null here.
            SetDuplicateInfo(dropConfig);
            Utils.JumpPanel(dropConfig);    
        }
        return null;
    } 

    private object OnSetHelpPageVisibleEvent(params object[] objs)
    {
        // The handler closes the entire popup rather than toggling the help page.
        OnMaskClickEvent(null);
        return null;
    }

    private void InitScreen()
    {
        CGlobalData.bShowTipReturnFromDuplicate = false;
        ResetDisplay();
        ItemTipsInfo info = CGlobalData.nowShowTipsItemInfo;
        // With no item to show, both pages keep the reset layout and the help page stays hidden.
        if (info == null)
        {
            return;
        }

        m_subInfoPage.UpdateDisplay();
        m_subHelpPage.UpdateDisplay();

        CheckHelpPageDisplay();
    }

    private void CreateUI()
    {
        if (m_sprMask == null)
        {
            m_sprMask = transform.FindChild("bgMask").gameObject;
            UIEventListener.Get(m_sprMask).onClick = OnMaskClickEvent;
        }
        if (m_subInfoPage == null)
        {
            m_subInfoPage = transform.FindChild("TipsPanel").GetComponent<ItemTipsSubInfoPage>();
        }
        if (m_subHelpPage == null)
        {
            m_subHelpPage = transform.FindChild("HelpPanel").GetComponent<ItemTipsSubHelpPage>();
            m_subHelpPage.gameObject.SetActive(false);
        }
    }

    private void OnMaskClickEvent(GameObject go)
    {
        // The popup is destroyed first, then the globals describing the shown item are cleared so
        // a later open does not inherit their values.
        CUIManager.singleton.DestroyUI(gameObject, false);
        CGlobalData.nowShowTipsItemInfo = null;
        CGlobalData.nowShowTipsIsShowDropBtn = false;
        CGlobalData.nowShowTipsIsShowDropPanel = false;
        CGlobalData.nowShowTipsIsShowDropJumpBtn = false;
    }

    private void ResetDisplay()
    {
        m_subHelpPage.gameObject.SetActive(false);
        m_subInfoPage.transform.localPosition = Vector3.zero;
    }

    private void CheckHelpPageDisplay()
    {
        if (!CGlobalData.nowShowTipsIsShowDropPanel)
        {
            m_subHelpPage.gameObject.SetActive(false);
            m_subInfoPage.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_subHelpPage.gameObject.SetActive(true);
            m_subInfoPage.transform.localPosition = m_posTipsShow;
        }
    }

    private void SetDuplicateInfo(CItemDropSubUnitConfig dropConfig)
    {
        // Only the two wipe drop types record anything. For a wipe type, the item's type ID and
        // max amount are copied from the shown tip. When the player's progress step for that
        // duplicate line reaches nDropParam, the wipe mode becomes 1: for example, step 12 against
        // param 10 gives 1.
        if (dropConfig.nDropType == (int)EItemDropType.NormalDuplicateWipe)
        {
            CGlobalData.nDuplicateWipeItemTypeID = CGlobalData.nowShowTipsItemInfo.nItemTypeID;
            CGlobalData.nDuplicateWipeMaxItemNum = CGlobalData.nowShowTipsItemInfo.nMaxAmount;
            if (CData.duplicate.nNormalDuplicateStep >= dropConfig.nDropParam)
            {
                CGlobalData.nDuplicateWipeModel = 1;
            }
            else
            {
                CGlobalData.nDuplicateModel = 0;
            }
        }
        else if (dropConfig.nDropType == (int)EItemDropType.EssenceDuplicateWipe)
        {
            CGlobalData.nDuplicateWipeItemTypeID = CGlobalData.nowShowTipsItemInfo.nItemTypeID;
            CGlobalData.nDuplicateWipeMaxItemNum = CGlobalData.nowShowTipsItemInfo.nMaxAmount;         
            if (CData.duplicate.nEssenceDuplicateStep >= dropConfig.nDropParam)
            {
                CGlobalData.nDuplicateWipeModel = 1;
            }
            else
            {
                CGlobalData.nDuplicateModel = 0;
            }
        }  
    }  
}
