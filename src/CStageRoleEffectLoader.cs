/*
 * Attaches up to 19 lighting effects from a role-visual-effect config to named attachment points
 * among this object's children, one slot at a time. Slot i takes its effect type from
 * listEffect[i] and its attachment name from POS_NAME_LIST[i]. The slot index moves forward
 * through OnLoad and CreateSuccess: it advances synchronously when effects are cached and resumes
 * inside the download coroutine when they are not. After the last slot, the loader destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CStageRoleEffectLoader : MonoBehaviour
{
	/// <summary>
	/// The list is static, so all loaders share it and it is filled on the first Create. Its order
	/// defines slot indices, so the name at position i must match listEffect[i].
	/// </summary>
	private static List<string> POS_NAME_LIST = new List<string>();

	/// <summary>
	/// Equals the number of names in POS_NAME_LIST and bounds the slot index, which runs from 0 to
	/// 18.
	/// </summary>
	private const int MAX_LOAD_INDEX = 19;

	private int m_layer = -1;

	private CRoleVisualEffectUnitConfig m_roleVisualEffectCfg;

	private int m_loadLightingEffectTypeID;
	private int m_loadIndex;

	private bool m_isGotoStartCoroutine;
	private bool m_isStartCoroutine;

	private void InitPosNameList()
	{
		POS_NAME_LIST.Add("roleHead");
		POS_NAME_LIST.Add("roleShoulder1");
		POS_NAME_LIST.Add("roleShoulder2");
		POS_NAME_LIST.Add("roleHand1");
		POS_NAME_LIST.Add("roleHand2");
		POS_NAME_LIST.Add("roleChest");
		POS_NAME_LIST.Add("roleKnee1");
		POS_NAME_LIST.Add("roleKnee2");
		POS_NAME_LIST.Add("roleFoot1");
		POS_NAME_LIST.Add("roleFoot2");
		POS_NAME_LIST.Add("roleWeapon1");
		POS_NAME_LIST.Add("roleWeapon2");
		POS_NAME_LIST.Add("riderHead");
		POS_NAME_LIST.Add("riderChest");
		POS_NAME_LIST.Add("riderTail");
		POS_NAME_LIST.Add("riderFrontHoof1");
		POS_NAME_LIST.Add("riderFrontHoof2");
		POS_NAME_LIST.Add("riderBackHoof1");
		POS_NAME_LIST.Add("riderBackHoof2");
	}

	private void OnLoad()
	{
		// Slots with a type ID of zero or less are skipped by going straight to CreateSuccess,
		// which advances the index.
		if (this.m_roleVisualEffectCfg.listEffect[this.m_loadIndex] > 0)
		{
			this.m_loadLightingEffectTypeID = this.m_roleVisualEffectCfg.listEffect[this.m_loadIndex];
			Singleton<CStageLightingEffectManager>.singleton.AppendLightingEffect(this.m_loadLightingEffectTypeID);
			CreateLightingEffect();
		}
		else
		{
			CreateSuccess();
		}
	}

	private void CreateLightingEffect()
	{
		UnityEngine.Object roleEffect = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(this.m_loadLightingEffectTypeID);
		if (roleEffect == null)
		{
			this.m_isGotoStartCoroutine = true;
			this.m_isStartCoroutine = false;

			// If the component is inactive, the pending flag lets OnEnable start the download
			// later, and the slot chain waits until then.
			if (isActiveAndEnabled)
				StartCoroutine(LoadLightingEffect());
		}
		else
		{
			InstantiateLightingEffect();
			CreateSuccess();
		}
	}

	private IEnumerator LoadLightingEffect()
	{
		string strPath = CFightPath.GetAssetsLightingEffectPath(this.m_loadLightingEffectTypeID);
		WWW www = new WWW(strPath);
		yield return www;

		if (www.error != null)
		{
			this.m_isGotoStartCoroutine = false;
			this.m_isStartCoroutine = false;
			InstantiateLightingEffect();
			CreateSuccess();
		}
		else
		{
			this.m_isGotoStartCoroutine = false;
			this.m_isStartCoroutine = false;

			AssetBundle bundle = www.assetBundle;
			if (bundle != null)
			{
				// Effects are cached from the bundle's main asset, not looked up by name.
				Singleton<CStageLightingEffectManager>.singleton.SetLightingEffect(this.m_loadLightingEffectTypeID, bundle.mainAsset);
			}

			InstantiateLightingEffect();
			CreateSuccess();
			if (bundle != null)
			{
				bundle.Unload(false);
			}
			www.Dispose();
		}
	}

	private void InstantiateLightingEffect()
	{
		UnityEngine.Object roleEffect = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(this.m_loadLightingEffectTypeID);
		if (roleEffect != null)
		{
			GameObject effect = null;
			Transform[] allTrans = gameObject.GetComponentsInChildren<Transform>();
			for (int i = 0; i < allTrans.Length; i++)
			{
				Transform trans = allTrans[i];
				// Every child with a matching name gets its own copy, but effect keeps only the
				// last one, so only that copy gets the layer and shader call.
				if (trans.name == POS_NAME_LIST[this.m_loadIndex])
				{
					effect = (GameObject)GameObject.Instantiate(roleEffect, trans.transform.position, trans.transform.rotation);
					effect.name = POS_NAME_LIST[this.m_loadIndex];
					effect.transform.parent = trans.transform;
					effect.transform.localScale = Vector3.one;
				}
			}
			if (effect != null)
			{
				if (this.m_layer > -1)
				{
					NGUITools.SetLayer(effect, this.m_layer);
				}
			}

			Utils.SetEditorShader(effect);
		}
	}

	private void CreateSuccess()
	{
		// Trace: Create sets the index to 0, and each CreateSuccess raises it by one and loads the
		// next slot. When it reaches 19, the loader is destroyed, so a valid config reaches this
		// method 19 times.
		this.m_loadIndex++;
		if (this.m_loadIndex < MAX_LOAD_INDEX)
		{
			OnLoad();
		}
		else
		{
			CStageRoleEffectLoader loader = this.transform.GetComponent<CStageRoleEffectLoader>();
			if (loader != null)
			{
				Destroy(loader);
			}
		}

		// This runs on every call, so in the social scene a valid config adds 19 to the load count
		// and a missing config adds 1.
		if (Singleton<CSceneManager>.singleton.IsInSocialScene())
		{
			CGameApp.singleton.AddAssetsLoadCount();
		}
	}

	public void Create(int visualEffectID, int layer = -1)
	{
		if (POS_NAME_LIST.Count == 0)
		{
			InitPosNameList();
		}

		this.m_layer = layer;
		this.m_roleVisualEffectCfg = CConfig.RoleVisualEffect.GetData(visualEffectID);
		if (this.m_roleVisualEffectCfg != null)
		{
			this.m_loadIndex = 0;
			OnLoad();
		}
		else
		{
			// With no config, the index is set to the end, so CreateSuccess raises it to 20 and
			// destroys the loader at once.
			this.m_loadIndex = MAX_LOAD_INDEX;
			CreateSuccess();
		}
	}

	public void OnEnable()
	{
		if (!this.m_isStartCoroutine && this.m_isGotoStartCoroutine)
		{
			StartCoroutine(LoadLightingEffect());
		}
	}
}
