/*
 * Keeps one lighting-effect object per type ID in a list that is searched linearly.
 * AppendLightingEffect registers an ID once and ignores duplicates. SetLightingEffect fills an
 * entry only for an ID already registered, and silently does nothing otherwise, so Append must
 * come first. GetLightingEffect returns the stored object, or null for an unknown or unset ID.
 * Clear calls each entry's own Clear and then empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CStageLightingEffectManager : Singleton<CStageLightingEffectManager>
{
	private List<CLightingEffect> m_lightingEffectList = new List<CLightingEffect>();

	public void AppendLightingEffect(int lightingEffectTypeID)
	{
		for (int i = 0; i < this.m_lightingEffectList.Count; i++)
		{
			if (this.m_lightingEffectList[i].lightingEffectTypeID == lightingEffectTypeID)
			{
				return;
			}
		}
		CLightingEffect cLightingEffect = new CLightingEffect();
		cLightingEffect.lightingEffectTypeID = lightingEffectTypeID;
		this.m_lightingEffectList.Add(cLightingEffect);
	}

	public void SetLightingEffect(int lightingEffectTypeID, UnityEngine.Object lightingEffect)
	{
		for (int i = 0; i < this.m_lightingEffectList.Count; i++)
		{
			if (this.m_lightingEffectList[i].lightingEffectTypeID == lightingEffectTypeID)
			{
				this.m_lightingEffectList[i].lightingEffect = lightingEffect;
				return;
			}
		}
	}

	public UnityEngine.Object GetLightingEffect(int lightingEffectTypeID)
	{
		for (int i = 0; i < this.m_lightingEffectList.Count; i++)
		{
			if (this.m_lightingEffectList[i].lightingEffectTypeID == lightingEffectTypeID)
			{
				return this.m_lightingEffectList[i].lightingEffect;
			}
		}
		return null;
	}

	public void Clear()
	{
		for (int i = 0; i < this.m_lightingEffectList.Count; i++)
		{
			this.m_lightingEffectList[i].Clear();
			// The slot is nulled before the list is cleared, so no reference to the entry remains.
			this.m_lightingEffectList[i] = null;
		}
		this.m_lightingEffectList.Clear();
	}
}
