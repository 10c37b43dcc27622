using UnityEngine;

/// <summary>
/// One point-milestone chest of the event: the award config's data0 is its order in the
/// activity's claim flags (from 1) and data1 the points it needs. Clicking a reached, unclaimed
/// chest claims it.
/// </summary>
public class AwakeBoxPointBoxItem : MonoBehaviour {

    void Awake() {
        CreateUI();
    }

    void CreateUI() {
        if ( m_bCreateUI ) {
            return;
        }
        m_bCreateUI = true;
        m_spriteBox = transform.FindChild( "box" ).GetComponent<UISprite>();
        m_goCanGetEffect = transform.FindChild( "effect" ).gameObject;
        m_labelPoint = transform.FindChild( "point" ).GetComponent<UILabel>();
        UIEventListener.Get( gameObject ).onClick = OnClickBox;
    }

    public void ShowBox( CAwardUnitConfig config ) {
        CreateUI();
        m_config = config;
        if ( null == m_config ) {
            return;
        }
        m_labelPoint.text = m_config.data1.ToString();
        UpdateBoxState( m_pointData );
    }

    /// <summary>
    /// Reached: the activity's points are at least data1. Got: its flag data0 is set.
    /// </summary>
    public void UpdateBoxState( CActiveUnitData pointData ) {
        CreateUI();
        m_pointData = pointData;
        m_bFinish = false;
        m_bGot = false;
        if ( null != m_pointData && null != m_config ) {
            m_bFinish = m_pointData.nData >= m_config.data1;
            m_bGot = m_pointData.IsAward( m_config.data0 );
        }
        m_spriteBox.spriteName = m_bGot ? "boxopen" : "boxclose";
        Utils.SetActiveSafety( m_goCanGetEffect, m_bFinish && !m_bGot );
    }

    public bool IsFinish() {
        return m_bFinish;
    }

    public bool IsGot() {
        return m_bGot;
    }

    public int GetPoint() {
        return ( null != m_config ) ? m_config.data1 : 0;
    }

    void OnClickBox( GameObject go ) {
        if ( null == m_config || null == m_pointData ) {
            return;
        }
        if ( m_bGot ) {
            CUIPanelContral.ShowTipByKey( "active_daily_get_tips" );
        } else if ( !m_bFinish ) {
            CUIPanelContral.ShowTipByKey( "active_daily_not_enough_tips" );
        } else {
            CData.active.QueryActiveAward( m_pointData.nActiveID, m_config.data0 );
        }
    }

    private bool m_bCreateUI = false;
    private CAwardUnitConfig m_config;
    private CActiveUnitData m_pointData;
    private bool m_bFinish = false;
    private bool m_bGot = false;
    private UISprite m_spriteBox;
    private GameObject m_goCanGetEffect;
    private UILabel m_labelPoint;
}
