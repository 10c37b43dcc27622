/*
 * Attaches up to eight visual effects from a config record to named points on this object's
 * hierarchy, then removes itself. Create fills the shared name list once, stores an optional layer
 * and starts at slot 0. For each slot, OnLoad reads the effect type and uses the cached asset or
 * downloads it in a coroutine; InstantiateLightingEffect places it, and CreateSuccess moves to the
 * next slot. After the last slot, or at once when the config is missing, the component destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CFightRoleEffectLoader : MonoBehaviour
{
	/// <summary>
	/// Slot count; POS_NAME_LIST has exactly this many names, and listEffect is indexed up to it.
	/// </summary>
	private const int MAX_LOAD_INDEX = 8;
	/// <summary>
	/// Static and shared by every instance; it is filled on the first Create, and index i names the
	/// attach point for slot i.
	/// </summary>
	private static List<string> POS_NAME_LIST = new List<string>();
	
	private CRoleVisualEffectFightUnitConfig m_roleVisualEffectCfg;
	
	private int m_loadLightingEffectTypeID;
	
	private int m_loadIndex;

    private int m_layer = -1;
	
	private void InitPosNameList()
	{
		POS_NAME_LIST.Add("roleHead");
		POS_NAME_LIST.Add("roleHand1");
		POS_NAME_LIST.Add("roleHand2");
		POS_NAME_LIST.Add("roleChest");
		POS_NAME_LIST.Add("roleFoot1");
		POS_NAME_LIST.Add("roleFoot2");
		POS_NAME_LIST.Add("roleWeapon1");
		POS_NAME_LIST.Add("roleWeapon2");
	}
	
	private void OnLoad()
	{
		// A value of 0 or less leaves the slot empty. Example: listEffect starting {0, 12} skips
		// slot 0 and loads type 12 for slot 1, "roleHand1".
		if (m_roleVisualEffectCfg.listEffect[m_loadIndex] > 0)
		{
			m_loadLightingEffectTypeID = m_roleVisualEffectCfg.listEffect[m_loadIndex];
			
			Singleton<CStageLightingEffectManager>.singleton.AppendLightingEffect(m_loadLightingEffectTypeID);
			
			CreateLightingEffect();
		}
		else
		{
			CreateSuccess();
		}
	}
	
	private void CreateLightingEffect()
	{
		Object lightingEffect = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(m_loadLightingEffectTypeID);
		if (lightingEffect == null)
		{
			// If the component is inactive, the chain stops here and the later slots never load.
			if (isActiveAndEnabled)
			{
				StartCoroutine(LoadLightingEffect());
			}
		}
		else
		{
			InstantiateLightingEffect();
			
			CreateSuccess();
		}
	}
	
	private IEnumerator LoadLightingEffect()
	{
		string strPath = CFightPath.GetAssetsLightingEffectPath(m_loadLightingEffectTypeID);
		
		WWW www = new WWW(strPath);
		
		yield return www;
		
		// On a download error, the slot still gets whatever is cached, which may be nothing, and
		// loading moves on.
		if (www.error != null)
		{
			InstantiateLightingEffect();
			
			CreateSuccess();
			
			yield break;
		}
		
		AssetBundle bundle = www.assetBundle;
		
		if (bundle != null)
		{
			Singleton<CStageLightingEffectManager>.singleton.SetLightingEffect(m_loadLightingEffectTypeID, bundle.mainAsset);
		}
		
		InstantiateLightingEffect();
		
		CreateSuccess();
		
		if (bundle != null)
		{
			bundle.Unload(false);
		}
		
		www.Dispose();
	}
	
	private void InstantiateLightingEffect()
	{
		Object lightingEffect = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(m_loadLightingEffectTypeID);
		
		if (lightingEffect != null)
		{
			GameObject lightingEffectInstance = (GameObject)Instantiate(lightingEffect, transform.position, Quaternion.identity);
			lightingEffectInstance.name = POS_NAME_LIST[m_loadIndex];
			lightingEffectInstance.transform.parent = transform;
			Transform[] transfomAry = gameObject.GetComponentsInChildren<Transform>();
			// Every descendant whose name matches becomes the parent in turn, so the last match
			// wins. With no match, the effect stays under this object at its position.
			foreach (Transform transf in transfomAry)
			{
				if (transf.name == POS_NAME_LIST[m_loadIndex])
				{
					lightingEffectInstance.transform.parent = transf.transform;
					lightingEffectInstance.transform.localPosition = Vector3.zero;
					lightingEffectInstance.transform.localRotation = Quaternion.identity;
					lightingEffectInstance.transform.localScale = Vector3.one;
				}
			}   
            //过场动画显示的时候，层级改变
            if (m_layer > -1)
            {
                NGUITools.SetLayer(lightingEffectInstance, m_layer);
            }
            Utils.SetEditorShader(lightingEffectInstance);
		}
	}
	
	private void CreateSuccess()
	{
		// With cached assets this recurses through OnLoad, so all slots can finish inside one
		// Create call.
		m_loadIndex++;
		
		if (m_loadIndex < MAX_LOAD_INDEX)
		{
			OnLoad();
		}
		else
		{
			CFightRoleEffectLoader loader = transform.GetComponent<CFightRoleEffectLoader>();
			
			if (loader != null)
			{
				Destroy(loader);
			}
		}
	}
	
	public void Create(int visualEffectID,int layer = -1)
	{
		if (POS_NAME_LIST.Count == 0)
		{
			InitPosNameList();
		}
		
		m_layer = layer;
		
		m_roleVisualEffectCfg = CConfig.RoleVisualFightEffect.GetData(visualEffectID);
		
		if (m_roleVisualEffectCfg != null)
		{
			m_loadIndex = 0;
			
			OnLoad();
		}
		else
		{
			// Setting the index to the limit makes CreateSuccess's increment pass it, so the
			// loader only removes itself.
			m_loadIndex = MAX_LOAD_INDEX;
			
			CreateSuccess();
		}
	}
}
