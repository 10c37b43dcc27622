/*
 * Shows the city pub ranking in a recycled scroll list. SetData pulls the rank list from CData,
 * shows or hides a no-data label, and resets the wrap range. The wrap content then calls
 * OnInitializeItem for each visible row with its real index. CreateUI is guarded by bCreateUI, so
 * Awake and SetData can both call it while the pooled rows are built only once.
 */
using System.Collections.Generic;
using UnityEngine;

#region Const

public class CityPubRank : MonoBehaviour
{
    private const int COL_SPACE = 50; //每行间隔高度,自动根据该值换行
    #region property

    //scrollView组件
    private UIScrollView m_scView;
    //元件
    private GameObject m_rankCell;
    private ScrollViewWrapContent m_wrapBag;
    private UILabel txtNoData;
    private bool bCreateUI = false;
    private List<CCityPubRankUnitData> lstRank = new List<CCityPubRankUnitData> ();
    private List<CityPubRankSubCell> m_listChilds = new List<CityPubRankSubCell> ();
    #endregion

    #region method

    private void Awake ()
    {
        CreateUI ();
    }

    private void CreateUI ()
    {
        if (!bCreateUI) {
            m_scView = transform.FindChild ("Scroll View").GetComponent<UIScrollView> ();
            m_rankCell = m_scView.transform.FindChild ("RankCell").gameObject;
            Utils.SetActiveSafety (m_rankCell, false);
            m_wrapBag = m_scView.transform.FindChild ("GameObject").GetComponent<ScrollViewWrapContent> ();
            m_wrapBag.onInitializeItem = OnInitializeItem;
            // Pooled rows are created from the hidden RankCell template at COL_SPACE spacing;
            // because rows are reused, OnInitializeItem must fully reset each one it receives.
            m_listChilds = m_wrapBag.InitChilds<CityPubRankSubCell> (m_rankCell, 1, 18, 0, COL_SPACE, false);//初始化滚动父物体
            m_wrapBag.InitWrapInfo (COL_SPACE, string.Empty);
            txtNoData = transform.FindChild ("txtNoData").GetComponent<UILabel> ();
            bCreateUI = true;
        }
    }

    public void SetData ()
    {
        CreateUI ();
        lstRank = CData.cityInfo.nowPubInfo.GetCityPubRankData ();
        if (lstRank.Count > 0) {
            // The label is hidden by scaling it to zero rather than deactivating it.
            txtNoData.transform.localScale = Vector3.zero;
        } else {
            txtNoData.transform.localScale = Vector3.one; 
        }
        InitScrollViewWrapInfo ();
    }

    private void InitScrollViewWrapInfo ()
    {
        m_wrapBag.minIndex = 0;
        // maxIndex is set to Count, one past the last valid entry; OnInitializeItem hides any row
        // whose index reaches Count.
        m_wrapBag.maxIndex = lstRank.Count;
        m_wrapBag.SortBasedOnScrollMovement ();
    }


    private void OnInitializeItem (GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null) {
            go.SetActive (true);
            // Negative indices leave the row active but untouched.
            if (realIndex < 0) {
                return;
            }
            int iIndex = realIndex;
            // The loop looks up a single sub-cell named "0", so wIndex equals realIndex; realIndex
            // 4 shows entry 4 as rank 5.
            for (int i = 0; i < 1; i++) {
                int wIndex = iIndex + i;
                Transform tf = go.transform.FindChild ("" + i);
                if (tf != null) {
                    CityPubRankSubCell rcell = tf.GetComponent<CityPubRankSubCell> ();
                    if (rcell != null) {
                        rcell.gameObject.SetActive (true);
                        if (wIndex < lstRank.Count && wIndex >= 0) {
                            rcell.SetData (wIndex + 1, lstRank [wIndex]);
                        } else {
                            rcell.gameObject.SetActive (false);
                            // When the first sub-cell is out of range the whole row is hidden, so
                            // no blank rows appear past the end of the list.
                            if (i == 0) {
                                go.SetActive (false);
                            }
                        }
                    }
                }
               
            }
        }
    }
    #endregion
}
#endregion
