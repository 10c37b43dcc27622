/*
 * Instantiates a named event model under this object, taking it from the model manager's cache or
 * from a downloaded asset bundle, then removes this loader. Start always begins creation, and
 * Create begins it only once Start has run. On completion, whether the download succeeded or
 * failed, it refreshes the animators of the sibling COperaSocialEvent and COperaFightEvent and
 * dispatches "loadEventModelComplete" with the event name.
 */
using UnityEngine;
using System.Collections;

public class CStageEventModelLoader : MonoBehaviour {

	public void Create(string eventName){
		m_eventName = eventName;
		Singleton<CModelManager>.singleton.AppendEventModel(m_eventName);
		if(m_isStartReady){
			StartCreate();
		}
	}

	public void Start(){
		m_isStartReady = true;
		StartCreate();
	}

	public void OnDestroy(){
		// This runs only when the loader is destroyed before CreateSuccess, for example when the
		// object goes away in the middle of a download.
		if(!m_createComplete){
			Singleton<CModelManager>.singleton.CheckNullEventModel();
		}
	}



	private void StartCreate(){
		CreateEvent();
	}
		
	private void CreateEvent(){
		Object model = Singleton<CModelManager>.singleton.GetEventModel(m_eventName);
		if(model == null){
			if(isActiveAndEnabled){
				StartCoroutine(LoadEvent());
			}
		}else{
			InstantiateEvent();
			CreateSuccess();
		}
	}
	
	private IEnumerator  LoadEvent(){
		WWW www = new WWW(CFightPath.GetAssetsEventPath(m_eventName));
		yield return www;
		// A failed download still completes creation; a model is placed only if the cache holds
		// one by then.
		if(www.error != null){
			InstantiateEvent();
			CreateSuccess();
			yield break;
		}
		AssetBundle bundle = www.assetBundle;
		if (bundle != null) {
			Singleton<CModelManager>.singleton.SetEventModel(m_eventName, bundle.mainAsset);
		}			
		InstantiateEvent();
		CreateSuccess();
		if (bundle != null) {
			bundle.Unload(false);
		}		
		www.Dispose();
	}
	
	
	private void InstantiateEvent(){
		Object model = Singleton<CModelManager>.singleton.GetEventModel(m_eventName);
		if(model != null){
			// The instance is parented under this object and named "animator".
			m_event = (GameObject)Instantiate(model);
			m_event.transform.parent = this.transform;
			m_event.name = "animator";
		}
	}	

	private void CreateSuccess(){
		m_createComplete = true;
		// Destroy is deferred to the end of the frame, so the animator refresh and the event below
		// still run.
		Utils.SetEditorShader(transform.gameObject);
		CStageEventModelLoader component = transform.GetComponent<CStageEventModelLoader>();
		if(component != null){
			Destroy(component);
		}

		COperaSocialEvent sessionAvtor = transform.GetComponent<COperaSocialEvent>();
		if(sessionAvtor != null){
			sessionAvtor.UpdateAnimator();
		}
		COperaFightEvent timelineAvtor = transform.GetComponent<COperaFightEvent>();
		if(timelineAvtor != null){
			timelineAvtor.UpdateAnimator();
		}
		EventDispatcher.GameWorld.DispatchEvent("loadEventModelComplete", m_eventName);
	}
	
	

	private string m_eventName = string.Empty;
	private GameObject m_event;
	private bool m_createComplete = false;
	private bool m_isStartReady = false;

}
