/*
 * Loads up to three mount lighting effects in order and attaches each one under the child
 * transforms named "mountEffect1" to "mountEffect3" for its slot, then removes this component.
 * Create stores the three IDs and starts slot 0. OnLoad skips IDs of zero or less; otherwise it
 * uses the manager's cached prefab or downloads the bundle in LoadLightingEffect. CreateSuccess
 * closes each slot and starts the next one. A download that was deferred while the object was
 * inactive is started by OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CStageMountEffectLoader : MonoBehaviour {
	
	/// <summary>
	/// Example: Create(0, 12, 0) skips slot 0, loads effect 12 under "mountEffect2" and skips slot
	/// 2; a layer of -1 keeps the existing layers.
	/// </summary>
	public void Create(int effect1, int effect2, int effect3, int layer = -1){
		// This static list is filled once and shared by every instance of this class.
		if (POS_NAME_LIST.Count == 0) {
			InitPosNameList();
		}
		m_layer = layer;
		m_effectList.Add(effect1);
		m_effectList.Add(effect2);
		m_effectList.Add(effect3);
		
		m_loadIndex = 0;
		OnLoad();
	}
	
	public void OnEnable(){
		// The pending flag comes from CreateLightingEffect finding no cached prefab, so enabling
		// the object again resumes that slot's download.
		if(!m_isStartCoroutine && m_isGotoStartCoroutine){
			StartCoroutine(LoadLightingEffect());
		}
	}
	
	static List<string> POS_NAME_LIST = new List<string>();
	private void InitPosNameList(){
		POS_NAME_LIST.Add ("mountEffect1");
		POS_NAME_LIST.Add ("mountEffect2");
		POS_NAME_LIST.Add ("mountEffect3");
	}
	
	private void OnLoad(){
		if(m_effectList[m_loadIndex] > 0){
			m_loadLightingEffectTypeID = m_effectList[m_loadIndex];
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
		// A failed download still tries to instantiate, which succeeds only if the manager holds
		// the prefab by then, and then moves on to the next slot.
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
			// Unload(false) releases the bundle while keeping the main asset that the manager now
			// references.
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
				// Each transform with the slot's name, including this object itself, gets a copy;
				// only the last copy gets the layer and is passed to Utils.SetEditorShader.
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
			// Destroy is deferred to the end of the frame, so the asset count below is still
			// updated.
			CStageMountEffectLoader loader = transform.GetComponent<CStageMountEffectLoader>();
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
	private List<int> m_effectList = new List<int>();
	private int m_layer = -1;

	private int m_loadLightingEffectTypeID;
	private int m_loadIndex = 0;
	private bool m_isGotoStartCoroutine = false;
	private bool m_isStartCoroutine = false;
}
