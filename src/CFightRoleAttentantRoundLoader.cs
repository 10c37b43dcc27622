/*
 * Attaches a round model under this object at scale ATTENDANT_ROLE_ROUND_SIZE, then removes
 * itself. Create uses the model manager's cached model if there is one. Otherwise a coroutine
 * downloads the asset bundle, caches its main asset and instantiates it. CreateSuccess destroys
 * this loader component in both cases, so only the spawned child remains.
 */
using UnityEngine;
using System.Collections;

public class CFightRoleAttentantRoundLoader : MonoBehaviour
{
	private GameObject m_roleAttantentRound;
	
	private Vector3 m_defaultRoundScale = new Vector3(CStageDefine.ATTENDANT_ROLE_ROUND_SIZE, CStageDefine.ATTENDANT_ROLE_ROUND_SIZE, CStageDefine.ATTENDANT_ROLE_ROUND_SIZE);
	
	private void CreateRoleAttendantRound()
	{
		Object roleAttendantRound = Singleton<CModelManager>.singleton.GetRoleAttendantRound();
		if (roleAttendantRound == null)
		{
			// When the component is inactive nothing starts, and the loader stays attached without
			// a model.
			if (isActiveAndEnabled)
			{
				StartCoroutine(LoadRoleAttendantRound());
			}
		}
		else
		{
			InstantiateRoleAttendantRound();
			
			CreateSuccess();
		}
	}
	
	private IEnumerator LoadRoleAttendantRound()
	{
		WWW www = new WWW(CFightPath.GetAssetsRoleAttendantRoundPath());
		
		yield return www;
		
		if (www.error != null)
		{
			// A download error skips instantiation entirely and only removes the loader.
			CreateSuccess();
			
			yield break;
		}
		
		AssetBundle bundle = www.assetBundle;
		
		if (bundle != null)
		{
			Singleton<CModelManager>.singleton.SetRoleAttendantRound(bundle.mainAsset);
		}
		
		InstantiateRoleAttendantRound();
		
		CreateSuccess();
		
		// Destroy is deferred and nothing yields in between, so the bundle is still unloaded and
		// the request disposed after CreateSuccess.
		if (bundle != null)
		{
			bundle.Unload(false);
		}
		
		www.Dispose();
	}
	
	private void InstantiateRoleAttendantRound()
	{
		Object roleRound = Singleton<CModelManager>.singleton.GetRoleAttendantRound();
		if (roleRound != null)
		{
			m_roleAttantentRound = (GameObject)Instantiate(roleRound, Vector3.zero, Quaternion.identity);
			m_roleAttantentRound.transform.parent = transform;
			m_roleAttantentRound.transform.localPosition = Vector3.zero;
			m_roleAttantentRound.transform.localEulerAngles = Vector3.zero;
			m_roleAttantentRound.transform.localScale = m_defaultRoundScale;
			m_roleAttantentRound.name = "roleAttantentRound";
		}
	}
	
	private void CreateSuccess()
	{
		CFightRoleAttentantRoundLoader loader = transform.GetComponent<CFightRoleAttentantRoundLoader>();
		
		if (loader != null)
		{
			Destroy(loader);
		}
	}
	
	public void Create()
	{
		CreateRoleAttendantRound();
	}
}
