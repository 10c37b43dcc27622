/*
 * Loads an object model by ID, instantiates it under this transform and then removes this loader.
 * Create and Start must both run before loading begins, in either order, because StartCreate needs
 * the ID from Create and a started component. Cached models are instantiated at once; otherwise a
 * coroutine downloads the asset bundle into CModelManager first. Both paths end in CreateSuccess,
 * which notifies CFightMapAirWall and destroys the loader.
 */
using System.Collections;

using UnityEngine;

public class CStageObjectModelLoader : MonoBehaviour
{
	private int m_objectID;

	private GameObject m_object;

	private bool m_createComplete;
	/// <summary>
	/// m_isStartReady and m_isCreateReady form a handshake: whichever of Start or Create runs
	/// second calls StartCreate.
	/// </summary>
	private bool m_isStartReady;

	private bool m_isCreateReady;

	private void StartCreate()
	{
		CreateObject();
	}

	private void CreateObject()
	{
		UnityEngine.Object objModel = Singleton<CModelManager>.singleton.GetObjectModel(m_objectID);
		if (objModel == null)
		{
			// If the component is inactive, no load starts and CreateSuccess is not reached.
			if (isActiveAndEnabled)
			{
				StartCoroutine(LoadObject());
			}
		}
		else
		{
			InstantiateObject();
			CreateSuccess();
		}
	}

	private IEnumerator LoadObject()
	{
		string strPath = CFightPath.GetAssetsObjectkPath(this.m_objectID);
		WWW www = new WWW(strPath);
		yield return www;

		if (www.error != null)
		{
			// A failed download still finishes the loader; InstantiateObject adds nothing if the
			// cache holds no model.
			InstantiateObject();
			CreateSuccess();
		}
		else
		{
			AssetBundle bundle = www.assetBundle;
			if (bundle != null)
			{
				UnityEngine.Object asset = bundle.Load(this.m_objectID.ToString());
				if (asset != null)
				{
					Singleton<CModelManager>.singleton.SetObjectModel(this.m_objectID, asset);
				}
				else
				{
					Singleton<CModelManager>.singleton.SetObjectModel(this.m_objectID, bundle.mainAsset);
				}
			}

			InstantiateObject();
			CreateSuccess();
			if (bundle != null)
			{
				bundle.Unload(false);
			}
			www.Dispose();
		}
	}

	private void InstantiateObject()
	{
		UnityEngine.Object objModel = Singleton<CModelManager>.singleton.GetObjectModel(this.m_objectID);
		if (objModel != null)
		{
			this.m_object = (GameObject)GameObject.Instantiate(objModel, Vector3.zero, Quaternion.identity);
			this.m_object.transform.parent = this.transform;
			this.m_object.transform.localPosition = Vector3.zero;
			this.m_object.name = "object";
		}
	}

	private void CreateSuccess()
	{
		Utils.SetEditorShader(this.transform.gameObject);
		m_createComplete = true;
		
		CFightMapAirWall airWall = transform.GetComponent<CFightMapAirWall>();
		if (airWall != null)
		{
			airWall.UpdateObject();
		}

		CStageObjectModelLoader loader = this.transform.GetComponent<CStageObjectModelLoader>();
		if (loader != null)
		{
			Destroy(loader);
		}

		if (Singleton<CSceneManager>.singleton.IsInSocialScene())
		{
			CGameApp.singleton.AddAssetsLoadCount();
		}
	}

	public void Create(int objectID)
	{
		this.m_objectID = objectID;
		m_isCreateReady = true;
		Singleton<CModelManager>.singleton.AppendObjectModel(this.m_objectID);
		if (m_isStartReady)
		{
			StartCreate();
		}
	}

	public void Start()
	{
		m_isStartReady = true;
		if (m_isCreateReady)
		{
			StartCreate();
		}
	}

	public void OnDestroy()
	{
		// If the loader is destroyed before CreateSuccess runs, CModelManager is asked to check
		// its object cache for models that are still null.
		if (!m_createComplete)
			Singleton<CModelManager>.singleton.CheckNullObjectModel();
	}
}
