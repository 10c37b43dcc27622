using UnityEngine;

/// <summary>
/// Shared part of a city barrack row (officer slot or soldier): the guard it shows, its retreat
/// cooldown and the challenge button, which is greyed while that cooldown runs. Subclasses fill
/// their own labels in SetData after calling this one.
/// </summary>
public class CityBarrackBaseItem : MonoBehaviour
{
	protected CCityOfficalInfoSub m_info = null;
	protected ExButton m_btnChallenge = null;

	/// <summary>
	/// End time of the guard post's retreat cooldown (server stamp); 0 or past means none.
	/// </summary>
	public int retreatCD = 0;
	/// <summary>
	/// The post's cooldown type (CCityInfoData.GenerateCityRetreatCDType of the city and guard
	/// index), matched against cooldown events.
	/// </summary>
	public int retreatCDType = 0;

	public CCityOfficalInfoSub GetInfo()
	{
		return m_info;
	}

	public virtual void SetData(CCityOfficalInfoSub info, int retreatCD)
	{
		m_info = info;
		this.retreatCD = retreatCD;
		retreatCDType = 0;
		if (info != null && CGlobalData.nowSelectCity != null)
		{
			retreatCDType = CData.cityInfo.GenerateCityRetreatCDType(CGlobalData.nowSelectCity.nID, info.nCityGuardIndex);
		}

		// Found on first use: rows are cloned and filled before their Awake may have run.
		Utils.AttachComponentByPath<ExButton>(ref m_btnChallenge, transform, "btn_challenge");
		if (m_btnChallenge != null)
		{
			m_btnChallenge.isGrayModel = (0 < retreatCD && retreatCD - Utils.GetServerTimeStamp() > 0);
		}
	}
}
