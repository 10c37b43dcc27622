/*
 * Instantiates the enemy role-round model as a child of this object. The model comes from the
 * asset cached in CModelManager or, on first use, from a downloaded asset bundle whose main asset
 * is then cached. Create starts the process, and each path ends in CreateSuccess, which applies
 * the editor shader and removes this loader component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFightEnemyRoleRoundLoader : MonoBehaviour
{
    private GameObject m_roleRound;
    private Vector3 m_defaultRoundScale = new Vector3(CStageDefine.ENEMY_SELECT_ROUND_SIZE, CStageDefine.ENEMY_SELECT_ROUND_SIZE, CStageDefine.ENEMY_SELECT_ROUND_SIZE);

    private void CreateRoleRound()
    {
        Object go = Singleton<CModelManager>.singleton.GetEnemyRoleRound();
        if (null == go)
        {
            // StartCoroutine needs an active, enabled behaviour; otherwise nothing is loaded and
            // the component stays attached.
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
        WWW www = new WWW(CFightPath.GetAssetsEnemyRoleRoundPath());
        yield return www;

        if (www.error != null)
        {
            // On a download error no instance is made, but the loader still removes itself.
            CreateSuccess();
            yield break;
        }

        AssetBundle bundle = www.assetBundle;
        if (bundle != null)
        {
            Singleton<CModelManager>.singleton.SetEnemyRoleRound(bundle.mainAsset);
        }

        InstantiateRoleRound();
        CreateSuccess();

        if (bundle != null)
        {
            // Unload(false) releases the bundle but keeps the cached main asset and the instance
            // made from it.
            bundle.Unload(false);
        }

        www.Dispose();
    }

    private void InstantiateRoleRound()
    {
        Object go = Singleton<CModelManager>.singleton.GetEnemyRoleRound();
        if (null != go)
        {
            m_roleRound = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
            m_roleRound.transform.parent = transform;
            m_roleRound.transform.localPosition = Vector3.zero;
            m_roleRound.transform.localEulerAngles = Vector3.zero;
            // Scale is set after parenting, so it is relative to this transform.
            m_roleRound.transform.localScale = m_defaultRoundScale;
            m_roleRound.name = "roleRound";
        }
    }

    private void CreateSuccess()
    {
        Utils.SetEditorShader(transform.gameObject);
        CFightEnemyRoleRoundLoader loader = transform.GetComponent<CFightEnemyRoleRoundLoader>();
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
