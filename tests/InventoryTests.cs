/*
 * Tests PackageLogic's bag grid and the UIToolsFunc icon helpers against the item table above the
 * class. package.Data is a flat int array read as rows of 8 cells, with 1 for a taken cell and 0
 * for a free one, so index 39 is row 4, column 7. WithGrid fills the grid with a single value for
 * one test and copies the saved contents back afterwards. The grid tests place items by id with
 * AddItemGetStartPos, which returns the start index in reading order or -1, and probe for room
 * with CouldAddItem and CouldAddItemByPos. The icon tests check the equipment paths for each id,
 * and how SetItemIcon sizes and loads a texture.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Item table (Width x Height): 1 is 1x1, 2 is 2x1, 3 is 1x3, 4 is 2x3, 5 is 2x2; 3 to 5 are equipment.</summary>
public class InventoryTests
{
    /// <summary>
    /// This is the game's live singleton, so every grid change hits real state and only WithGrid's
    /// restore keeps it from leaking into other tests.
    /// </summary>
    private static readonly PackageLogic package = PackageLogic.Instance;

    /// <summary>Runs the test on a grid of 0s or 1s and puts the game's grid back after.</summary>
    private static void WithGrid(int fill, Action test)
    {
        TestGame.Start();
        // The copy is taken before Array.Fill overwrites the array, and CopyTo writes it back into
        // the same array object instead of replacing it.
        int[] saved = (int[])package.Data.Clone();
        Array.Fill(package.Data, fill);
        try
        {
            test();
        }
        finally
        {
            saved.CopyTo(package.Data, 0);
        }
    }

    [Fact]
    public void AddItemGetStartPosPlacesItemsOfSeveralSizesInReadingOrder()
    {
        WithGrid(0, () =>
        {
            // Trace on the 8-wide grid: item 4 (2x3) takes 0; item 3 (1x3) fits at 2; item 2 (2x1)
            // fits at 3-4; item 5 (2x2) fits at 5-6 and 13-14; item 1 takes 7. Row 1 is then free
            // only at 11, 12 and 15.
            Assert.Equal(new[] { 0, 2, 3, 5, 7 }, new[] { 4, 3, 2, 5, 1 }.Select(package.AddItemGetStartPos));
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1, 1, 0, 1, 1, 1, 0, 0, 0, 0, 0 }, package.Data[..24]);
        });
    }

    [Fact]
    public void CouldAddItemNeedsRoomForTheWholeItemAndAFullGridRefuses()
    {
        WithGrid(1, () =>
        {
            // A hole of one column at the right edge, rows 4 to 6.
            package.Data[39] = package.Data[47] = package.Data[55] = 0;
            // The hole is one column wide and three rows tall, so the 1x1 and 1x3 items fit but
            // the 2-wide items 2 and 5 do not; the failed add returns -1 and leaves the grid
            // unchanged.
            Assert.True(package.CouldAddItem(1));
            Assert.True(package.CouldAddItem(3));
            Assert.False(package.CouldAddItem(2));
            Assert.False(package.CouldAddItem(5));
            Assert.Equal(-1, package.AddItemGetStartPos(5));

            // Item 3 fills the whole hole from its top cell 39, after which no cell is free and
            // even a 1x1 item is refused.
            Assert.Equal(39, package.AddItemGetStartPos(3));
            Assert.False(package.CouldAddItem(1));
            Assert.Equal(-1, package.AddItemGetStartPos(1));
        });
    }

    [Fact]
    public void ChangeItemPosMovesAnItemAndCouldAddItemByPosChecksTheBlockThere()
    {
        WithGrid(0, () =>
        {
            package.ChangeItemPos(4, -1, 0);
            // Item 4 now covers columns 0-1 of rows 0-2, so a 2x2 block at 1 overlaps it while one
            // at 2 fits. At 7, the last column, a 2-wide item would wrap into the next row. The
            // 1x3 item at 40 (cells 40, 48, 56) is refused even though nothing else is placed
            // there.
            Assert.False(package.CouldAddItemByPos(5, 1));
            Assert.True(package.CouldAddItemByPos(5, 2));
            Assert.False(package.CouldAddItemByPos(5, 7));
            Assert.False(package.CouldAddItemByPos(3, 40));

            package.ChangeItemPos(4, 0, 2);
            // Moving item 4 from 0 to 2 frees its old cells: a 2x2 block fits at 0 again, cell 19
            // (row 2, column 3) is inside the moved block, and the sum of 6 shows only its six
            // cells remain set.
            Assert.True(package.CouldAddItemByPos(5, 0));
            Assert.False(package.CouldAddItemByPos(1, 19));
            Assert.Equal(6, package.Data.Sum());
        });
    }

    [Fact]
    public void EquipPathsFollowTheItemKindAndSetEquipIconShowsTheIcon()
    {
        TestGame.Start();
        // Paths follow the item's kind, with a separate folder for each of items 3, 4 and 5;
        // non-equipment item 1 gets an empty string for both.
        Assert.Equal("huanzhuang/wuqi/icon/wuqi1", UIToolsFunc.GetEquipIcon(3));
        Assert.Equal("huanzhuang/jiezhi/icon/pifeng1", UIToolsFunc.GetEquipIcon(4));
        Assert.Equal("", UIToolsFunc.GetEquipIcon(1));
        Assert.Equal("huanzhuang/wuqi/sprite/wuqi1", UIToolsFunc.GetEquipSprite(3));
        Assert.Equal("huanzhuang/yifu/sprite/toukui1", UIToolsFunc.GetEquipSprite(5));
        Assert.Equal("", UIToolsFunc.GetEquipSprite(1));

        GameObject go = new GameObject("equip");
        UITexture texture = go.AddComponent<UITexture>();
        // SetEquipIcon accepts either the UITexture or its GameObject, and the loaded texture is
        // named after the last segment of the icon path.
        UIToolsFunc.SetEquipIcon(texture, 3);
        Assert.Equal("wuqi1", texture.mainTexture.name);
        UIToolsFunc.SetEquipIcon(go, 4);
        Assert.Equal("pifeng1", texture.mainTexture.name);
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void SetItemIconSizesEquipmentByKindAndLoadsOtherItemsThroughThePanel()
    {
        TestGame.Start();
        GameObject go = new GameObject("icon");
        UITexture texture = go.AddComponent<UITexture>();
        UIMonoBehaviourBase mono = go.AddComponent<UIMonoBehaviourBase>();
        try
        {
            UIToolsFunc.SetItemIcon(mono, texture, DataManager.Instance.GetItemConfig(4));
            // Each equipment kind gets its own fixed size instead of one scaled from its cells:
            // 2x3 is 120x180, 2x2 is 160x160 and 1x3 is 70x210.
            Assert.Equal((120, 180, "pifeng1"), (texture.width, texture.height, texture.mainTexture.name));
            UIToolsFunc.SetItemIcon(mono, texture, DataManager.Instance.GetItemConfig(5));
            Assert.Equal((160, 160), (texture.width, texture.height));
            UIToolsFunc.SetItemIcon(mono, texture, DataManager.Instance.GetItemConfig(3));
            Assert.Equal((70, 210), (texture.width, texture.height));

            // Item 2 is not equipment: it gets 160x80 at once but keeps the previous texture until
            // a frame later, when the load started through the mono has finished; finally releases
            // that resource.
            UIToolsFunc.SetItemIcon(mono, texture, DataManager.Instance.GetItemConfig(2));
            Assert.Equal((160, 80, "wuqi1"), (texture.width, texture.height, texture.mainTexture.name));
            EngineLoop.RunFrame();
            Assert.Equal("item2_texturepkg", texture.mainTexture.name);

            // By id, the item is looked up in the table.
            UIToolsFunc.SetItemIcon(mono, texture, 3);
            // Passing the id gives the same size and texture as passing item 3's config above.
            Assert.Equal((70, 210, "wuqi1"), (texture.width, texture.height, texture.mainTexture.name));
        }
        finally
        {
            ResourceManager.Instance.ReleaseResource("item2_texturepkg");
            UnityEngine.Object.Destroy(go);
        }
    }
}
