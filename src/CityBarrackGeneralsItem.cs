using UnityEngine;

/// <summary>
/// One officer slot of the city barrack (scene objects generals_item_0..4, guard indices 1..5):
/// the guard's name and force, or the no-guard text for a post held by nobody logged in.
/// </summary>
public class CityBarrackGeneralsItem : CityBarrackBaseItem
{
	/// <summary>
	/// Adds the component the first time, so plain scene objects work too.
	/// </summary>
	public static CityBarrackGeneralsItem Get(GameObject go)
	{
		CityBarrackGeneralsItem item = go.GetComponent<CityBarrackGeneralsItem>();
		if (item == null)
		{
			item = go.AddComponent<CityBarrackGeneralsItem>();
		}

		return item;
	}

	public override void SetData(CCityOfficalInfoSub info, int retreatCD)
	{
		base.SetData(info, retreatCD);

		UILabel labelName = Utils.FindChildComponentByPath<UILabel>(gameObject, "label_generals_name");
		labelName.text = string.Empty;

		UILabel labelForce = Utils.FindChildComponentByPath<UILabel>(gameObject, "label_generals_fight_point");
		labelForce.text = string.Empty;

		UILabel labelNoGuard = Utils.FindChildComponentByPath<UILabel>(gameObject, "label_no_guard");

		// A user ID of -1 is a slot with no data yet and shows nothing; 0 is a post held by
		// nobody logged in.
		if (info == null || info.nUserID < 0)
		{
			labelNoGuard.alpha = 0.0f;
			return;
		}
		if (info.nUserID == 0)
		{
			labelName.alpha = 0.0f;
			labelForce.alpha = 0.0f;
			labelNoGuard.alpha = 1.0f;
		}
		else
		{
			labelName.text = info.strName;
			labelName.alpha = 1.0f;
			labelForce.text = info.nForce.ToString();
			labelForce.alpha = 1.0f;
			labelNoGuard.alpha = 0.0f;
		}
	}
}
