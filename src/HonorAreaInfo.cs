/*
 * One selectable honor-area tile: it loads its texture and level name for an area ID and reports
 * clicks through the ChangeSelectHonorArea event. Showing the selection frame is left to whoever
 * calls SetSelectStatus.
 */
using UnityEngine;
using System.Collections.Generic;


public class HonorAreaInfo : MonoBehaviour
{
    private UITexture m_iconHonorArea;
    private UILabel m_labelHonorLvName;
    private GameObject m_goSelect;

    private int m_nHonorAreaID;
    private int m_nNowHonor;
    private int m_nNextLevNeedHonor;

	void Awake()
	{
        m_iconHonorArea = this.GetComponent< UITexture >();
        m_labelHonorLvName = this.transform.FindChild("HonerLevLabel").GetComponent<UILabel>();
        m_goSelect = this.transform.FindChild("SelectSprite").gameObject;

		UIEventListener.Get(this.gameObject).onClick = ClickHonorArea;
	}

	void OnDestroy()
	{}

    public void SetHonorAreaInfo(int nHonorAreaID)
    {
        m_nHonorAreaID = nHonorAreaID;

        // The texture resource ID is the area ID offset by 200.
        CResManager.singleton.LoadSpecialTaskUIRes(m_iconHonorArea, 200 + nHonorAreaID, string.Empty, false, false);

        UpdateHonorProcess();
    }

    private void ClickHonorArea(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("ChangeSelectHonorArea", m_nHonorAreaID);
    }

    public void SetSelectStatus(bool bSelect)
    {
        m_goSelect.SetActive(bSelect);
    }

    public void UpdateHonorProcess()
    {
        Dictionary<int,CHonorUnitConfig> dicHonorData = CConfig.Honor.GetHonorDic();

        // Reads keys 1 through Count and stops at the entry whose nID matches. A key missing from
        // that range throws KeyNotFoundException, and no match leaves the label unchanged.
        for( int n = 1; n <= dicHonorData.Count; n++ )
        {
            if( m_nHonorAreaID == dicHonorData[n].nID )
            {
                m_labelHonorLvName.text = dicHonorData[n].strName;
                break;
            }
        }
    }

    public int GetHonorAreaID()
    {
        return m_nHonorAreaID;
    }
}
