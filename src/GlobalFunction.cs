using UnityEngine;

public class GlobalFunction
{
    /// <summary>
    /// The folder of an asset type under Resources.
    /// </summary>
    public static string GetResourcePath(EAssetType eType)
    {
        return eType.ToString();
    }

    /// <summary>
    /// The folder of an asset type's bundles in the data folder, such as "ResLua/".
    /// </summary>
    public static string GetAssetDocumentPath(EAssetType eType)
    {
        return "Res" + eType + "/";
    }

    public static string GetResourceSuffix(EAssetType eType)
    {
        return ".assetBundle";
    }

    public static void ClearChild(Transform t)
    {
        foreach (Transform child in t)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Puts obj where target stands: the world and the UI share one 2D space.
    /// </summary>
    public static void WorldObjPositionToScreenObjPosition(GameObject target, GameObject obj)
    {
        obj.transform.position = target.transform.position;
    }
}
