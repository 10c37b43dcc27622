/*
 * Gives a role a ground shadow by taking the shadow prefab from CModelManager's cache, or loading
 * it from an asset bundle, and cloning it under this object. It then lets the role's CFightRole or
 * CSocialRole refresh and removes this loader.
 */
using System.Collections;
using UnityEngine;

public class CStageRoleShadowLoader : MonoBehaviour
{
    private GameObject m_roleShadow;
    private int m_layer = -1;
    private Vector3 m_defaultShadowScale = new Vector3(CStageDefine.ROLE_SHADOW_ROUND_SIZE, CStageDefine.ROLE_SHADOW_ROUND_SIZE, CStageDefine.ROLE_SHADOW_ROUND_SIZE);

    private void CreateRoleShadow()
    {
        Object asset = CModelManager.singleton.GetRoleShadow();
        if (asset == null)
        {
            // If the prefab is not cached and the component is inactive, no load starts and
            // nothing retries it later.
            if (base.isActiveAndEnabled == true)
            {
                base.StartCoroutine(LoadRoleShadow());
            }
        }
        else
        {
            InstantiateRoleShadow();
            CreateSuccess();
        }
    }

    private IEnumerator LoadRoleShadow()
    {
        WWW www = new WWW(CFightPath.GetAssetsRoleShadowPath());
        yield return www;
        if (www.error != null)
        {
            // A failed download still ends in CreateSuccess, so the role refreshes without a
            // shadow.
            CreateSuccess();
            yield break;
        }

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            CModelManager.singleton.SetRoleShadow(bundle.mainAsset);
        }
        // Cloning and the callback run before Unload(false), which keeps the loaded prefab usable.
        InstantiateRoleShadow();
        CreateSuccess();
        if (bundle != null)
        {
            bundle.Unload(false);
        }
        www.Dispose();
    }

    private void InstantiateRoleShadow()
    {
        Object asset = CModelManager.singleton.GetRoleShadow();
        if (asset != null)
        {
            m_roleShadow = (GameObject)Object.Instantiate(asset, Vector3.zero, Quaternion.identity);
            m_roleShadow.name = "roleShadow";
            m_roleShadow.transform.parent = base.transform;
            // The shadow is lifted 0.01 above the role's origin to sit just over the ground and is
            // scaled uniformly to the round-shadow size.
            m_roleShadow.transform.localPosition = new Vector3(0.0f, 0.01f, 0.0f);
            m_roleShadow.transform.localRotation = Quaternion.identity;
            m_roleShadow.transform.localScale = m_defaultShadowScale;
        }
    }

    //回调
    private void CreateSuccess()
    {
        // The editor shader fix-up covers the whole role object, not just the shadow.
        Utils.SetEditorShader(base.transform.gameObject);
        if (m_roleShadow != null && m_layer > -1)
        {
            NGUITools.SetLayer(m_roleShadow, m_layer);
        }
        // Only one role type is notified: CSocialRole is tried only when there is no CFightRole.
        CFightRole fightRole = base.transform.GetComponent<CFightRole>();
        if (fightRole != null)
        {
            fightRole.UpdateShadow();
        }
        else
        {
            CSocialRole socialRole = base.transform.GetComponent<CSocialRole>();
            if (socialRole != null)
            {
                socialRole.UpdateShadow();
            }
        }
        CStageRoleShadowLoader loader = base.transform.GetComponent<CStageRoleShadowLoader>();
        if (loader != null)
        {
            Destroy(loader);
        }
    }

    public void Create(int layer = -1)
    {
        m_layer = layer;
        CreateRoleShadow();
    }
}
