/*
 * Instantiates one lighting effect at this object's origin, taking the prefab from the manager's
 * cache or from a downloaded asset bundle, then removes this loader. The instance is built
 * inactive and at zero scale, configured for quality, layer and play speed, then given its scale
 * and activated.
 */
using UnityEngine;
using System.Collections;

public class CStageLightingEffectLoader : MonoBehaviour {

	/// <summary>
	/// The defaults keep normal speed, unit scale and the current layer; a playSpeed of 2 doubles
	/// the speed of every Animator and ParticleSystem under the effect.
	/// </summary>
	public void Create(int lightingEffectTypeID, float playSpeed = 1f, float scale = 1f, int layer = -1){	
		m_lightingEffectTypeID = lightingEffectTypeID;
		m_playSpeed = playSpeed;
		m_scale = scale;
		m_layer = layer;
		Singleton<CStageLightingEffectManager>.singleton.AppendLightingEffect(lightingEffectTypeID);
		CreateLightingEffect();
	}

	private void CreateLightingEffect(){
		Object prefab = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(m_lightingEffectTypeID);
		if(prefab == null){
			// When the object is inactive, no download starts here and this component stays in
			// place; unlike the slot loaders, this class has no OnEnable retry.
			if(isActiveAndEnabled){
				StartCoroutine(LoadLightingEffect());
			}
		}else{
			InstantiateLightingEffect();
			CreateSuccess();
		}
	}
	
	private IEnumerator  LoadLightingEffect(){
		WWW www = new WWW(CFightPath.GetAssetsLightingEffectPath(m_lightingEffectTypeID));
		yield return www;
		// A failed download ends the loader without instantiating anything.
		if(www.error != null){
			CreateSuccess();
			yield break;
		}
		AssetBundle bundle = www.assetBundle;
		if (bundle != null) {
			Singleton<CStageLightingEffectManager>.singleton.SetLightingEffect(m_lightingEffectTypeID, bundle.mainAsset);
		}
		InstantiateLightingEffect();
		CreateSuccess();
		if (bundle != null) {
			bundle.Unload(false);
		}
		www.Dispose();
	}
	
	private void InstantiateLightingEffect()
	{
		Object prefab = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(m_lightingEffectTypeID);
		if(prefab != null)
		{
			m_lightingEffect = (GameObject)Instantiate(prefab, 
			                                           gameObject.transform.position, 
			                                           Quaternion.identity);
			m_lightingEffect.transform.parent = gameObject.transform;
			m_lightingEffect.transform.localPosition = Vector3.zero;
			m_lightingEffect.transform.localRotation = Quaternion.identity;
			// The zero scale lasts only during setup and is replaced by m_scale at the end; for
			// example, a scale of 1.5 gives (1.5, 1.5, 1.5).
			m_lightingEffect.transform.localScale = Vector3.zero;
			m_lightingEffect.name = "lightingEffect";

			// 先设置位置等 再加入显示层 ~（~_~）~ 哈哈
			m_lightingEffect.SetActive(false);
			// FindChild searches direct children only, so the lookup is "Effect" and then "High"
			// under it; at other quality levels, "High" keeps whatever state the prefab gives it.
			Transform effect = m_lightingEffect.transform.FindChild("Effect");
			if(effect != null)
			{
				if(Singleton<CLocalDataManager>.singleton.GetDefiniton() == EQuality.High)
				{
					Transform high = effect.transform.FindChild("High");
					if(high != null)
					{
						high.gameObject.SetActive(true);
					}
				}
			}

			if (m_layer > -1) {
				NGUITools.SetLayer(m_lightingEffect, m_layer);
			}

			// 特效的播放速度
			if(m_playSpeed != 1f){
				Animator[] animators = m_lightingEffect.transform.GetComponentsInChildren<Animator>();
				ParticleSystem[] particleSystems = m_lightingEffect.transform.GetComponentsInChildren<ParticleSystem>();
				
				foreach(Animator animator in animators){
					animator.speed = m_playSpeed;
				}
				foreach(ParticleSystem partic in particleSystems){
					partic.playbackSpeed = m_playSpeed;
				}
			}

			m_lightingEffect.transform.localScale = new Vector3(m_scale, m_scale, m_scale);

			m_lightingEffect.SetActive(true);
		}
	}

	private void CreateSuccess(){
		Utils.SetEditorShader(transform.gameObject);
		CStageLightingEffectLoader component = transform.GetComponent<CStageLightingEffectLoader>();
		if(component != null){
			Destroy(component);
		}
		if (Singleton<CSceneManager>.singleton.IsInSocialScene())
		{
			// AddAssetsLoadCount is called once per loader, whether or not the load succeeded.
			CGameApp.singleton.AddAssetsLoadCount();
		}
	}

	private float m_playSpeed = 1f;
	private float m_scale = 1f;
	private int m_layer = -1;

	private int m_lightingEffectTypeID;
	private GameObject m_lightingEffect;
}
