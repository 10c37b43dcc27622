/*
 * Fills one row of a rank-reward list with a rank or rank-range label, a striped background and a
 * row of item icons cloned from a hidden template. Awake caches the child widgets and hides the
 * templates. The owning list then calls ShowInfo once per row, passing the row's config and its
 * index.
 */
using System.Collections.Generic;
using static CConfig;
using UnityEngine;
using Object = UnityEngine.Object;
using Network;


public class AwakeBoxAwardItem : MonoBehaviour {

    /// <summary>
    /// Hides the value label and the icon template; the template is used only as the clone source
    /// in ShowInfo.
    /// </summary>
    void Awake() {
        bg = transform.FindChild( "bg" ).gameObject;
        m_labelRank = transform.FindChild( "rank" ).GetComponent<UILabel>();
        m_labelValue = transform.FindChild( "value" ).GetComponent<UILabel>();
        m_labelValue.gameObject.SetActive( false );
        m_itemIcon = transform.FindChild( "ItemIcon" ).GetComponent<ItemIconObject>();
        m_itemIcon.gameObject.SetActive( false );
    }

    public void ShowInfo( CAwardUnitConfig config, int nIndex ) {
        if ( null == config ) {
            return;
        }
        string rank = string.Empty;
        // Differing bounds give a range: data0 4 and data1 10 give "4-10". Equal bounds give a
        // single number.
        if ( config.data0 != config.data1 ) {
            rank = config.data0.ToString() + "-" + config.data1.ToString();
        } else {
            rank = config.data0.ToString();
        }
        // Only the first four rows get an NGUI colour tag; rows from index 4 on keep the label's
        // default colour.
        if ( nIndex == 0 ) {
            rank = "[ffa800]" + rank + "[-]";
        } else if ( nIndex == 1 ) {
            rank = "[aa65ff]" + rank + "[-]";
        } else if ( nIndex == 2 ) {
            rank = "[00a2ff]" + rank + "[-]";
        } else if ( nIndex == 3 ) {
            rank = "[a2ff00]" + rank + "[-]";
        }
        rank = CString.FormatStr( "boss_rank", rank );
        m_labelRank.text = rank;
        // Even rows hide the background and odd rows show it, which stripes the list.
        if ( nIndex % 2 == 0 ) {
            Utils.SetActiveSafety( bg, false );
        } else {
            Utils.SetActiveSafety( bg, true );
        }
        List<AwardInfo> list = config.GetAwardList( false );
        string strValue = string.Empty;
        // Each award whose type ID resolves to a config gets a clone of the template. Icons are
        // spaced 90 units apart by list index i, so an unresolved award leaves a gap in the row.
        for ( int i = 0; i < list.Count; i++ ) {
            CItemTypeUnitConfig itemType = ItemType.GetItemTypeByID( list[i].awardTypeID );
            if ( null != itemType ) {
                ItemIconObject itemIcon = NGUITools.AddChild( gameObject, m_itemIcon.gameObject ).GetComponent<ItemIconObject>();
                itemIcon.SetData( itemType.nID, 0, 0, false, false, 0, false, false );
                UILabel amountLabel = itemIcon.transform.FindChild( "amount" ).GetComponent<UILabel>();
                amountLabel.text = "*" + list[i].awardValue.ToString();
                itemIcon.gameObject.SetActive( true );
                itemIcon.transform.localPosition = new Vector3( m_itemIcon.transform.localPosition.x + i * 90, m_itemIcon.transform.localPosition.y );
                itemIcon.transform.localScale = m_itemIcon.transform.localScale;
            }
        }
        m_labelValue.text = strValue;
    }

    private GameObject bg;
    private UILabel m_labelRank;
    private UILabel m_labelValue;
    private ItemIconObject m_itemIcon;
}
