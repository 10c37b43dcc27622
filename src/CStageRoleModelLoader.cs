/*
 * Loads a role's body, mount and weapon textures and its model, cloning the model under this
 * object and binding the textures to its tagged renderers. Assets come from CModelManager's cache
 * when present, or else from asset-bundle downloads. Create looks up the visual config and starts
 * a fixed chain. Each Create* step either finds its asset cached and calls its On*LoadComplete
 * callback at once, or starts a coroutine that ends by calling that same callback, which reads the
 * asset and starts the next step. CreateSuccess ends the chain, and OnEnable/OnDisable use the
 * pending-step fields to resume an interrupted load.
 */
using System.Collections;
using UnityEngine;

public class CStageRoleModelLoader : MonoBehaviour
{
    /// <summary>
    /// Tags that CreateSuccess matches on the cloned model's renderers to choose which texture set
    /// each one gets; renderers carrying none of these tags are left untouched.
    /// </summary>
    public const string BODY_RENDER_TAG = "roleBodyRender";
    public const string RIDE_RENDER_TAG = "roleRideRender";
    public const string WEAPON_RENDER_TAG = "roleWeaponRender";

    /// <summary>
    /// Counter shared by every loader; GetID returns the current value and then increments it, so
    /// the first loader gets 1 and the next gets 2, leaving 0 in m_id to mean "not yet assigned".
    /// </summary>
    public static int ID = 1;
    private int m_id = 0;

    /// <summary>
    /// Decides whether the three specular ("S") textures are loaded and which shader and texture
    /// property names CreateSuccess uses.
    /// </summary>
    private int m_quality = CModelManager.HIGH_QUALITY;
    private int m_visualID = 0;
    /// <summary>
    /// Null when the visual ID has no config entry; StartCreate then skips every load and goes
    /// straight to CreateSuccess.
    /// </summary>
    private CRoleVisualUnitConfig m_roleVisualCfg = null;
    private CRoleModel m_model;
    /// <summary>
    /// Cache entries copied in by the Instantiate* methods; after a failed download they may be
    /// null or hold a null texture, so CreateSuccess checks both before binding.
    /// </summary>
    private CRoleTexture m_roleTexture;
    private CRoleTexture m_roleTextureS;
    private CRoleTexture m_riderTexture;
    private CRoleTexture m_riderTextureS;
    private CRoleTexture m_weaponTexture;
    private CRoleTexture m_weaponTextureS;
    /// <summary>
    /// -1 keeps the prefab's layers; any value above -1 is applied recursively to the clone and
    /// also passed to the static effect loader.
    /// </summary>
    private int m_layer = -1;
    private bool m_useLightProbes = true;

    /// <summary>
    /// 有延时加载时的实例化animator
    /// </summary>
    private GameObject m_animator;
    /// <summary>
    /// Filled by tag in CreateSuccess; body and rider renderers are handed to the stage animator,
    /// the weapon renderer is not.
    /// </summary>
    private Renderer m_bodyRenderer;
    private Renderer m_riderRenderer;
    private Renderer m_weaponRenderer;

    /// <summary>
    /// Guards InstantiateRoleModel so the model is cloned at most once per loader.
    /// </summary>
    private bool m_createModel = false;
    private bool m_addCreate = false;

    /// <summary>
    /// True from the moment a step finds its asset missing until that step's download finishes or
    /// fails; OnEnable uses it with m_isStartCoroutine to detect a step that still has to be run.
    /// </summary>
    private bool m_isGotoStartCoroutine = false;
    /// <summary>
    /// True only while a download coroutine is actually running; OnDisable stops coroutines only
    /// when this is set.
    /// </summary>
    private bool m_isStartCoroutine = false;
    /// <summary>
    /// The step to rerun from OnEnable; each Create* step stores itself here before deciding
    /// whether it can start its coroutine.
    /// </summary>
    private System.Action m_pendingCreate = null;

    private CStageAnimator m_stageAnimator = null;

    private int GetID()
    {
        return ID++;
    }

    /// <summary>
    /// Without a config there is nothing to load, so CreateSuccess runs with no clone and only
    /// notifies the stage animator and listeners.
    /// </summary>
    private void StartCreate()
    {
        if (m_roleVisualCfg != null)
        {
            CreateRoleTexture();
            return;
        }

        CreateSuccess();
    }

    //回调
    private void OnRoleTextureLoadComplete()
    {
        // Each callback first copies the cache entry into its field, possibly null after a failed
        // download, and then starts the next step, so a failure never stops the chain. For high
        // quality the order is body, body S, mount, mount S, weapon, weapon S, model, which is
        // seven steps. For low quality it is body, mount, weapon, model, which is four.
        InstantiateRoleTexture();

        // Only high quality uses the specular ("S") textures, so low quality skips them and goes
        // from the body texture to the mount texture.
        if (m_quality == CModelManager.HIGH_QUALITY)
        {
            CreateRoleTextureS();
        }
        else
        {
            CreateRiderTexture();
        }
    }

    /// <summary>
    /// Body specular is done; from here both qualities continue with the mount texture.
    /// </summary>
    private void OnTextureSLoadComplete()
    {
        InstantiateRoleTextureS();

        CreateRiderTexture();
    }

    private void OnRiderTextureLoadComplete()
    {
        InstantiateRiderTexture();

        if (m_quality == CModelManager.HIGH_QUALITY)
        {
            CreateRiderTextureS();
        }
        else
        {
            CreateWeaponTexture();
        }
    }

    private void OnRiderTextureSLoadComplete()
    {
        InstantiateRiderTextureS();

        CreateWeaponTexture();
    }

    /// <summary>
    /// After the weapon texture, low quality has no specular step and goes straight to the model.
    /// </summary>
    private void OnWeaponTextureLoadComplete()
    {
        InstantiateWeaponTexture();

        if (m_quality == CModelManager.HIGH_QUALITY)
        {
            CreateWeaponTextureS();
        }
        else
        {
            CreateRoleModel();
        }
    }

    private void OnWeaponTextureSLoadComplete()
    {
        InstantiateWeaponTextureS();

        CreateRoleModel();
    }

    /// <summary>
    /// The model is the last asset; it is cloned before CreateSuccess so the renderers exist to
    /// receive the textures.
    /// </summary>
    private void OnModelLoadComplete()
    {
        InstantiateRoleModel();

        CreateSuccess();
    }

    //实例化
    private void InstantiateRoleTexture()
    {
        // These methods clone nothing; they only read the cached entry for the configured ID, with
        // plain textures looked up together with m_quality.
        m_roleTexture = CModelManager.singleton.GetRoleTexture(m_roleVisualCfg.nBodyTextureID, m_quality);
    }

    private void InstantiateRoleTextureS()
    {
        // Specular textures are looked up by ID alone, without quality, since only high quality
        // ever loads them.
        m_roleTextureS = CModelManager.singleton.GetRoleTextureS(m_roleVisualCfg.nBodyTextureSID);
    }

    private void InstantiateRiderTexture()
    {
        m_riderTexture = CModelManager.singleton.GetRoleTexture(m_roleVisualCfg.nRideTextureID, m_quality);
    }

    private void InstantiateRiderTextureS()
    {
        m_riderTextureS = CModelManager.singleton.GetRoleTextureS(m_roleVisualCfg.nRideTextureSID);
    }

    private void InstantiateWeaponTexture()
    {
        m_weaponTexture = CModelManager.singleton.GetRoleTexture(m_roleVisualCfg.nWeaponTextureID, m_quality);
    }

    private void InstantiateWeaponTextureS()
    {
        m_weaponTextureS = CModelManager.singleton.GetRoleTextureS(m_roleVisualCfg.nWeaponTextureSID);
    }
    //创建
    private void CreateRoleTexture()
    {
        // A cache hit needs both an entry and a non-null texture; an entry whose texture is still
        // null counts as a miss and leads to a download.
        CRoleTexture roleTexture = CModelManager.singleton.GetRoleTexture(m_roleVisualCfg.nBodyTextureID, m_quality);
        if (roleTexture != null && roleTexture.texture != null)
        {
            OnRoleTextureLoadComplete();
            return;
        }

        // The step is marked pending before the activity check. If the component is inactive, no
        // coroutine starts and OnEnable later calls m_pendingCreate to redo this same step, which
        // checks the cache again first.
        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateRoleTexture;
        if (base.isActiveAndEnabled == true)
        {
            // The ID is appended to the manager before downloading, and the coroutine removes it
            // again if the download fails.
            CModelManager.singleton.AppendRoleTexture(m_roleVisualCfg.nBodyTextureID, m_quality);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadRoleTexture());
        }
    }

    /// <summary>
    /// This and the following Create* steps repeat CreateRoleTexture's pattern of cache check,
    /// pending mark and optional coroutine, each with its own ID, lookup and callback.
    /// </summary>
    private void CreateRoleTextureS()
    {
        CRoleTexture roleTextureS = CModelManager.singleton.GetRoleTextureS(m_roleVisualCfg.nBodyTextureSID);
        if (roleTextureS != null && roleTextureS.texture != null)
        {
            OnTextureSLoadComplete();
            return;
        }

        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateRoleTextureS;
        if (base.isActiveAndEnabled == true)
        {
            CModelManager.singleton.AppendRoleTextureS(m_roleVisualCfg.nBodyTextureSID);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadRoleTextureS());
        }
    }

    private void CreateRiderTexture()
    {
        CRoleTexture riderTexture = CModelManager.singleton.GetRoleTexture(m_roleVisualCfg.nRideTextureID, m_quality);
        if (riderTexture != null && riderTexture.texture != null)
        {
            OnRiderTextureLoadComplete();
            return;
        }

        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateRiderTexture;
        if (base.isActiveAndEnabled == true)
        {
            CModelManager.singleton.AppendRoleTexture(m_roleVisualCfg.nRideTextureID, m_quality);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadRiderTexture());
        }
    }

    private void CreateRiderTextureS()
    {
        CRoleTexture riderTextureS = CModelManager.singleton.GetRoleTextureS(m_roleVisualCfg.nRideTextureSID);
        if (riderTextureS != null && riderTextureS.texture != null)
        {
            OnRiderTextureSLoadComplete();
            return;
        }

        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateRiderTextureS;
        if (base.isActiveAndEnabled == true)
        {
            CModelManager.singleton.AppendRoleTextureS(m_roleVisualCfg.nRideTextureSID);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadRiderTextureS());
        }
    }

    private void CreateWeaponTexture()
    {
        CRoleTexture weaponTexture = CModelManager.singleton.GetRoleTexture(m_roleVisualCfg.nWeaponTextureID, m_quality);
        if (weaponTexture != null && weaponTexture.texture != null)
        {
            OnWeaponTextureLoadComplete();
            return;
        }

        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateWeaponTexture;
        if (base.isActiveAndEnabled == true)
        {
            CModelManager.singleton.AppendRoleTexture(m_roleVisualCfg.nWeaponTextureID, m_quality);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadWeaponTexture());
        }
    }

    private void CreateWeaponTextureS()
    {
        CRoleTexture weaponTextureS = CModelManager.singleton.GetRoleTextureS(m_roleVisualCfg.nWeaponTextureSID);
        if (weaponTextureS != null && weaponTextureS.texture != null)
        {
            OnWeaponTextureSLoadComplete();
            return;
        }

        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateWeaponTextureS;
        if (base.isActiveAndEnabled == true)
        {
            CModelManager.singleton.AppendRoleTextureS(m_roleVisualCfg.nWeaponTextureSID);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadWeaponTextureS());
        }
    }

    private void CreateRoleModel()
    {
        // The model is keyed by model ID and quality, and a hit needs a non-null model object
        // rather than a texture.
        CRoleModel roleModel = CModelManager.singleton.GetRoleModel(m_roleVisualCfg.nModelID, m_quality);
        if (roleModel != null && roleModel.model != null)
        {
            OnModelLoadComplete();
            return;
        }

        m_isGotoStartCoroutine = true;
        m_isStartCoroutine = false;
        m_pendingCreate = CreateRoleModel;
        if (base.isActiveAndEnabled == true)
        {
            CModelManager.singleton.AppendRoleModel(m_roleVisualCfg.nModelID, m_quality);
            m_isStartCoroutine = true;
            base.StartCoroutine(LoadRoleModel());
        }
    }

    //协程加载
    private IEnumerator LoadRoleTexture()
    {
        // The body texture bundle path is built from the ID and the quality, matching the key the
        // texture is cached under.
        WWW www = new WWW(CFightPath.GetAssetsRoleTexturePath(m_roleVisualCfg.nBodyTextureID, m_quality));
        yield return www;
        // On error both flags are cleared so OnEnable will not retry, and the manager entry is
        // dropped. The callback still runs, so the chain moves on and CreateSuccess skips the part
        // whose texture is missing.
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleTexture(m_roleVisualCfg.nBodyTextureID, m_quality);
            OnRoleTextureLoadComplete();
            yield break;
        }
        // Flags are cleared before the callback because the callback may start the next step,
        // which sets them again; clearing them afterwards would erase that step's pending state,
        // so OnDisable would not stop its coroutine and OnEnable would not retry it.
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            // An asset named after the ID is preferred, for example ID 1203 loads "1203", and the
            // bundle's main asset is cached instead when no such asset exists. A null bundle
            // caches nothing, but the chain still continues.
            Object asset = bundle.Load(m_roleVisualCfg.nBodyTextureID.ToString());
            if (asset != null)
            {
                CModelManager.singleton.SetRoleTexture(m_roleVisualCfg.nBodyTextureID, asset as Texture, m_quality);
            }
            else
            {
                CModelManager.singleton.SetRoleTexture(m_roleVisualCfg.nBodyTextureID, bundle.mainAsset as Texture, m_quality);
            }
        }
        // The callback runs before Unload(false) and may run the rest of the chain synchronously
        // up to CreateSuccess; Unload(false) frees only the bundle itself and keeps loaded
        // objects, so the cached texture stays usable.
        OnRoleTextureLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private IEnumerator LoadRoleTextureS()
    {
        // The specular bundle path takes only the ID.
        WWW www = new WWW(CFightPath.GetAssetsRoleTextureSPath(m_roleVisualCfg.nBodyTextureSID));
        yield return www;
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleTextureS(m_roleVisualCfg.nBodyTextureSID);
            OnTextureSLoadComplete();
            yield break;
        }
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Object asset = bundle.Load(m_roleVisualCfg.nBodyTextureSID.ToString());
            if (asset != null)
            {
                CModelManager.singleton.SetRoleTextureS(m_roleVisualCfg.nBodyTextureSID, asset as Texture);
            }
            else
            {
                CModelManager.singleton.SetRoleTextureS(m_roleVisualCfg.nBodyTextureSID, bundle.mainAsset as Texture);
            }
        }
        OnTextureSLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private IEnumerator LoadRiderTexture()
    {
        // The mount bundle path takes only the ID, while the result is cached under m_quality so
        // that InstantiateRiderTexture's lookup by ID and quality finds it.
        WWW www = new WWW(CFightPath.GetAssetsRiderTexturePath(m_roleVisualCfg.nRideTextureID));
        yield return www;
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleTexture(m_roleVisualCfg.nRideTextureID, m_quality);
            OnRiderTextureLoadComplete();
            yield break;
        }
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Object asset = bundle.Load(m_roleVisualCfg.nRideTextureID.ToString());
            if (asset != null)
            {
                CModelManager.singleton.SetRoleTexture(m_roleVisualCfg.nRideTextureID, asset as Texture, m_quality);
            }
            else
            {
                CModelManager.singleton.SetRoleTexture(m_roleVisualCfg.nRideTextureID, bundle.mainAsset as Texture, m_quality);
            }
        }
        OnRiderTextureLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private IEnumerator LoadRiderTextureS()
    {
        // The mount specular uses the same path builder as the body specular, differing only in
        // the ID.
        WWW www = new WWW(CFightPath.GetAssetsRoleTextureSPath(m_roleVisualCfg.nRideTextureSID));
        yield return www;
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleTextureS(m_roleVisualCfg.nRideTextureSID);
            OnRiderTextureSLoadComplete();
            yield break;
        }
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Object asset = bundle.Load(m_roleVisualCfg.nRideTextureSID.ToString());
            if (asset != null)
            {
                CModelManager.singleton.SetRoleTextureS(m_roleVisualCfg.nRideTextureSID, asset as Texture);
            }
            else
            {
                CModelManager.singleton.SetRoleTextureS(m_roleVisualCfg.nRideTextureSID, bundle.mainAsset as Texture);
            }
        }
        OnRiderTextureSLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private IEnumerator LoadWeaponTexture()
    {
        // As with the mount, the weapon bundle path takes only the ID while the texture is cached
        // under m_quality.
        WWW www = new WWW(CFightPath.GetAssetsWeaponTexturePath(m_roleVisualCfg.nWeaponTextureID));
        yield return www;
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleTexture(m_roleVisualCfg.nWeaponTextureID, m_quality);
            OnWeaponTextureLoadComplete();
            yield break;
        }
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Object asset = bundle.Load(m_roleVisualCfg.nWeaponTextureID.ToString());
            if (asset != null)
            {
                CModelManager.singleton.SetRoleTexture(m_roleVisualCfg.nWeaponTextureID, asset as Texture, m_quality);
            }
            else
            {
                CModelManager.singleton.SetRoleTexture(m_roleVisualCfg.nWeaponTextureID, bundle.mainAsset as Texture, m_quality);
            }
        }
        OnWeaponTextureLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private IEnumerator LoadWeaponTextureS()
    {
        WWW www = new WWW(CFightPath.GetAssetsWeaponTextureSPath(m_roleVisualCfg.nWeaponTextureSID));
        yield return www;
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleTextureS(m_roleVisualCfg.nWeaponTextureSID);
            OnWeaponTextureSLoadComplete();
            yield break;
        }
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Object asset = bundle.Load(m_roleVisualCfg.nWeaponTextureSID.ToString());
            if (asset != null)
            {
                CModelManager.singleton.SetRoleTextureS(m_roleVisualCfg.nWeaponTextureSID, asset as Texture);
            }
            else
            {
                CModelManager.singleton.SetRoleTextureS(m_roleVisualCfg.nWeaponTextureSID, bundle.mainAsset as Texture);
            }
        }
        OnWeaponTextureSLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private IEnumerator LoadRoleModel()
    {
        // The model bundle path uses the ID and quality; the loaded object is cached as a plain
        // Object and only cast to GameObject when it is cloned.
        WWW www = new WWW(CFightPath.GetAssetsRoleModelPath(m_roleVisualCfg.nModelID, m_quality));
        yield return www;
        if (www.error != null)
        {
            m_isGotoStartCoroutine = false;
            m_isStartCoroutine = false;
            CModelManager.singleton.RemoveRoleModel(m_roleVisualCfg.nModelID, m_quality);
            OnModelLoadComplete();
            yield break;
        }
        m_isGotoStartCoroutine = false;
        m_isStartCoroutine = false;

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Object _object = bundle.Load(m_roleVisualCfg.nModelID.ToString());
            if (_object != null)
            {
                CModelManager.singleton.SetRoleModel(m_roleVisualCfg.nModelID, _object, m_quality);
            }
            else
            {
                CModelManager.singleton.SetRoleModel(m_roleVisualCfg.nModelID, bundle.mainAsset, m_quality);
            }
        }
        OnModelLoadComplete();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private void InstantiateRoleModel()
    {
        // The model is cloned at this transform's world position, then parented and reset to local
        // zero position, unit scale and zero rotation, so it sits at the loader's origin whatever
        // the parent's transform is.
        m_model = CModelManager.singleton.GetRoleModel(m_roleVisualCfg.nModelID, m_quality);
        if (m_model != null && m_model.model != null && m_createModel == false)
        {
            m_createModel = true;
            m_animator = (GameObject)Object.Instantiate(m_model.model, base.transform.position, Quaternion.identity);
            m_animator.transform.parent = base.transform;
            m_animator.transform.localPosition = Vector3.zero;
            m_animator.transform.localScale = Vector3.one;
            m_animator.transform.localEulerAngles = Vector3.zero;
            m_animator.name = "animator";
        }
    }

    private void CreateSuccess()
    {
        // m_animator is null when there was no config or the model failed to load; then only the
        // animator update and notifications below run.
        if (m_animator != null)
        {
            // Inactive children are included (the true argument), so hidden parts get their
            // textures too.
            Renderer[] renderers = m_animator.transform.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer r in renderers)
            {
                // The tag checks are exclusive. If several renderers share a tag, each one is
                // textured but the field keeps the last one found.
                if (r.CompareTag(BODY_RENDER_TAG) == true)
                {
                    m_bodyRenderer = r;

                    if (m_bodyRenderer.useLightProbes != m_useLightProbes)
                    {
                        m_bodyRenderer.useLightProbes = m_useLightProbes;
                    }

                    // Textures are bound only when both the model and this part's texture entry
                    // exist; otherwise the renderer keeps its prefab material.
                    if ((m_model != null) && (m_roleTexture != null))
                    {
                        if (m_quality == CModelManager.HIGH_QUALITY)
                        {
                            // Renderer.material returns a per-renderer material instance, so these
                            // shader and texture changes do not touch the prefab's shared
                            // material. The high-quality shader takes _Diffuse plus an optional
                            // _Specular, the low one takes _MainTex, and any other quality value
                            // leaves the material as it is.
                            m_bodyRenderer.material.shader = CStageDefine.HIGH_SHADER;

                            if (m_roleTexture.texture != null)
                            {
                                r.material.SetTexture("_Diffuse", m_roleTexture.texture);
                            }

                            if ((m_roleTextureS != null) && (m_roleTextureS.texture != null))
                            {
                                r.material.SetTexture("_Specular", m_roleTextureS.texture);
                            }
                        }
                        else if (m_quality == CModelManager.LOW_QUALITY)
                        {
                            m_bodyRenderer.material.shader = CStageDefine.LOW_SHADER;

                            if (m_roleTexture.texture != null)
                            {
                                r.material.SetTexture("_MainTex", m_roleTexture.texture);
                            }
                        }
                    }
                }
                else if (r.CompareTag(RIDE_RENDER_TAG) == true)
                {
                    // The mount renderer is set up exactly like the body, using the mount
                    // textures.
                    m_riderRenderer = r;

                    if (m_riderRenderer.useLightProbes != m_useLightProbes)
                    {
                        m_riderRenderer.useLightProbes = m_useLightProbes;
                    }

                    if ((m_model != null) && (m_riderTexture != null))
                    {
                        if (m_quality == CModelManager.HIGH_QUALITY)
                        {
                            m_riderRenderer.material.shader = CStageDefine.HIGH_SHADER;

                            if (m_riderTexture.texture != null)
                            {
                                r.material.SetTexture("_Diffuse", m_riderTexture.texture);
                            }

                            if ((m_riderTextureS != null) && (m_riderTextureS.texture != null))
                            {
                                r.material.SetTexture("_Specular", m_riderTextureS.texture);
                            }
                        }
                        else if (m_quality == CModelManager.LOW_QUALITY)
                        {
                            m_riderRenderer.material.shader = CStageDefine.LOW_SHADER;

                            if (m_riderTexture.texture != null)
                            {
                                r.material.SetTexture("_MainTex", m_riderTexture.texture);
                            }
                        }
                    }
                }
                else if (r.CompareTag(WEAPON_RENDER_TAG) == true)
                {
                    // The weapon renderer is set up exactly like the body, using the weapon
                    // textures.
                    m_weaponRenderer = r;

                    if (m_weaponRenderer.useLightProbes != m_useLightProbes)
                    {
                        m_weaponRenderer.useLightProbes = m_useLightProbes;
                    }

                    if ((m_model != null) && (m_weaponTexture != null))
                    {
                        if (m_quality == CModelManager.HIGH_QUALITY)
                        {
                            m_weaponRenderer.material.shader = CStageDefine.HIGH_SHADER;

                            if (m_weaponTexture.texture != null)
                            {
                                r.material.SetTexture("_Diffuse", m_weaponTexture.texture);
                            }

                            if ((m_weaponTextureS != null) && (m_weaponTextureS.texture != null))
                            {
                                r.material.SetTexture("_Specular", m_weaponTextureS.texture);
                            }
                        }
                        else if (m_quality == CModelManager.LOW_QUALITY)
                        {
                            m_weaponRenderer.material.shader = CStageDefine.LOW_SHADER;

                            if (m_weaponTexture.texture != null)
                            {
                                r.material.SetTexture("_MainTex", m_weaponTexture.texture);
                            }
                        }
                    }
                }
            }

            if (m_layer > -1)
            {
                // The layer is set recursively on the whole clone, so renderers that carry no tag
                // move as well.
                NGUITools.SetLayer(m_animator, m_layer);
            }

            // The effect loader is added when any of the three IDs is positive; for example (0, 5,
            // 0) still adds it, and all three IDs, zeros included, are passed on unchanged
            // together with m_layer.
            if ((m_roleVisualCfg.nRoleStaticEffect1 > 0) ||
                (m_roleVisualCfg.nRoleStaticEffect2 > 0) ||
                (m_roleVisualCfg.nRoleStaticEffect3 > 0))
            {
                CFightRoleStaticEffectLoader roleStaticEffectLoader = m_animator.gameObject.AddComponent<CFightRoleStaticEffectLoader>();
                roleStaticEffectLoader.Create(m_roleVisualCfg.nRoleStaticEffect1, m_roleVisualCfg.nRoleStaticEffect2, m_roleVisualCfg.nRoleStaticEffect3, m_layer);
            }

            Utils.SetEditorShader(m_animator.gameObject);
        }

        // This runs even without a clone, so the stage animator can receive a null animator and
        // null renderers.
        if (m_stageAnimator != null)
        {
            m_stageAnimator.UpdateAnimator(m_animator, m_bodyRenderer, m_riderRenderer, m_addCreate);
        }

        // Destroy takes effect after the current update, so the rest of this method and the
        // coroutine that called it still finish, including the bundle unload.
        CStageRoleModelLoader loader = base.transform.GetComponent<CStageRoleModelLoader>();
        if (loader != null)
        {
            Destroy(loader);
        }

        // The event is sent only for positive visual IDs, and it carries m_id so listeners can
        // tell which loader finished.
        if (m_visualID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightRoleModelLoaderComplete", m_id, m_visualID);
        }

        if (CSceneManager.singleton.IsInSocialScene() == true)
        {
            CGameApp.singleton.AddAssetsLoadRoleCount();
        }
    }

    /// <summary>
    /// Lets a caller get the loader's ID before Create; Create keeps that ID because m_id is then
    /// non-zero. Each call takes a new ID from the counter.
    /// </summary>
    public int CreateInitID()
    {
        m_id = GetID();
        return m_id;
    }

    /// <summary>
    /// Quality, layer, light-probe and animator settings are stored before StartCreate because
    /// every later step reads them; m_id is assigned only if CreateInitID has not already set it.
    /// </summary>
    public void Create(int visualID, int quality, int layer = -1, bool addCreate = false, bool useLightProbes = true, CStageAnimator stageAnimator = null)
    {
        if (m_id == 0)
        {
            m_id = GetID();
        }

        m_addCreate = addCreate;

        m_quality = quality;
        m_visualID = visualID;
        // May return null, in which case StartCreate skips all loading.
        m_roleVisualCfg = CConfig.RoleVisual.GetData(m_visualID);
        m_layer = layer;
        m_useLightProbes = useLightProbes;
        m_stageAnimator = stageAnimator;

        StartCreate();
    }

    public void OnEnable()
    {
        // This runs the pending step when one was waiting but no coroutine is running, either
        // because the component was inactive when the step ran or because OnDisable stopped it.
        // Before Create, and after a download finishes, m_isGotoStartCoroutine is false, so
        // nothing runs.
        if (m_isStartCoroutine == false && m_isGotoStartCoroutine == true)
        {
            m_pendingCreate();
        }
    }

    public void OnDisable()
    {
        // Only the running flag is cleared, and m_isGotoStartCoroutine stays set, so the next
        // OnEnable reruns the same step from its cache check and downloads again from scratch.
        if (m_isStartCoroutine == true)
        {
            base.StopAllCoroutines();
            m_isStartCoroutine = false;
        }
    }
}
