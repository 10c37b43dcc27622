/*
 * Loads the model for a role visual config, attaches it under this transform as "animator", passes
 * it to an optional CStageAnimator, and then removes this loader. The model comes from the
 * CModelManager opera-role cache, or from an asset bundle downloaded in a coroutine and stored in
 * that cache. Start always calls StartCreate, and Create calls it only once Start has run. If
 * Start runs before Create, the config is still null, so StartCreate goes straight to
 * CreateSuccess.
 */
using System.Collections;

using UnityEngine;

public class CStageOperaRoleModelLoader : MonoBehaviour
{
	private int m_roleVisualID;
	private CRoleVisualUnitConfig m_roleVisualCfg;

	private GameObject m_animator;

	private bool m_createModel;
	private bool m_isStartReady;

	private CStageAnimator m_stageAnimator;

	private int m_layer = -1;

	private void StartCreate()
	{
		if (this.m_roleVisualCfg != null)
		{
			CreateRoleModel();
		}
		else
		{
			CreateSuccess();
		}
	}

	private void OnModelLoadComplete()
	{
		InstantiateRoleModel();
		CreateSuccess();
	}

	private void CreateRoleModel()
	{
		COperaRoleModel operaRoleModel = Singleton<CModelManager>.singleton.GetOperaRoleModel(this.m_roleVisualCfg.nModelID);
		// An entry whose model is still null is loading or failed to load, so it is loaded again.
		if ((operaRoleModel != null) && (operaRoleModel.model != null))
		{
			InstantiateRoleModel();
			CreateBodyTextureSuccess();
		}
		else
		{
			// A coroutine needs an active component; if this one is inactive, the loader finishes
			// at once with no model.
			if (isActiveAndEnabled)
			{
				// The cache entry is added only when none exists, so an entry left with a null
				// model is reused for the reload.
				if (operaRoleModel == null)
				{
					Singleton<CModelManager>.singleton.AppendOperaRoleModel(this.m_roleVisualCfg.nModelID);
				}
				StartCoroutine(LoadRoleModel());
			}
			else
			{
				CreateSuccess();
			}
		}
	}

	private IEnumerator LoadRoleModel()
	{
		string strPath = CFightPath.GetAssetsOperaRoleModelPath(this.m_roleVisualCfg.nModelID);
		WWW www = new WWW(strPath);
		yield return www;

		if (www.error != null)
		{
			// A failed download still completes the loader; InstantiateRoleModel skips
			// instantiation if the cache has no model.
			OnModelLoadComplete();
		}
		else
		{
			AssetBundle bundle = www.assetBundle;
			if (bundle != null)
			{
				UnityEngine.Object asset = bundle.Load(this.m_roleVisualCfg.nModelID.ToString());
				if (asset != null)
				{
					Singleton<CModelManager>.singleton.SetOperaRoleModel(this.m_roleVisualCfg.nModelID, asset);
				}
				else
				{
					Singleton<CModelManager>.singleton.SetOperaRoleModel(this.m_roleVisualCfg.nModelID, bundle.mainAsset);
				}
			}

			OnModelLoadComplete();
			if (bundle != null)
			{
				bundle.Unload(false);
			}
			www.Dispose();
		}
	}

	private void InstantiateRoleModel()
	{
		COperaRoleModel operaRoleModel = Singleton<CModelManager>.singleton.GetOperaRoleModel(this.m_roleVisualCfg.nModelID);
		if ((operaRoleModel != null) && (operaRoleModel.model != null) && !this.m_createModel)
		{
			this.m_createModel = true;
			this.m_animator = (GameObject)GameObject.Instantiate(operaRoleModel.model, Vector3.zero, Quaternion.identity);
			this.m_animator.transform.parent = this.transform;
			this.m_animator.transform.localPosition = Vector3.zero;
			// The zero scale keeps the instance hidden until CreateSuccess sets it to one and
			// applies the layer.
			this.m_animator.transform.localScale = Vector3.zero;
			this.m_animator.transform.localEulerAngles = Vector3.zero;
			this.m_animator.name = "animator";
		}
	}

	private void CreateBodyTextureSuccess()
	{
		CreateSuccess();
	}

	private void CreateSuccess()
	{
		Utils.SetEditorShader(this.transform.gameObject);
		if (this.m_animator != null)
		{
			this.m_animator.transform.localScale = Vector3.one;
			if (this.m_layer > -1)
			{
				NGUITools.SetLayer(this.m_animator, this.m_layer);
			}
		}

		if (this.m_stageAnimator != null)
		{
			// UpdateAnimator is called even when no model was instantiated, in which case
			// m_animator is null.
			this.m_stageAnimator.UpdateAnimator(this.m_animator, null, null, false);
		}

		CStageOperaRoleModelLoader loader = this.transform.GetComponent<CStageOperaRoleModelLoader>();
		if (loader != null)
		{
			Destroy(loader);
		}

		if (Singleton<CSceneManager>.singleton.IsInSocialScene())
		{
			CGameApp.singleton.AddAssetsLoadCount();
		}
	}

	public void Create(int visualID, int layer = -1, CStageAnimator stageAnimator = null)
	{
		this.m_roleVisualID = visualID;
		this.m_roleVisualCfg = CConfig.RoleVisual.GetData(this.m_roleVisualID);

		this.m_layer = layer;
		this.m_stageAnimator = stageAnimator;

		if (m_isStartReady)
		{
			StartCreate();
		}
	}

	public void Start()
	{
		m_isStartReady = true;
		StartCreate();
	}
}
