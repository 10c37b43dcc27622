/*
 * Shows a background effect behind an item icon. Effects live under an "EffectLayer" child created
 * on first use. Each effect resource path gets one child object, kept in m_dictEffects and
 * reactivated on later use instead of reloaded. SetIconEffect hides every cached effect first,
 * then creates or reactivates only the one for the new item.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIItemEffect : MonoBehaviour
{
	private GameObject m_goEffectLayer;
	private Dictionary<string,GameObject> m_dictEffects = new Dictionary<string, GameObject>();
	private void Awake()
	{
		CreateUI();
	}
	
	public bool isVisible
	{
		set
		{
			CreateUI();
			if(m_goEffectLayer != null)
			{
				Utils.SetActiveSafety(m_goEffectLayer,value);
			}
		}
	}
	
	public void SetIconEffect(int nItemTypeID,int nEffectID,bool isSmallEffect = false)
	{
		CreateUI();
		// Hiding happens before any early return, so an item with no effect ends up with no cached
		// effect showing.
		HiddenAllEffect();
		if(m_goEffectLayer == null)
		{
			return;
		}
		string strEffectResPath = string.Empty;
		// Generals use one shared effect whatever nEffectID is. Other items need a nonzero
		// nEffectID and an item config, which picks the treasure or the regular effect.
		if(nItemTypeID == (int)CItemTypeUnitConfig.ITEM_TYPE_ID.GENERALS_TYPE)
		{
			strEffectResPath = CStringUtils.GetGeneralsBgEffect(isSmallEffect);
		}
		else
		{
			if(nEffectID == 0)
			{
				return;
			}
			CItemTypeUnitConfig tmpConfig = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
			if(tmpConfig != null)
			{
				if(tmpConfig.IsTreasure())
				{
					strEffectResPath = CStringUtils.GetTreasureBgEffect(nEffectID,isSmallEffect);
				}
				else
				{
					strEffectResPath = CStringUtils.GetItemBgEffect(nEffectID,isSmallEffect);
				}
			}
			
		}
		
		GameObject goEffect = null;
		if(m_dictEffects.ContainsKey(strEffectResPath) == false)
		{
			goEffect = NGUITools.AddChild(m_goEffectLayer);			
			if(goEffect != null)
			{
				goEffect.name = strEffectResPath;
				CUIManager.singleton.LoadUIEffectToScene(goEffect,strEffectResPath,false);
				m_dictEffects.Add(strEffectResPath,goEffect);
			}
		}
		else
		{
			goEffect = m_dictEffects[strEffectResPath];
			Utils.SetActiveSafety(goEffect,true);
		}
	}

	private void CreateUI()
	{
		// Created once; later calls do nothing.
		if(this.gameObject != null && m_goEffectLayer == null)
		{
			m_goEffectLayer = NGUITools.AddChild(this.gameObject);			
			m_goEffectLayer.name = "EffectLayer";
		}
	}
	
	private void HiddenAllEffect()
	{
		foreach(KeyValuePair<string,GameObject> kvp in m_dictEffects)
		{
			if(kvp.Value != null)
			{
				Utils.SetActiveSafety(kvp.Value,false);
			}
		}
	}
}
