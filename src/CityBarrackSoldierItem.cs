/*
 * Soldier slot component for the barrack table. Get returns the existing component or adds one.
 * SetData fills the name and fight-point labels from the info, or shows the no-guard label when
 * the user id is 0, and in unlimited-occupy cities it grays the challenge button for slots held by
 * other players. The panel calls DestroyMe on each rebuild to clear the info and remove the
 * object.
 */
using UnityEngine;


public class CityBarrackSoldierItem : CityBarrackBaseItem
{


	public static CityBarrackSoldierItem Get(GameObject go)
	{
		CityBarrackSoldierItem item = go.GetComponent<CityBarrackSoldierItem>();
		if (item == null)
		{
			item = go.AddComponent<CityBarrackSoldierItem>();
		}

		return item;
	}

	public override void SetData(CCityOfficalInfoSub info, int retreatCD)
	{
		base.SetData(info, retreatCD);

		UILabel labelName = Utils.FindChildComponentByPath<UILabel>(gameObject, "label_soldier_name");
		labelName.text = string.Empty;

		UILabel labelForce = Utils.FindChildComponentByPath<UILabel>(gameObject, "label_soldier_fight_point");
		labelForce.text = string.Empty;

		UILabel labelNoGuard = Utils.FindChildComponentByPath<UILabel>(gameObject, "label_no_guard");

		if( info != null )
		{
			if( info.nUserID == 0 )  // 自己占领 未登录
			{
				labelName.alpha = 0.0f;
				labelForce.alpha = 0.0f;

				labelNoGuard.alpha = 1.0f;
			}
			else
			{
				labelName.text = info.strName;	
				labelName.alpha = 1.0f;
				labelForce.alpha = 1.0f;
				labelNoGuard.alpha = 0.0f;

				labelForce.text = info.nForce.ToString();
			}
		}

		// 无限制流,前6个士兵都是自己，可以反击，但不能插队往前
		if( CData.cityInfo.nowCityOfficalInfo != null 
		   && CConfig.CityType.IsUnlimitOccupy(CData.cityInfo.nowCityOfficalInfo.GetCityLevel())
            && info != null
            && info.nUserID != 0
		   && info.nUserID != CData.playerInfo.nAccountID)
		{
			m_btnChallenge.isGrayModel = true;
		}

	}

	public void DestroyMe()
	{
		m_info = null;
		Destroy(gameObject);
	}

}
