/*
 * Builds asset paths for fight-stage content. Most methods form a relative ".assetbundle" path
 * under "Stage/" and pass it to CVersionManager's GetWWWFilePath. The "Resources" variants return
 * a bare relative path with no extension and no conversion. Role model and texture paths pick a
 * Low or High folder by quality, while rider, weapon and artifact paths use the High folders.
 */
using System;

public class CFightPath
{
    public static string GetAssetsOperaRoleModelPath(int modelID)
    {
        // For modelID 12 the relative path is "Stage/OperaRole/12.assetbundle".
        string relfile = "Stage/OperaRole/" + modelID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsRoleShadowPath()
    {
        string relfile = "Stage/roleShadow.assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsRoleRoundPath()
    {
        string relfile = "Stage/roleRound.assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsEnemyRoleRoundPath()
    {
        string relfile = "Stage/enemyRoleRound.assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsRoleAttendantRoundPath()
    {
        string relfile = "Stage/roleAttendantRound.assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsRoleModelPath(int modelID, int quality)
    {
        // A quality matching neither constant leaves this empty, and the empty relative path is
        // still passed to GetWWWFilePath.
        string text = string.Empty;
        if (quality == CModelManager.LOW_QUALITY)
        {
            text = "Stage/Role/Low/" + modelID.ToString() + ".assetbundle";
        }
        else if (quality == CModelManager.HIGH_QUALITY)
        {
            text = "Stage/Role/High/" + modelID.ToString() + ".assetbundle";
        }
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsRoleTexturePath(int textureID, int quality)
    {
        // As with models, an unmatched quality passes an empty relative path on.
        string text = string.Empty;
        if (quality == CModelManager.LOW_QUALITY)
        {
            text = "Stage/Role/Low/Texture/" + textureID.ToString() + ".assetbundle";
        }
        else if (quality == CModelManager.HIGH_QUALITY)
        {
            text = "Stage/Role/High/Texture/" + textureID.ToString() + ".assetbundle";
        }
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsRoleTextureSPath(int textureID)
    {
        string text = string.Empty;
        // TextureS bundles sit in their own folder beside the plain High textures.
        text = "Stage/Role/High/TextureS/" + textureID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsRiderTexturePath(int textureID)
    {
        string text = string.Empty;
        // Same path as a High role texture, so a rider texture id and a role texture id with the
        // same number resolve to one bundle.
        text = "Stage/Role/High/Texture/" + textureID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsRiderTextureSPath(int textureID)
    {
        string text = string.Empty;
        text = "Stage/Role/High/TextureS/" + textureID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsWeaponTexturePath(int textureID)
    {
        string text = string.Empty;
        // Weapon textures share the High role texture folder as well.
        text = "Stage/Role/High/Texture/" + textureID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsWeaponTextureSPath(int textureID)
    {
        string text = string.Empty;
        text = "Stage/Role/High/TextureS/" + textureID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsMountModelPath(int modelID)
    {
        string relfile = "Stage/Mount/" + modelID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsRoleArtifactModelPath(int modelID)
    {
        string text = string.Empty;
        // Artifacts resolve into the High role model folder with no quality choice.
        text = "Stage/Role/High/" + modelID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(text);
    }

    public static string GetAssetsLightingEffectPath(int lightingEffectID)
    {
        string relfile = "Stage/LightingEffect/" + lightingEffectID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsResourcesLightingEffectPath(int lightingEffectID)
    {
        // Same folder as GetAssetsLightingEffectPath, but without the extension or the
        // GetWWWFilePath step.
        return "Stage/LightingEffect/" + lightingEffectID.ToString();
    }

    public static string GetAssetsResourcesMapLockObstaclePath()
    {
        return "Stage/Object/stageObstacle";
    }

    public static string GetAssetsResourcesRoleColliderPath()
    {
        return "Stage/Object/roleCollider";
    }

    public static string GetAssetsResourcesBudokaiCameraAnimationPath(int id)
    {
        // The id is appended with no separator: id 3 gives
        // "Stage/Animation/budokaiCameraAnimation3".
        return "Stage/Animation/budokaiCameraAnimation" + id;
    }

    public static string GetAssetsObjectkPath(int objectID)
    {
        string relfile = "Stage/Object/" + objectID.ToString() + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsEventPath(string eventName)
    {
        // eventName is used as given; a null name yields "Stage/Event/.assetbundle" because string
        // concatenation treats null as empty.
        string relfile = "Stage/Event/" + eventName + ".assetbundle";
        return Singleton<CVersionManager>.singleton.GetWWWFilePath(relfile);
    }

    public static string GetAssetsResourcesNewbieGuideEventPath(string eventName)
    {
        // The same event folder as GetAssetsEventPath, returned bare with no extension.
        return "Stage/Event/" + eventName;
    }
}
