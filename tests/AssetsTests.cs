/*
 * Exercises the shared AssetManager.Instance through real files written under Resources.root and
 * the Application data and streaming folders, and moves time on with EngineLoop frames or direct
 * Update calls. Loads report through callbacks on a later update, and each load adds a reference
 * that DeleteAsset takes back. The singleton's cache and the folders outlive each test, so every
 * test releases what it loaded with Unload and removes its files with Delete in a finally block.
 * The bundle test also sets the static ResourceManager.isUseBundle flag and restores it there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class AssetsTests
{
    private static readonly AssetManager assets = AssetManager.Instance;

    /// <summary>
    /// Creates the parent folder first, since the test folders may not exist yet, and returns the
    /// path so callers can build their cleanup lists inline.
    /// </summary>
    private static string Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>Deletes the file and its folder when nothing else is left there.</summary>
    private static void Delete(string path)
    {
        File.Delete(path);
        // Only the file's own folder is checked; parent folders left empty above it stay.
        if (Directory.GetFileSystemEntries(Path.GetDirectoryName(path)).Length == 0)
        {
            Directory.Delete(Path.GetDirectoryName(path));
        }
    }

    private static void Unload(string name)
    {
        // DeleteAsset gives false while references remain and true once the last one is dropped,
        // as the reference test shows, so this loop drops them all; ForceRemoveResource then frees
        // the entry at once instead of waiting out the keep time.
        while (!assets.DeleteAsset(name))
        {
        }
        assets.ForceRemoveResource(name);
    }

    [Fact]
    public void LoadLocalResourceCallsBackOnTheNextUpdateAndServesASecondLoadFromTheFirst()
    {
        TestGame.Start();
        string name = "assetstest1_txtpkg";
        string file = Write(Resources.root + "/Txt/" + name + ".json", "{}");
        try
        {
            var got = new List<object>();
            assets.LoadLocalResource(EAssetType.Txt, name, (t, n, obj, id, p) => got.Add(obj), null, null);
            // Even a local file does not call back during the call; one frame then delivers a
            // TextAsset.
            Assert.Empty(got);
            EngineLoop.RunFrame();
            Assert.IsType<TextAsset>(Assert.Single(got));

            // The asset is already loaded, yet this request still waits for a frame, and its
            // callback gets its own parameter, here "second".
            assets.LoadLocalResource(EAssetType.Txt, name, (t, n, obj, id, p) => got.Add(p), null, "second");
            Assert.Single(got);
            EngineLoop.RunFrame();
            Assert.Equal("second", got[1]);

            // LoadResourceSynchro returns at once and calls back with the same object the first
            // load produced.
            Assert.Equal(name, assets.LoadResourceSynchro(name, (t, n, obj, id, p) => got.Add(obj), null).name);
            Assert.Same(got[0], got[2]);
        }
        finally
        {
            Unload(name);
            Delete(file);
        }
    }

    [Fact]
    public void DeleteAssetCountsReferencesAndAnUnreferencedAssetIsUnloadedAfterTheKeepTime()
    {
        TestGame.Start();
        string name = "assetstest2_txtpkg";
        string file = Write(Resources.root + "/Txt/" + name + ".json", "{}");
        try
        {
            // Each load adds a reference and returns its own id.
            AssetLoadRet first = assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            AssetLoadRet second = assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            // Dropping the first id leaves one reference, so false; dropping the second removes
            // the last, so true.
            Assert.False(assets.DeleteAsset(name, first.id));
            Assert.True(assets.DeleteAsset(name, second.id));

            // Unloading waits for g_fAssetKeepTime: one second short of it the entry is still
            // there, and within at most 3600 more frames it is gone.
            EngineLoop.RunSeconds(GlobalVariable.g_fAssetKeepTime - 1);
            Assert.NotNull(assets.GetLocalAssetFinishInfo(name));
            for (int i = 0; i < 3600 && assets.GetLocalAssetFinishInfo(name) != null; i++)
            {
                EngineLoop.RunFrame();
            }
            Assert.Null(assets.GetLocalAssetFinishInfo(name));

            // ForceRemoveResource frees at once, but only an asset nothing refers to.
            assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            assets.ForceRemoveResource(name);
            Assert.NotNull(assets.GetLocalAssetFinishInfo(name));
            Unload(name);
            Assert.Null(assets.GetLocalAssetFinishInfo(name));
        }
        finally
        {
            Delete(file);
        }
    }

    [Fact]
    public void LoadLocalAssetReadsTheDataFolderOrStreamingAndPrefersADataLuaBundle()
    {
        TestGame.Start();
        // There is no slash after Res, so the folders become ResTexture, ResUI and ResLua, with
        // the type name right after Res.
        string data = Application.persistentDataPath + "/Res";
        string streaming = Application.streamingAssetsPath + "/Res";
        // Texture exists only in the data folder and UI only in streaming, so each must be found
        // where it is; Lua exists in both with different text, so the result shows which copy
        // wins.
        string[] files =
        {
            Write(data + "Texture/assetstest_texturepkg.assetBundle", "data texture"),
            Write(streaming + "UI/assetstest_uipkg.assetBundle", "streaming ui"),
            Write(data + "Lua/assetstest_luapkg.assetBundle", "data lua"),
            Write(streaming + "Lua/assetstest_luapkg.assetBundle", "streaming lua"),
        };
        var got = new Dictionary<string, string>();
        // Results are keyed by the name the callback receives, holding the loaded bytes as text.
        LoadLocalAssetCallback back = (t, n, www, id, p) => got[n] = Encoding.UTF8.GetString(www.bytes);
        try
        {
            assets.LoadLocalAsset(EAssetType.Texture, "assetstest_texturepkg", back, null, null);
            assets.LoadLocalAsset(EAssetType.UI, "assetstest_uipkg", back, null, null);
            assets.LoadLocalAsset(EAssetType.Lua, "assetstest_luapkg", back, null, null);
            Assert.Empty(got);
            // No callback comes before a frame; ten frames leave room for all three loads to
            // finish.
            EngineLoop.RunFrames(10);
            Assert.Equal("data texture", got["assetstest_texturepkg"]);
            Assert.Equal("streaming ui", got["assetstest_uipkg"]);
            Assert.Equal("data lua", got["assetstest_luapkg"]);
        }
        finally
        {
            foreach (string name in new[] { "assetstest_texturepkg", "assetstest_uipkg", "assetstest_luapkg" })
            {
                Unload(name);
            }
            Array.ForEach(files, Delete);
        }
    }

    [Fact]
    public void InBundleModeAPanelOpensFromItsViewBundleAfterTheBundlesItDependsOn()
    {
        TestGame.Start();
        string data = Application.persistentDataPath + "/";
        string views = Resources.root + "/BuildResData/UI/";
        string[] names = { "bundletest_texturepkg", "TipUI_uipkg", "GushiUI_uipkg" };
        // Views that an earlier test loaded from Resources are let go first.
        Array.ForEach(names, assets.ForceRemoveResource);
        // Each $-separated entry is a bundle name, a colon and what it depends on: TipUI_uipkg on
        // bundletest_texturepkg, GushiUI_uipkg on nothing.
        string dependsFile = Write(data + GlobalVariable.Resource_AssetBundle_Depends_Name, "TipUI_uipkg:bundletest_texturepkg$GushiUI_uipkg:");
        // A bundle file for the stand-in is the Resources file under the bundle's name.
        string[] files =
        {
            Write(data + "ResTexture/bundletest_texturepkg.assetBundle", ""),
            Write(data + "ResUI/TipUI_uipkg.assetBundle", ""),
            Write(data + "ResUI/GushiUI_uipkg.assetBundle", ""),
        };
        // The copies give each bundle name real content: a texture image and the two panel
        // prefabs.
        File.Copy(Resources.root + "/BuildResData/Texture/buff1_texturepkg.png", files[0], true);
        File.Copy(views + "TipUI_uipkg.prefab", files[1], true);
        File.Copy(views + "GushiUI_uipkg.prefab", files[2], true);
        // The flag is static and shared by every test, so the finally block sets it back to false.
        ResourceManager.isUseBundle = true;
        try
        {
            // This runs after the depends file is written, so it reads the entries above.
            DependResourceManager.Instance.InitDependInfo();
            TipUI.Instance.Open();
            GushiUI.Instance.Open();
            // Right after Open, TipUI's view bundle is not loading yet, because its texture
            // dependency is loaded first.
            Assert.Null(assets.GetLocalAssetLoadingInfo("TipUI_uipkg"));
            // GlobalScripts' asset update alone: whole frames would load the match's sounds as bundles.
            for (int i = 0; i < 10; i++)
            {
                assets.Update();
            }
            // The dependency ends up as a Texture in ResourceManager, and TipUI's entry is marked
            // as loaded from a bundle.
            Assert.IsType<Texture>(ResourceManager.Instance.GetObjectResource("bundletest_texturepkg"));
            Assert.True(assets.GetLocalAssetFinishInfo("TipUI_uipkg").BundleRes);
            // Both panels are built from the bundle prefabs: TipUI has its bg child, and GushiUI's
            // description label holds language entry 1999.
            GameObject tip = PanelManager.Instance.GetPanel(EUILogicType.TipUI);
            Assert.NotNull(tip.transform.Find("bg"));
            GameObject gushi = PanelManager.Instance.GetPanel(EUILogicType.GushiUI);
            Assert.Equal(Language.GetLanguage(1999), gushi.transform.Find("info/ScrollView/desc").GetComponent<UILabel>().text);

            PanelManager.Instance.ClosePanel(EUILogicType.TipUI);
            PanelManager.Instance.ClosePanel(EUILogicType.GushiUI);
            // Closing both panels drops their references, and the texture dependency's with them,
            // so all three entries go to Delete status but stay listed.
            Assert.All(names, n => Assert.Equal(ELoadStatus.Delete, assets.GetLocalAssetFinishInfo(n).LoadStatus));
        }
        finally
        {
            ResourceManager.isUseBundle = false;
            // Frees the three entries at once, so later tests load these views from Resources
            // again.
            Array.ForEach(names, assets.ForceRemoveResource);
            File.Delete(dependsFile);
            Array.ForEach(files, Delete);
        }
    }
}
