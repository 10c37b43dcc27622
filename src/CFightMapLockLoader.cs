/*
 * Builds a map-lock model and an obstacle under this object from a config record, then removes
 * itself. Create scales the record's integers by 0.001 and registers the model type. If the model
 * manager already holds the model, it instantiates at once; otherwise a coroutine downloads the
 * asset bundle, caches its main asset and then instantiates. Either way CreateSuccess destroys
 * this loader component and leaves the spawned children behind.
 */
using UnityEngine;
using System.Collections;

public class CFightMapLockLoader : MonoBehaviour
{
	private int m_modelTypeID;
	private float m_modelPosX;
	private float m_modelPosY;
	private float m_modelPosZ;
	private int m_modelAngle;
	
	private float m_posX;
	private float m_posY;
	private float m_posZ;
	private float m_width;
	private float m_height;
	private int m_angle;
	
	private GameObject m_mapLock;
	private GameObject m_mapLockObstacle;
	
	private void CreateMapLockObstacle()
	{
		Object obstacleModel = Singleton<CModelManager>.singleton.GetStageObstacleModel();
		if (obstacleModel != null)
		{
			// The obstacle is built only after the map-lock model exists; it is stretched m_width
			// on x and m_height on z and turned m_angle about y.
			m_mapLockObstacle = (GameObject)Instantiate(obstacleModel, Vector3.zero, Quaternion.identity);
			m_mapLockObstacle.transform.parent = transform;
			m_mapLockObstacle.transform.localPosition = Vector3.zero;
			m_mapLockObstacle.transform.localScale = new Vector3(m_width, 1, m_height);
			m_mapLockObstacle.transform.localEulerAngles = new Vector3(0, m_angle, 0);
			m_mapLockObstacle.name = "mapLockObstacle";
		}
	}
	
	private void CreateMapLock()
	{
		Object lightingEffect = Singleton<CModelManager>.singleton.GetObjectModel(m_modelTypeID);
		if (lightingEffect == null)
		{
			// If the component is inactive, no coroutine starts and the loader stays attached with
			// nothing built.
			if (isActiveAndEnabled)
			{
				StartCoroutine(LoadMapLock());
			}
		}
		else
		{
			InstantiateMapLock();
			
			CreateSuccess();
		}
	}
	
	private IEnumerator LoadMapLock()
	{
		WWW www = new WWW(CFightPath.GetAssetsObjectkPath(m_modelTypeID));
		
		yield return www;
		
		// On a download error InstantiateMapLock still runs, building nothing unless the model is
		// cached by then, and the loader is still removed.
		if (www.error != null)
		{
			InstantiateMapLock();
			
			CreateSuccess();
			
			yield break;
		}
		
		AssetBundle bundle = www.assetBundle;
		
		if (bundle != null)
		{
			Singleton<CModelManager>.singleton.SetObjectModel(m_modelTypeID, bundle.mainAsset);
		}
		
		InstantiateMapLock();
		
		CreateSuccess();
		
		if (bundle != null)
		{
			// This runs after instantiation, so the cached main asset is already in use. Destroy
			// in CreateSuccess is deferred and there is no yield in between, so these cleanup
			// steps still run.
			bundle.Unload(false);
		}
		
		www.Dispose();
	}
	
	private void InstantiateMapLock()
	{
		Object mapLockModel = Singleton<CModelManager>.singleton.GetObjectModel(m_modelTypeID);
		if (mapLockModel != null)
		{
			m_mapLock = (GameObject)Instantiate(mapLockModel, Vector3.zero, Quaternion.identity);
			m_mapLock.transform.parent = transform;
			// The model sits relative to the lock position: a model x of 5.0 and a lock x of 3.0
			// give a local x of 2.0.
			m_mapLock.transform.localPosition = new Vector3(m_modelPosX - m_posX, m_modelPosY - m_posY, m_modelPosZ - m_posZ);
			m_mapLock.transform.localEulerAngles = new Vector3(0, m_modelAngle, 0);
			m_mapLock.name = "mapLock";
			
			CreateMapLockObstacle();
		}
	}
	
	private void CreateSuccess()
	{
		CFightMapLockLoader loader = transform.GetComponent<CFightMapLockLoader>();
		
		if (loader != null)
		{
			Destroy(loader);
		}
	}
	
	public void Create(CMapLockUnitConfig.CMapLockUnitStructConfig struck)
	{
		m_modelTypeID = struck.nModel;
		
		// The config stores thousandths: nModelPosX 1500 becomes 1.5.
		m_modelPosX = struck.nModelPosX * 0.001f;
		m_modelPosY = struck.nModelPosY * 0.001f;
		m_modelPosZ = struck.nModelPosZ * 0.001f;
		m_modelAngle = struck.nModelAngle;
		m_posX = struck.nPosX * 0.001f;
		m_posY = struck.nPosY * 0.001f;
		m_posZ = struck.nPosZ * 0.001f;
		m_width = struck.nWidth * 0.001f;
		m_height = struck.nHeight * 0.001f;
		m_angle = struck.nAngle;
		
		Singleton<CModelManager>.singleton.AppendObjectModel(m_modelTypeID);
		
		CreateMapLock();
	}
}
