/*
 * Tests of DataManager's tables: LoadAllData's deferred callback, a broken file that stops it, the
 * getters over the parsed rows, and Language lookups. The failing-parse test overwrites a JSON
 * file on disk and uses Unload so the next load reads the disk again. It captures the console to
 * find the logged error. Its finally block restores the file and reloads it, so later tests in the
 * shared game see full tables.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TablesTests
{
    [Fact]
    public void LoadAllDataCallsBackOnceAfterTheTablesAreParsed()
    {
        TestGame.Start();
        DataManager data = DataManager.Instance;
        ItemConfigTable items = data.GetItemTable();
        LanguageConfigTable texts = data.GetLanguageTable();
        int calls = 0;
        bool parsed = false;

        data.LoadAllData((object param) =>
        {
            calls++;
            // Both getters returning objects other than the ones taken before the load shows that
            // the tables were parsed again, not reused.
            parsed = data.GetItemTable() != items && data.GetLanguageTable() != texts;
        });
        // The callback never runs inside LoadAllData itself; it needs later frames.
        Assert.Equal(0, calls);
        EngineLoop.RunFrames(5);

        Assert.Equal(1, calls);
        Assert.True(parsed);
    }

    [Fact]
    public void ATableThatFailsToParseIsLoggedAndTheCallbackNeverComes()
    {
        TestGame.Start();
        // The last table of TXT_NAME_ARRAY: the other twelve parse before it.
        string name = "TaskConfig_txtpkg";
        string file = Path.Combine(Resources.root, "Txt", name + ".json");
        byte[] good = File.ReadAllBytes(file);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        int calls = 0;
        bool reloaded = false;
        try
        {
            // An unterminated JSON array that the parser rejects.
            File.WriteAllText(file, "{\"Data\":[");
            Unload(name);
            Console.SetOut(log);
            DataManager.Instance.LoadAllData((object param) => calls++);
            EngineLoop.RunFrames(5);
            Console.SetOut(console);

            // The parse failure only appears as a logged LitJson exception, and the callback count
            // stays 0.
            Assert.Contains("Error: LitJson.JsonException", log.ToString());
            Assert.Equal(0, calls);
        }
        finally
        {
            Console.SetOut(console);
            // The original bytes go back even if an assert failed. The reload that follows must
            // call back, which the assert below checks.
            File.WriteAllBytes(file, good);
            Unload(name);
            DataManager.Instance.LoadAllData((object param) => reloaded = true);
            EngineLoop.RunFrames(5);
        }
        Assert.True(reloaded);
    }

    /// <summary>
    /// Drops every hold on the loaded file, so that the next load reads it again.
    /// </summary>
    private static void Unload(string name)
    {
        LoadAssetInfo info = AssetManager.Instance.GetLocalAssetFinishInfo(name);
        // Each release lowers the hold count read through the same info object. Once it reaches 0,
        // ForceRemoveResource drops the cached asset.
        while (info != null && info.RefCount > 0)
        {
            ResourceManager.Instance.ReleaseResource(name);
        }
        AssetManager.Instance.ForceRemoveResource(name);
    }

    [Fact]
    public void GettersFindTheRowsAndTheHeroListsSplitById()
    {
        TestGame.Start();
        DataManager data = DataManager.Instance;

        ItemConfig item = data.GetItemConfig(4);
        Assert.Equal(new object[] { 4, 1, 4, "pifeng1", 2, 3 }, new object[] { item.Id, item.Type, item.Func_type, item.Icon, item.Width, item.Height });
        // A missing id gives null. The item list holds ids 1 to 5, so 6 is absent.
        Assert.Null(data.GetItemConfig(6));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, data.GetItemList().Select(c => c.Id));
        // Same, not Equal: the list is the table's own Data object, not a copy.
        Assert.Same(data.GetItemList(), data.GetItemTable().Data);

        BuffConfig buff = data.GetBuffData(1);
        // Desc holds a backslash followed by n as two characters, not a line break.
        Assert.Equal(new[] { "加速", "速度提升\\n持续5秒", "buff1_texturepkg" }, new[] { buff.Name, buff.Desc, buff.Icon });

        Assert.Equal(200, data.GetHeroConfig(200).Id);
        // GetHeroConfig finds id 200, yet the hero list holds only 1 and 99. Likewise skills are
        // 100 and 199 and stages 300 and 399, so each list is a split of the rows by id.
        Assert.Equal(new[] { 1, 99 }, data.GetHeroConfigList().Select(c => c.Id));
        Assert.Equal(new[] { 100, 199 }, data.GetSkillConfigList().Select(c => c.Id));
        Assert.Equal(new[] { 300, 399 }, data.GetStageConfigList().Select(c => c.Id));
    }

    [Fact]
    public void GetLanguageGivesTheTableTextAfterChangeConfigString()
    {
        TestGame.Start();

        Language.ChangeConfigString();

        Assert.Equal("邮件发送成功", Language.GetLanguage(Language.youjianfasongchenggong));
        // An id with no entry gives the empty string.
        Assert.Equal("", Language.GetLanguage(5));
    }
}
