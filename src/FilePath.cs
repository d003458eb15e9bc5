using System;
using UnityEngine;

public class FilePath
{
    /// <summary>
    /// The type an asset name ends in: "_txtpkg" is Txt, "_uipkg" UI, "_soundpkg" Sound, and so
    /// on; any other name is Other.
    /// </summary>
    public static EAssetType GetAssetType(string name)
    {
        int start = name.LastIndexOf('_');
        if (start >= 0 && name.EndsWith("pkg"))
        {
            string typeName = name.Substring(start + 1, name.Length - start - 1 - "pkg".Length);
            EAssetType eType;
            if (Enum.TryParse(typeName, true, out eType) && eType != EAssetType.AssetDataEnd && eType != EAssetType.Max)
            {
                return eType;
            }
        }
        return EAssetType.Other;
    }

    /// <summary>
    /// A path in the data folder, or in the streaming-assets folder when streaming is set.
    /// </summary>
    public static string GetDataFilePath(string path, bool streaming = false)
    {
        string folder = streaming ? Application.streamingAssetsPath : Application.persistentDataPath;
        return folder + "/" + path;
    }
}
