using UnityEngine;

/// <summary>
/// Device class check the managers read in their InitAssetsLoadLimit (and CSceneManager on the
/// first world-map entry): a device with at least CommonDefine.MEMORY_SIZE_NORMAL MB of memory
/// counts as high definition and gets the larger load and cache limits.
/// </summary>
public class SystemCheck
{
    public static CommonDefine.DEFINITION_TYPE GetSystemDefinitionType()
    {
        if (SystemInfo.systemMemorySize >= CommonDefine.MEMORY_SIZE_NORMAL)
        {
            return CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH;
        }

        return CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL;
    }
}
