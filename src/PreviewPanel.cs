using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The draws' preview (panel 3012, their btnPreview): the rows of preview_award.csv's page
/// CGlobalData.nPreviewAwardPage (1 the heroes' draw, by hero type; 2 the equipment draw and any
/// other page the extreme draw, by item type), one PreviewEquipItem cell a row.
/// </summary>
public class PreviewPanel : MonoBehaviour
{
    private UIGrid grid;
    private GameObject goCell;

    void Awake()
    {
        grid = transform.FindChild("MainPanel/ScrollView/Grid").GetComponent<UIGrid>();
        goCell = grid.transform.FindChild("PreviewEquipItem").gameObject;
        goCell.SetActive(false);
        UIEventListener.Get(transform.FindChild("MainPanel/btnClose").gameObject).onClick = OnClickClose;

        EventDispatcher.GameWorld.Regist(EventID.LoadUIComplete, OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventID.LoadUIComplete, OnLoadUIComplete);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        if (EventDispatcher.GetParamValue<int>(0, objs) == CUIIDDefine.UI_PREVIER_AWARD_PANEL)
        {
            InitScreen();
        }
        return null;
    }

    private void InitScreen()
    {
        bool bGenerals = CGlobalData.nPreviewAwardPage == (int)CPreviewAwardConfig.AwardType.Generals;
        List<CPreviewUnitConfig> lstConfig = bGenerals ? CConfig.preview.GetCallGeneralsAward() : CConfig.preview.GetDrawItemsAward(CGlobalData.nPreviewAwardPage);
        foreach (CPreviewUnitConfig config in lstConfig)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, goCell);
            go.SetActive(true);
            go.GetComponent<PreviewEquipItem>().SetRoleIcon(config.nRank, bGenerals ? config.nGeneralsTypeID : config.nItemTypeID);
        }
        grid.Reposition();
    }

    private void OnClickClose(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }
}
