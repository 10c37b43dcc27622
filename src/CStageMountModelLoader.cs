/*
 * Loads a mount model for a stage object, attaches an instance under this transform, and then
 * removes this loader. Create reads the mount config and takes the cached model from CModelManager
 * if it has one; otherwise it downloads an asset bundle in a coroutine and stores the result in
 * that cache. Both paths end in OnModelLoadComplete and CreateSuccess, which set the scale, shader
 * and layer, pass the mount to CSocialRole, add effects, raise a completion event and destroy this
 * loader. The two coroutine flags let OnEnable restart a download that was requested while the
 * component was inactive.
 */
using System.Collections;

using UnityEngine;

public class CStageMountModelLoader : MonoBehaviour
{
	public const string BODY_RENDER_TAG = "roleBodyRender";

	private int m_quality = CModelManager.HIGH_QUALITY;
	private int m_layer = -1;

	private int m_mountID;
	private CMountUnitConfig m_mountCfg;

	private CMountModel m_model;
	private GameObject m_mount;

	private bool m_createModel;

	/// <summary>
	/// m_isGotoStartCoroutine is set when a download is needed and cleared when it finishes; while
	/// it is set, OnEnable starts the coroutine again.
	/// </summary>
	private bool m_isGotoStartCoroutine;
	private bool m_isStartCoroutine;

	private void StartCreate()
	{
		if (this.m_mountCfg != null)
		{
			CreateMountModel();
		}
		else
		{
			CreateSuccess();
		}
	}

	private void OnModelLoadComplete()
	{
		InstantiatMountModel();
		CreateSuccess();
	}

	private void CreateMountModel()
	{
		CMountModel model = Singleton<CModelManager>.singleton.GetMountModel(this.m_mountCfg.nModelID);
		// A cache entry whose model is still null counts as not loaded, so the download path is
		// taken.
		if ((model != null) && (model.model != null))
		{
			OnModelLoadComplete();
		}
		else
		{
			this.m_isGotoStartCoroutine = true;
			this.m_isStartCoroutine = false;

			// A coroutine can only start on an active, enabled component; if it is inactive, the
			// pending flag defers the load to OnEnable.
			if (isActiveAndEnabled)
			{
				Singleton<CModelManager>.singleton.AppendMountModel(this.m_mountCfg.nModelID);
				StartCoroutine(LoadMountModel());
			}
		}
	}

	private IEnumerator LoadMountModel()
	{
		string strPath = CFightPath.GetAssetsMountModelPath(this.m_mountCfg.nModelID);
		WWW www = new WWW(strPath);
		yield return www;

		if (www.error != null)
		{
			this.m_isGotoStartCoroutine = false;
			this.m_isStartCoroutine = false;

			// On a failed download the cache entry is removed so a later request starts again. The
			// loader still completes, with no mount instantiated if the cache holds no model.
			Singleton<CModelManager>.singleton.RemoveMountModel(this.m_mountCfg.nModelID);
			OnModelLoadComplete();
		}
		else
		{
			this.m_isGotoStartCoroutine = false;
			this.m_isStartCoroutine = false;

			AssetBundle bundle = www.assetBundle;
			if (bundle != null)
			{
				// The asset is looked up by the model ID as a decimal string, so ID 1203 loads
				// "1203"; if no asset has that name, the bundle's main asset is cached instead.
				UnityEngine.Object asset = bundle.Load(this.m_mountCfg.nModelID.ToString());
				if (asset != null)
				{
					Singleton<CModelManager>.singleton.SetMountModel(this.m_mountCfg.nModelID, asset);
				}
				else
				{
					Singleton<CModelManager>.singleton.SetMountModel(this.m_mountCfg.nModelID, bundle.mainAsset);
				}
			}

			OnModelLoadComplete();
			// The bundle is unloaded with false only after instantiation, so the cached asset and
			// the new instance keep their loaded objects.
			if (bundle != null)
			{
				bundle.Unload(false);
			}
			www.Dispose();
		}
	}

	private void InstantiatMountModel()
	{
		this.m_model = Singleton<CModelManager>.singleton.GetMountModel(this.m_mountCfg.nModelID);
		// m_createModel stops a second instance if both the cached path and the coroutine reach
		// this method.
		if ((this.m_model != null) && (this.m_model.model != null) && !this.m_createModel)
		{
			this.m_createModel = true;
			this.m_mount = (GameObject)GameObject.Instantiate(this.m_model.model, Vector3.zero, Quaternion.identity);
			this.m_mount.transform.parent = this.transform;
			this.m_mount.transform.localPosition = Vector3.zero;
			// The instance starts at zero scale, so it stays invisible until CreateSuccess sets
			// the scale to one after the shader setup.
			this.m_mount.transform.localScale = Vector3.zero;
			this.m_mount.transform.localEulerAngles = Vector3.zero;
			this.m_mount.name = "mount";
		}
	}

	private void CreateSuccess()
	{
		if (this.m_mount != null)
		{
			Utils.SetEditorShader(this.transform.gameObject);

			this.m_mount.transform.localScale = Vector3.one;
			Renderer[] renders = this.m_mount.transform.GetComponentsInChildren<Renderer>(true);
			for (int i = 0; i < renders.Length; i++)
			{
				Renderer render = renders[i];
				// Only the first renderer with the body tag gets the z-test shader, because the
				// break ends the search.
				if (render.CompareTag(BODY_RENDER_TAG))
				{
					if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0)
					{
						render.material.shader = CStageDefine.ZTD_SHADER;
					}
					break;
				}
			}

			if (this.m_layer > -1)
			{
				NGUITools.SetLayer(this.m_mount, this.m_layer);
			}
		}

		CSocialRole socialRole = this.transform.GetComponent<CSocialRole>();
		if (socialRole != null)
		{
			socialRole.UpdateMount(this.m_mount);
		}
		
		CreateMountEffect();

		CStageMountModelLoader loader = this.transform.GetComponent<CStageMountModelLoader>();
		if (loader != null)
		{
			// Destroying the loader component after all of its callbacks have run ends its work on
			// this object.
			Destroy(loader);
		}

		// The completion event is raised only for positive mount IDs.
		if (this.m_mountID > 0)
		{
			EventDispatcher.GameWorld.DispatchEvent("stageMountModelLoaderComplete", this.m_mountID);
		}

		if (Singleton<CSceneManager>.singleton.IsInSocialScene())
		{
			CGameApp.singleton.AddAssetsLoadCount();
		}
	}

	private void CreateMountEffect()
	{
		if ((this.m_mount != null) && (this.m_mountCfg != null))
		{
			if ((this.m_mountCfg.nEffect1 > 0) || (this.m_mountCfg.nEffect2 > 0) || (this.m_mountCfg.nEffect3 > 0))
			{
				CStageMountEffectLoader loader = this.m_mount.gameObject.AddComponent<CStageMountEffectLoader>();
				loader.Create(this.m_mountCfg.nEffect1, this.m_mountCfg.nEffect2, this.m_mountCfg.nEffect3, this.m_layer);
			}
		}
	}

	public void Create(int mountID, int quality, int layer = -1)
	{
		this.m_mountID = mountID;
		this.m_mountCfg = CConfig.Mount.GetData(this.m_mountID);

		this.m_quality = quality;
		this.m_layer = layer;
		StartCreate();
	}

	public void OnEnable()
	{
		if (!this.m_isStartCoroutine && this.m_isGotoStartCoroutine)
		{
			StartCoroutine(LoadMountModel());
		}
	}
}
