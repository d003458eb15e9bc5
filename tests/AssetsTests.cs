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
        if (Directory.GetFileSystemEntries(Path.GetDirectoryName(path)).Length == 0)
        {
            Directory.Delete(Path.GetDirectoryName(path));
        }
    }

    private static void Unload(string name)
    {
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
            Assert.Empty(got);
            EngineLoop.RunFrame();
            Assert.IsType<TextAsset>(Assert.Single(got));

            assets.LoadLocalResource(EAssetType.Txt, name, (t, n, obj, id, p) => got.Add(p), null, "second");
            Assert.Single(got);
            EngineLoop.RunFrame();
            Assert.Equal("second", got[1]);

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
            AssetLoadRet first = assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            AssetLoadRet second = assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            Assert.False(assets.DeleteAsset(name, first.id));
            Assert.True(assets.DeleteAsset(name, second.id));

            EngineLoop.RunSeconds(GlobalVariable.g_fAssetKeepTime - 1);
            Assert.NotNull(assets.GetLocalAssetFinsishInfo(name));
            for (int i = 0; i < 3600 && assets.GetLocalAssetFinsishInfo(name) != null; i++)
            {
                EngineLoop.RunFrame();
            }
            Assert.Null(assets.GetLocalAssetFinsishInfo(name));

            // ForceRemoveResource frees at once, but only an asset nothing refers to.
            assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            assets.ForceRemoveResource(name);
            Assert.NotNull(assets.GetLocalAssetFinsishInfo(name));
            Unload(name);
            Assert.Null(assets.GetLocalAssetFinsishInfo(name));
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
        string data = Application.persistentDataPath + "/Res";
        string streaming = Application.streamingAssetsPath + "/Res";
        string[] files =
        {
            Write(data + "Texture/assetstest_texturepkg.assetBundle", "data texture"),
            Write(streaming + "UI/assetstest_uipkg.assetBundle", "streaming ui"),
            Write(data + "Lua/assetstest_luapkg.assetBundle", "data lua"),
            Write(streaming + "Lua/assetstest_luapkg.assetBundle", "streaming lua"),
        };
        var got = new Dictionary<string, string>();
        LoadLocalAssetCallback back = (t, n, www, id, p) => got[n] = Encoding.UTF8.GetString(www.bytes);
        try
        {
            assets.LoadLocalAsset(EAssetType.Texture, "assetstest_texturepkg", back, null, null);
            assets.LoadLocalAsset(EAssetType.UI, "assetstest_uipkg", back, null, null);
            assets.LoadLocalAsset(EAssetType.Lua, "assetstest_luapkg", back, null, null);
            Assert.Empty(got);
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
    public void DependResourcesLoadBeforeTheResourceAndEachReleaseDropsOneRequest()
    {
        string data = Application.persistentDataPath + "/";
        string[] names = { "deptest_a_txtpkg", "deptest_b_txtpkg", "deptest_main_txtpkg", "deptest_d_txtpkg" };
        string dependsFile = Write(data + GlobalVariable.Resource_AssetBundle_Depends_Name, "deptest_main_txtpkg:deptest_a_txtpkg#deptest_b_txtpkg$deptest_d_txtpkg:");
        var files = new List<string>();
        foreach (string name in names)
        {
            files.Add(Write(data + "ResTxt/" + name + ".assetBundle", name));
        }
        DependResourceManager depends = DependResourceManager.Instance;
        var done = new List<string>();
        ResourceManager.isUseBundle = true;
        try
        {
            depends.InitDependInfo();
            // GlobalScripts' asset update alone: whole frames would load the game's sounds as bundles.
            depends.CreateResource("deptest_main_txtpkg", () =>
            {
                Assert.NotNull(assets.GetLocalAssetFinsishInfo("deptest_b_txtpkg"));
                done.Add("main");
            });
            depends.CreateResource("deptest_d_txtpkg", () => done.Add("d"));
            Assert.Null(assets.GetLocalAssetLoadingInfo("deptest_main_txtpkg"));
            for (int i = 0; i < 10; i++)
            {
                assets.Update();
            }
            Assert.Equal(new[] { "d", "main" }, done.OrderBy(s => s));
            Assert.Equal(Encoding.UTF8.GetBytes("deptest_main_txtpkg"), ResourceManager.Instance.GetBytesResource("deptest_main_txtpkg"));

            depends.CreateResource("deptest_main_txtpkg", null);
            for (int i = 0; i < 3; i++)
            {
                assets.Update();
            }
            depends.ReleaseResource("deptest_main_txtpkg");
            Assert.Equal(ELoadStatus.Finish, assets.GetLocalAssetFinsishInfo("deptest_a_txtpkg").LoadStatus);
            depends.ReleaseResource("deptest_main_txtpkg");
            Assert.Equal(ELoadStatus.Delete, assets.GetLocalAssetFinsishInfo("deptest_a_txtpkg").LoadStatus);
            Assert.Equal(ELoadStatus.Delete, assets.GetLocalAssetFinsishInfo("deptest_main_txtpkg").LoadStatus);
            depends.ReleaseResource("deptest_d_txtpkg");
        }
        finally
        {
            ResourceManager.isUseBundle = false;
            Array.ForEach(names, assets.ForceRemoveResource);
            File.Delete(dependsFile);
            files.ForEach(Delete);
        }
    }
}
