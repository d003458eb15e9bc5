public class GlobalVariable
{
    /// <summary>
    /// Seconds an unreferenced asset is kept before it is unloaded.
    /// </summary>
    public static float g_fAssetKeepTime = 10f;

    /// <summary>
    /// The depends file in the data folder that DependResourceManager reads.
    /// </summary>
    public static string Resource_AssetBundle_Depends_Name = "ResDepends.txt";
}
