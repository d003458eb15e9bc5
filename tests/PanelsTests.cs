/*
 * Tests that open UI panels through their singleton Open calls and run engine frames until
 * PanelManager reports the panel. They then check its labels, textures, spawned copies and sounds,
 * and that clicking a node closes and destroys it. Every test calls TestGame.Start first, so all
 * tests share one running game. Open waits for a panel to appear and ClickCloses confirms that it
 * went away; tests that open panels without a closing click close them through PanelManager.
 */
using System;
using UnityEngine;
using Xunit;

public class PanelsTests
{
    /// <summary>Runs the open call and frames until the panel is in; returns its root.</summary>
    private static GameObject Open(Action open, EUILogicType type)
    {
        open();
        // A panel can appear some frames after its Open call. The loop stops as soon as GetPanel
        // returns it, or after 60 frames, and the assert below fails if it never came.
        for (int i = 0; i < 60 && PanelManager.Instance.GetPanel(type) == null; i++)
        {
            EngineLoop.RunFrame();
        }
        GameObject panel = PanelManager.Instance.GetPanel(type);
        Assert.NotNull(panel);
        return panel;
    }

    /// <summary>Clicks the node and runs a frame; the panel is then closed and gone.</summary>
    private static void ClickCloses(GameObject panel, string path, EUILogicType type)
    {
        // The click goes through NGUI's notify path, and one frame is enough for the panel both to
        // leave PanelManager and to be destroyed.
        TestGame.Click(panel.transform.Find(path).gameObject);
        EngineLoop.RunFrame();
        Assert.Null(PanelManager.Instance.GetPanel(type));
        // Unity's overloaded == reports a destroyed object as null, so this checks that the object
        // is gone, not only that the manager dropped it.
        Assert.True(panel == null);
    }

    [Fact]
    public void BuffTipShowsTheBuffAndClosesOnBg()
    {
        TestGame.Start();
        GameObject panel = Open(() => BuffTipUI.Instance.Open(1), EUILogicType.BuffTipUI);
        // The label and texture checks run only after five more frames past the panel's
        // appearance.
        EngineLoop.RunFrames(5);

        Assert.Equal("加速", panel.transform.Find("name").GetComponent<UILabel>().text);
        // The label shows a real line break, while TablesTests finds the buff's Desc holding a
        // backslash and an n, so the text is converted between the table row and this label.
        Assert.Equal("速度提升\n持续5秒", panel.transform.Find("infoLabel").GetComponent<UILabel>().text);
        Texture icon = panel.transform.Find("Texture").GetComponent<UITexture>().mainTexture;
        Assert.Equal("buff1_texturepkg", icon.name);
        ClickCloses(panel, "bg", EUILogicType.BuffTipUI);
    }

    [Fact]
    public void CritDamageShowsACopyWhereTheTargetStandsForOneSecond()
    {
        TestGame.Start();
        GameObject panel = Open(() => CritDamageShowUI.Instance.Open(), EUILogicType.CritDamageShowUI);
        GameObject target = new GameObject("critTarget");
        target.transform.position = new Vector3(3, 4, 0);
        try
        {
            // The shown copy is appended as the last child, so its index equals the child count
            // taken before ShowDamage.
            int children = panel.transform.childCount;
            CritDamageShowUI.Instance.ShowDamage(target, "999");
            Assert.Equal(children + 1, panel.transform.childCount);
            Transform copy = panel.transform.GetChild(children);
            Assert.True(copy.gameObject.activeSelf);
            // The template node "item" stays inactive; only the copy is visible.
            Assert.False(panel.transform.Find("item").gameObject.activeSelf);
            Assert.Equal("999", copy.GetComponent<UILabel>().text);
            Assert.Equal(target.transform.position, copy.position);

            // Checking at 0.9 s and again after 0.2 s more brackets a one-second lifetime: the
            // copy still exists at 0.9 s, is destroyed by 1.1 s, and the child count is back to
            // its starting value.
            EngineLoop.RunSeconds(0.9f);
            Assert.True(copy != null);
            EngineLoop.RunSeconds(0.2f);
            Assert.True(copy == null);
            Assert.Equal(children, panel.transform.childCount);
        }
        finally
        {
            // This runs even when an assert fails, so the shared game keeps no stray target or
            // open panel for later tests.
            GameObject.Destroy(target);
            PanelManager.Instance.ClosePanel(EUILogicType.CritDamageShowUI);
            EngineLoop.RunFrame();
        }
    }

    [Fact]
    public void GoldMovieRewardsAWatchedAdAndItsButtonClosesWithout()
    {
        TestGame.Start();
        EngineLoop.RunSeconds(2);
        GameObject panel = Open(() => GoldMovieUI.Instance.Open(), EUILogicType.GoldMovieUI);
        // Closing through info/Button must not reward anything: five frames later no PopWordUI has
        // opened.
        ClickCloses(panel, "info/Button", EUILogicType.GoldMovieUI);
        EngineLoop.RunFrames(5);
        Assert.Null(PanelManager.Instance.GetPanel(EUILogicType.PopWordUI));

        panel = Open(() => GoldMovieUI.Instance.Open(), EUILogicType.GoldMovieUI);
        ClickCloses(panel, "info/ok", EUILogicType.GoldMovieUI);
        // The match plays its own sounds on the same source, so the frames stop at the coin sound.
        AudioSource source = null;
        // The sound object is looked up again on every frame because it may not exist yet. Up to
        // 60 frames run until its source holds the coin clip.
        for (int i = 0; i < 60 && (source == null || source.clip == null || source.clip.name != "jinbi_soundpkg"); i++)
        {
            EngineLoop.RunFrame();
            GameObject sound = GameObject.Find("AudioTools/sound");
            source = sound == null ? null : sound.GetComponent<AudioSource>();
        }
        Assert.Equal("jinbi_soundpkg", source.clip.name);
        Assert.True(source.isPlaying);
        // The empty action only waits: the ok click has already asked for the PopWordUI, and Open
        // runs frames until it is in.
        GameObject pop = Open(() => { }, EUILogicType.PopWordUI);
        UILabel label = pop.transform.Find("label").GetComponent<UILabel>();
        Assert.Equal("金币+ 1000", label.text);
        Assert.Equal(Color.yellow, label.color);
    }

    [Fact]
    public void GushiShowsTheStoryAndClosesOnBg()
    {
        TestGame.Start();
        GameObject panel = Open(() => GushiUI.Instance.Open(), EUILogicType.GushiUI);
        string story = panel.transform.Find("info/ScrollView/desc").GetComponent<UILabel>().text;
        Assert.NotEmpty(story);
        // The story label must be non-empty and must equal the language entry 1999 exactly.
        Assert.Equal(Language.GetLanguage(1999), story);
        ClickCloses(panel, "bg", EUILogicType.GushiUI);
    }

    [Fact]
    public void LichengbeiOpensTheMailPanelAndClosesOnItsButton()
    {
        TestGame.Start();
        GameObject panel = Open(() => LichengbeiUI.Instance.Open(), EUILogicType.LichengbeiUI);
        // Open is used here to perform the click and then wait for the EmailUI that the click
        // brings up.
        Open(() => TestGame.Click(panel.transform.Find("info/Panel/Button").gameObject), EUILogicType.EmailUI);
        PanelManager.Instance.ClosePanel(EUILogicType.EmailUI);
        ClickCloses(panel, "AB/Button", EUILogicType.LichengbeiUI);
    }

    [Fact]
    public void TipClosesOnBg()
    {
        TestGame.Start();
        GameObject panel = Open(() => TipUI.Instance.Open(), EUILogicType.TipUI);
        ClickCloses(panel, "bg", EUILogicType.TipUI);
    }

    [Fact]
    public void MainCityStageAndChoiceItemOpen()
    {
        TestGame.Start();
        Open(() => MainCityUI.Instance.Open(), EUILogicType.MainCityUI);
        Open(() => StageUI.Instance.Open(), EUILogicType.StageUI);
        PanelManager.Instance.ClosePanel(EUILogicType.MainCityUI);
        PanelManager.Instance.ClosePanel(EUILogicType.StageUI);
        // All three ChoiceItemUI entry points open the same panel type. Each panel is closed
        // before the next opens, so GetPanel cannot find a leftover one.
        foreach (Action open in new Action[] { () => ChoiceItemUI.Instance.Open(), () => ChoiceItemUI.Instance.CardOpen(2), () => ChoiceItemUI.Instance.OpenEquip(EEquipType.EEquipType_body) })
        {
            Open(open, EUILogicType.ChoiceItemUI);
            PanelManager.Instance.ClosePanel(EUILogicType.ChoiceItemUI);
        }
        EngineLoop.RunFrame();
    }
}
