/*
 * Attaches a round model under this object at scale ROLE_ROUND_SIZE, using the model manager's
 * cached copy or downloading and caching it in a coroutine. CreateSuccess then applies
 * Utils.SetEditorShader to the whole object and destroys this loader component.
 */
using UnityEngine;
using System.Collections;

public class CFightRoleRoundLoader : MonoBehaviour
{
	private GameObject m_roleRound;
	
	private Vector3 m_defaultRoundScale = new Vector3(CStageDefine.ROLE_ROUND_SIZE, CStageDefine.ROLE_ROUND_SIZE, CStageDefine.ROLE_ROUND_SIZE);
	
	private void CreateRoleRound()
	{
		Object roleRound = Singleton<CModelManager>.singleton.GetRoleRound();
		if (roleRound == null)
		{
			// If the component is inactive, no download starts and the loader remains attached.
			if (isActiveAndEnabled)
			{
				StartCoroutine(LoadRoleRound());
			}
		}
		else
		{
			InstantiateRoleRound();
			
			CreateSuccess();
		}
	}
	
	private IEnumerator LoadRoleRound()
	{
		WWW www = new WWW(CFightPath.GetAssetsRoleRoundPath());
		
		yield return www;
		
		if (www.error != null)
		{
			// A download error skips instantiation, but CreateSuccess still applies the shader
			// step and removes the loader.
			CreateSuccess();
			
			yield break;
		}
		
		AssetBundle bundle = www.assetBundle;
		
		if (bundle != null)
		{
			Singleton<CModelManager>.singleton.SetRoleRound(bundle.mainAsset);
		}
		
		InstantiateRoleRound();
		
		CreateSuccess();
		
		if (bundle != null)
		{
			bundle.Unload(false);
		}
		
		www.Dispose();
	}
	
	private void InstantiateRoleRound()
	{
		Object roleRound = Singleton<CModelManager>.singleton.GetRoleRound();
		if (roleRound != null)
		{
			m_roleRound = (GameObject)Instantiate(roleRound, Vector3.zero, Quaternion.identity);
			m_roleRound.transform.parent = transform;
			m_roleRound.transform.localPosition = Vector3.zero;
			m_roleRound.transform.localEulerAngles = Vector3.zero;
			m_roleRound.transform.localScale = m_defaultRoundScale;
			m_roleRound.name = "roleRound";
		}
	}
	
	private void CreateSuccess()
	{
        // This runs on both the success and error paths, before the component is destroyed.
        Utils.SetEditorShader(transform.gameObject);
		CFightRoleRoundLoader loader = transform.GetComponent<CFightRoleRoundLoader>();
		
		if (loader != null)
		{
			Destroy(loader);
		}
	}
	
	public void Create()
	{
		CreateRoleRound();
	}
}
