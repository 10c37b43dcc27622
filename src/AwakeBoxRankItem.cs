using UnityEngine;

/// <summary>
/// One row of the event's point ranking: rank, player name and points. ShowInfo can come before
/// the row is first activated, so the widgets are looked up on demand.
/// </summary>
public class AwakeBoxRankItem : MonoBehaviour {

    void Awake() {
        CreateUI();
    }

    void CreateUI() {
        if ( m_bCreateUI ) {
            return;
        }
        m_bCreateUI = true;
        bg = transform.FindChild( "bg" ).gameObject;
        m_labelRank = transform.FindChild( "rank" ).GetComponent<UILabel>();
        m_labelName = transform.FindChild( "name" ).GetComponent<UILabel>();
        m_labelPoint = transform.FindChild( "point" ).GetComponent<UILabel>();
    }

    /// <summary>
    /// The first four rows are coloured as in the rank-reward list; the background alternates.
    /// </summary>
    public void ShowInfo( CRankUnitData data, int nIndex ) {
        CreateUI();
        if ( null == data ) {
            return;
        }
        string rank = data.nRank.ToString();
        string name = data.userName;
        if ( nIndex == 0 ) {
            rank = "[ffa800]" + rank + "[-]";
            name = "[ffa800]" + name + "[-]";
        } else if ( nIndex == 1 ) {
            rank = "[aa65ff]" + rank + "[-]";
            name = "[aa65ff]" + name + "[-]";
        } else if ( nIndex == 2 ) {
            rank = "[00a2ff]" + rank + "[-]";
            name = "[00a2ff]" + name + "[-]";
        } else if ( nIndex == 3 ) {
            rank = "[a2ff00]" + rank + "[-]";
            name = "[a2ff00]" + name + "[-]";
        }
        m_labelRank.text = rank;
        m_labelName.text = name;
        m_labelPoint.text = data.nValue.ToString();
        Utils.SetActiveSafety( bg, nIndex % 2 != 0 );
    }

    private bool m_bCreateUI = false;
    private GameObject bg;
    private UILabel m_labelRank;
    private UILabel m_labelName;
    private UILabel m_labelPoint;
}
