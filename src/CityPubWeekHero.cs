/*
 * Shows today's weekly hero and the other roles in its lucky-draw pool as clickable icons.
 * ShowHeros runs only once per component because of isShow. It fills the fixed RoleInfo slot with
 * the hero, then clones the hidden RoleInfoItem template into the scroll view for every other pool
 * entry. ShowInfo writes the role ID into each item's id label, and OnItem reads that label back
 * to pass the role to Utils.JumpPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityPubWeekHero : MonoBehaviour {
	private GameObject RoleInfo;
	private GameObject ScrollView;
	private GameObject RoleInfoItem;
	private bool isShow = false;
	private Vector3 ItemStartPos = Vector3.zero;
	
	void Awake()
	{
		RoleInfo = transform.FindChild("RoleInfo").gameObject;
		ScrollView = transform.FindChild("ScrollView").gameObject;
		RoleInfoItem = ScrollView.transform.FindChild("RoleInfo").gameObject;
		RoleInfoItem.SetActive(false);
		ItemStartPos = RoleInfoItem.transform.localPosition;
	}
	
	public void ShowHeros()
	{
        // isShow is set before the config checks, so a missing config is not retried on later
        // calls.
        if (isShow) return;
        isShow = true;

		int eDay = Utils.GetDayOfWeek();
		CGeneralsWeeklyUnitcConfig hero = CConfig.GeneralsWeeklyConfig.GetData(eDay);
		if (hero == null)
		{
			Debug.LogError("GeneralsWeeklyConfig == null");
			return;
		}
		
		ShowInfo(RoleInfo, hero.nGenerals);
		UIEventListener.Get(RoleInfo).onClick = OnItem;
		
		//展示其他概览
		List<CLuckyDrawUnitConfig> totalList = CConfig.LuckDraw.GetLuckDrawByType(hero.nLuckDraw);
		if (totalList == null)
		{
			Debug.LogError("LuckDraw == null");
			return;
		}
		
		// j counts only placed items, so skipped entries leave no gap: the k-th item shown sits at
		// the template x plus 70 times k, at 0.75 scale.
		int j = 0;
		for(int i = 0; i < totalList.Count ; i++)
		{
			// The weekly hero is already shown in RoleInfo, so it is skipped here.
			if (totalList[i].nItemTypeID == hero.nGenerals)
			{
				continue;
			}
			GameObject go = NGUITools.AddChild(ScrollView, RoleInfoItem);
			go.transform.localScale = new Vector3(0.75f, 0.75f);
			go.transform.localPosition = new Vector3(ItemStartPos.x + j*70, ItemStartPos.y);
			go.SetActive(true);
			UIEventListener.Get(go).onClick = OnItem;
			j++;
			ShowInfo(go, totalList[i].nItemTypeID);
		}
		
	}
	
	void ShowInfo(GameObject item, int idType)
	{
		UIRoleIconObject icon = item.transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
		UILabel ID = item.transform.FindChild("id").GetComponent<UILabel>();
		// The aptitude sprite is optional and is skipped when absent; the icon and id children are
		// expected to exist.
		UISprite aptitude = Utils.FindChildComponentByPath<UISprite>(item.gameObject, "sprApt", false);
		CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(idType);
		if (roleType != null)
		{
			icon.roleType = idType;
			icon.roleQuality = roleType.nQuality * 10;
			ID.text = roleType.nID.ToString();
			if (aptitude != null)
			{
				aptitude.spriteName = Utils.GetRoleAptitudeImageName(roleType.nID);
				Vector3 siz = aptitude.transform.localScale;
				aptitude.MakePixelPerfect();
				aptitude.transform.localScale = siz;
			}
		}
	}
	
	private void OnItem(GameObject go)
	{
		UILabel ID = go.transform.FindChild("id").GetComponent<UILabel>();
		int roleType = 0;
		// If the label does not parse, roleType stays 0 and 0 is passed on.
		int.TryParse(ID.text, out roleType);
		Utils.JumpPanel(201, roleType);
	}
}
