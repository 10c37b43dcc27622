/*
 * Loads up to three lighting effects one after another and attaches each one under the child
 * transforms named for its slot, then removes this component. Create stores three slot IDs and
 * starts at slot 0. OnLoad skips any slot whose ID is zero or less; otherwise it uses the prefab
 * the lighting-effect manager already holds, or downloads the asset bundle in LoadLightingEffect.
 * Every finished slot passes through CreateSuccess, which starts the next slot, so slots complete
 * strictly in order. A download that could not start while the object was inactive starts from
 * OnEnable instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CFightRoleStaticEffectLoader : MonoBehaviour {
	
	/// <summary>
	/// Example: Create(5, 0, 7) loads effect 5 into slot 0, skips slot 1 and loads effect 7 into
	/// slot 2; a layer of -1 leaves the effect layers unchanged.
	/// </summary>
	public void Create(int effectID1, int effectID2, int effectID3, int layer = -1){
		// POS_NAME_LIST is static, so it is filled once and shared by every instance of this
		// class.
		if (POS_NAME_LIST.Count == 0) {
			InitPosNameList();
		}
		m_layer = layer;
		m_roleStaticEffectList.Add(effectID1);
		m_roleStaticEffectList.Add(effectID2);
		m_roleStaticEffectList.Add(effectID3);

		m_loadIndex = 0;
		OnLoad();
	}

	public void OnEnable(){
		// m_isGotoStartCoroutine is set when CreateLightingEffect found no cached prefab, so
		// enabling the object again starts the pending download.
		if(!m_isStartCoroutine && m_isGotoStartCoroutine){
			StartCoroutine(LoadLightingEffect());
		}
	}
	
	static List<string> POS_NAME_LIST = new List<string>();
	private void InitPosNameList(){
		POS_NAME_LIST.Add ("roleStaticEffect1");
		POS_NAME_LIST.Add ("roleStaticEffect2");
		POS_NAME_LIST.Add ("roleStaticEffect3");
	}

	private void OnLoad(){
		if(m_roleStaticEffectList[m_loadIndex] > 0){
			m_loadLightingEffectTypeID = m_roleStaticEffectList[m_loadIndex];
			Singleton<CStageLightingEffectManager>.singleton.AppendLightingEffect(m_loadLightingEffectTypeID);
			CreateLightingEffect();
		}else{
			CreateSuccess();
		}
	}

	private void CreateLightingEffect(){
		Object prefab = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(m_loadLightingEffectTypeID);
		if(prefab == null){
			m_isGotoStartCoroutine = true;
			m_isStartCoroutine = false;
			if(isActiveAndEnabled){
				StartCoroutine(LoadLightingEffect());
			}
		}else{
			InstantiateLightingEffect();
			CreateSuccess();
		}
	}
	
	private IEnumerator  LoadLightingEffect(){
		string strPath = CFightPath.GetAssetsLightingEffectPath(m_loadLightingEffectTypeID);
		WWW www = new WWW(strPath);
		yield return www;
		// On a failed download the slot still goes through instantiation, which places an effect
		// only if the manager holds the prefab by then, and the chain moves on to the next slot.
		if(www.error != null){
			m_isGotoStartCoroutine = false;
			m_isStartCoroutine = false;
			InstantiateLightingEffect();
			CreateSuccess();
			yield break;
		}

		m_isGotoStartCoroutine = false;
		m_isStartCoroutine = false;
		AssetBundle bundle = www.assetBundle;
		if (bundle != null) {
			Singleton<CStageLightingEffectManager>.singleton.SetLightingEffect(m_loadLightingEffectTypeID, bundle.mainAsset);
		}			
		InstantiateLightingEffect();
		CreateSuccess();
		if (bundle != null) {
			// Unload(false) frees the bundle but keeps the main asset that was loaded and handed
			// to the manager.
			bundle.Unload(false);
		}
		www.Dispose();
	}
	
	private void InstantiateLightingEffect(){
		Object prefab = Singleton<CStageLightingEffectManager>.singleton.GetLightingEffect(m_loadLightingEffectTypeID);
		if(prefab != null){
			GameObject effectGameObj = null;
			Transform []transforms = gameObject.GetComponentsInChildren<Transform>();
			for(int i = 0; i < transforms.Length; ++i)
			{
				Transform trans = transforms[i];
				// Every matching transform, including this object itself, gets its own copy;
				// effectGameObj ends up holding the last one, and only that copy gets the layer
				// and is passed to Utils.SetEditorShader.
				if(trans.name == POS_NAME_LIST[m_loadIndex])
				{
					effectGameObj = (GameObject)Instantiate(prefab, trans.transform.position, trans.transform.rotation);
					effectGameObj.name = POS_NAME_LIST[m_loadIndex];
					effectGameObj.transform.parent = trans.transform;
					effectGameObj.transform.localScale = Vector3.one;
				}
			}

			if (effectGameObj != null && m_layer > -1) {
				NGUITools.SetLayer(effectGameObj, m_layer);
			}
			Utils.SetEditorShader(effectGameObj);
		}
	}

	private void CreateSuccess(){
		m_loadIndex ++;
		if(m_loadIndex < MAX_LOAD_INDEX){
			OnLoad();
		}else{
			// Destroy takes effect at the end of the frame, so the lines below still run.
			CFightRoleStaticEffectLoader loader = transform.GetComponent<CFightRoleStaticEffectLoader>();
			if(loader != null){
				Destroy(loader);
			}
		}
		// This runs once per finished slot, after the nested calls for the later slots have
		// returned.
		if (Singleton<CSceneManager>.singleton.IsInSocialScene())
		{
			CGameApp.singleton.AddAssetsLoadCount();
		}
	}
	
	

	private const int MAX_LOAD_INDEX = 3;
	private List<int> m_roleStaticEffectList = new List<int>();
	private int m_layer = -1;
	
	private int m_loadLightingEffectTypeID;
	private int m_loadIndex = 0;
	private bool m_isGotoStartCoroutine = false;
	private bool m_isStartCoroutine = false;
}
