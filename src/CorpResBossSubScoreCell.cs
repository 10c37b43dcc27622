/*
 * One row of a score ranking, used by both the corp and the player ranking lists. SetData prefixes
 * each text with a color tag chosen by rank. The showLine setter toggles the row background so the
 * lists can stripe alternate rows.
 */
using UnityEngine;

public class CorpResBossSubScoreCell : MonoBehaviour {

    UILabel m_labelRank = null;
    UILabel m_labelUserName = null;
    UILabel m_labelCorpName = null;
    UILabel m_labelScore = null;

    GameObject m_goBgLine = null;

    bool m_bCreateUI = false;

    void Awake() {
        if ( m_bCreateUI == false ) {
            CreateUI();
        }
    }

    /// <summary>
    /// strUserName defaults to empty, so the corp list can call this without a name.
    /// </summary>
    public void SetData( int nRank, int nScore, string strCorpName, string strUserName="" ) {
        if ( m_bCreateUI == false ) {
            CreateUI();
        }
        string strColor = GetRankColor(nRank);

        m_labelRank.text = Utils.FormatString(strColor, nRank);
        m_labelScore.text = Utils.FormatString(strColor, nScore);
        m_labelCorpName.text = Utils.FormatString(strColor, strCorpName);
        if ( m_labelUserName != null ) {
            m_labelUserName.text = Utils.FormatString(strColor, strUserName);
        }
    }

    public bool showLine {
        set { Utils.SetActiveSafety(m_goBgLine, value); }
    }

    /// <summary>
    /// Returns NGUI color tags: ranks 1, 2 and 3 each get their own, and every other rank shares
    /// the last one.
    /// </summary>
    private string GetRankColor( int nRank ) {
        if ( nRank == 1 ) {
            return "[ffa800]";
        }
        if ( nRank == 2 ) {
            return "[aa65ff]";
        }
        if ( nRank == 3 ) {
            return "[00a2ff]";
        }
        return "[5fd1ff]";
    }

    void CreateUI() {
        m_bCreateUI = true;
        if ( Utils.AttachComponentByPath<UILabel>(ref m_labelRank, transform, "txtRank", false, true) ) {
            m_labelRank.text = string.Empty;
        }
        if ( Utils.AttachComponentByPath<UILabel>(ref m_labelScore, transform, "txtScore", false, true) ) {
            m_labelScore.text = string.Empty;
        }
        if ( Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "txtCorpName", false, true) ) {
            m_labelCorpName.text = string.Empty;
        }
        // The only lookup with false as its last argument. Because SetData null-checks this label,
        // rows without a txtUserName child still work.
        if ( Utils.AttachComponentByPath<UILabel>(ref m_labelUserName, transform, "txtUserName", false, false) ) {
            m_labelUserName.text = string.Empty;
        }


        // The background starts hidden until showLine sets it.
        if ( Utils.AttachGameObjectByPath(ref m_goBgLine, transform, "sprBackground", false, true )) {
            Utils.SetActiveSafety(m_goBgLine, false);
        }

    }

}
