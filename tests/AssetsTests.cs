using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class AssetsTests
{
    private static readonly AssetManager assets = AssetManager.Instance;

    /// <summary>Writes a file the test owns; Remove deletes it again.</summary>
    private static string Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    private static void Remove(params string[] paths)
    {
        foreach (string path in paths)
        {
            File.Delete(path);
        }
    }

    /// <summary>Drops what the test loaded: every reference, then the asset itself.</summary>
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
            assets.LoadLocalResource(EAssetType.Txt, name, (t, n, obj, id, p) => got.Add(obj), null, "first");
            Assert.Empty(got);
            EngineLoop.RunFrame();
            Assert.IsType<TextAsset>(Assert.Single(got));

            assets.LoadLocalResource(EAssetType.Txt, name, (t, n, obj, id, p) => got.Add(p), null, "second");
            Assert.Single(got);
            EngineLoop.RunFrame();
            Assert.Equal("second", got[1]);
            Assert.Same(assets.GetLocalAssetFinsishInfo(name).resObject, got[0]);

            AssetLoadRet ret = assets.LoadResourceSynchro(name, (t, n, obj, id, p) => got.Add(obj), null);
            Assert.Equal(name, ret.name);
            Assert.Same(got[0], got[2]);
        }
        finally
        {
            Unload(name);
            Remove(file);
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
            LoadAssetInfo info = assets.GetLocalAssetFinsishInfo(name);
            Assert.False(assets.DeleteAsset(name, first.id));
            Assert.Equal(ELoadStatus.Finish, info.LoadStatus);
            Assert.True(assets.DeleteAsset(name, second.id));
            Assert.Equal(ELoadStatus.Delete, info.LoadStatus);

            EngineLoop.RunSeconds(GlobalVariable.g_fAssetKeepTime - 1);
            Assert.Same(info, assets.GetLocalAssetFinsishInfo(name));
            for (int i = 0; i < 60 * 60 && assets.GetLocalAssetFinsishInfo(name) != null; i++)
            {
                EngineLoop.RunFrame();
            }
            Assert.Null(assets.GetLocalAssetFinsishInfo(name));
            Assert.Null(info.resObject);

            // ForceRemoveResource frees at once, but only an asset nothing refers to.
            assets.LoadLocalResource(EAssetType.Txt, name, null, null, null);
            assets.ForceRemoveResource(name);
            Assert.NotNull(assets.GetLocalAssetFinsishInfo(name));
            Assert.True(assets.DeleteAsset(name));
            assets.ForceRemoveResource(name);
            Assert.Null(assets.GetLocalAssetFinsishInfo(name));
        }
        finally
        {
            Remove(file);
        }
    }

    [Fact]
    public void LoadLocalAssetReadsBundlesFromTheDataFolderOrStreamingAndPrefersADataLuaBundle()
    {
        TestGame.Start();
        string data = Application.persistentDataPath + "/";
        string streaming = Application.streamingAssetsPath + "/";
        string[] files =
        {
            Write(data + "ResTexture/assetstest_texturepkg.assetBundle", "data texture"),
            Write(streaming + "ResUI/assetstest_uipkg.assetBundle", "streaming ui"),
            Write(data + "ResLua/assetstest_luapkg.assetBundle", "data lua"),
            Write(streaming + "ResLua/assetstest_luapkg.assetBundle", "streaming lua"),
        };
        var got = new Dictionary<string, string>();
        LoadLocalAssetCallback back = (t, n, www, id, p) => got[n] = Encoding.UTF8.GetString(www.bytes);
        try
        {
            assets.LoadLocalAsset(EAssetType.Texture, "assetstest_texturepkg", back, null, null);
            assets.LoadLocalAsset(EAssetType.UI, "assetstest_uipkg", back, null, null);
            assets.LoadLocalAsset(EAssetType.Lua, "assetstest_luapkg", back, null, null);
            Assert.Empty(got);
            for (int i = 0; i < 30 && got.Count < 3; i++)
            {
                EngineLoop.RunFrame();
            }
            Assert.Equal("data texture", got["assetstest_texturepkg"]);
            Assert.Equal("streaming ui", got["assetstest_uipkg"]);
            Assert.Equal("data lua", got["assetstest_luapkg"]);
        }
        finally
        {
            Unload("assetstest_texturepkg");
            Unload("assetstest_uipkg");
            Unload("assetstest_luapkg");
            Remove(files);
        }
    }

    [Fact]
    public void DependResourcesLoadBeforeTheResourceAndEachReleaseDropsOneRequest()
    {
        string data = Application.persistentDataPath + "/";
        string[] names = { "deptest_a_txtpkg", "deptest_b_txtpkg", "deptest_main_txtpkg", "deptest_d_txtpkg" };
        var files = new List<string>();
        files.Add(Write(data + GlobalVariable.Resource_AssetBundle_Depends_Name, "deptest_main_txtpkg:deptest_a_txtpkg#deptest_b_txtpkg$deptest_d_txtpkg:"));
        foreach (string name in names)
        {
            files.Add(Write(data + "ResTxt/" + name + ".assetBundle", name));
        }
        DependResourceManager depends = DependResourceManager.Instance;
        ResourceManager.isUseBundle = true;
        try
        {
            depends.InitDependInfo();
            var done = new List<string>();
            // The game's own frames would load its sounds as bundles too, so only the asset
            // update that GlobalScripts runs each frame is run here.
            depends.CreateResource("deptest_main_txtpkg", () =>
            {
                Assert.NotNull(assets.GetLocalAssetFinsishInfo("deptest_a_txtpkg"));
                Assert.NotNull(assets.GetLocalAssetFinsishInfo("deptest_b_txtpkg"));
                done.Add("main");
            });
            depends.CreateResource("deptest_d_txtpkg", () => done.Add("d"));
            Assert.Null(assets.GetLocalAssetLoadingInfo("deptest_main_txtpkg"));
            for (int i = 0; i < 10; i++)
            {
                assets.Update();
            }
            Assert.Equal(2, done.Count);
            Assert.Contains("main", done);
            Assert.Contains("d", done);
            Assert.Equal(Encoding.UTF8.GetBytes("deptest_main_txtpkg"), ResourceManager.Instance.GetBytesResource("deptest_main_txtpkg"));

            depends.CreateResource("deptest_main_txtpkg", () => done.Add("main again"));
            for (int i = 0; i < 3; i++)
            {
                assets.Update();
            }
            Assert.Equal("main again", done[2]);
            depends.ReleaseResource("deptest_main_txtpkg");
            Assert.Equal(ELoadStatus.Finish, assets.GetLocalAssetFinsishInfo("deptest_a_txtpkg").LoadStatus);
            Assert.Equal(ELoadStatus.Finish, assets.GetLocalAssetFinsishInfo("deptest_main_txtpkg").LoadStatus);
            depends.ReleaseResource("deptest_main_txtpkg");
            Assert.Equal(ELoadStatus.Delete, assets.GetLocalAssetFinsishInfo("deptest_a_txtpkg").LoadStatus);
            Assert.Equal(ELoadStatus.Delete, assets.GetLocalAssetFinsishInfo("deptest_main_txtpkg").LoadStatus);
            depends.ReleaseResource("deptest_d_txtpkg");
        }
        finally
        {
            ResourceManager.isUseBundle = false;
            foreach (string name in names)
            {
                assets.ForceRemoveResource(name);
            }
            Remove(files.ToArray());
        }
    }
}
