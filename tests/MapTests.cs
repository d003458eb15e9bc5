/*
 * Builds a bare MapRoot hierarchy and checks map loading, cell access and tile-position maths in
 * MapManager. It also checks wall coding in CreateMapDataTiled and the carved maps and saved file
 * of CreateRandomMapData. BuildMapRoot creates each named child path once and adds UISprite
 * components to the two nodes that get them. Remove destroys the root and runs one frame so the
 * destruction takes effect before the next test builds its own root. LoadShippedMap builds the
 * root, sets mapStr to a shipped map and calls LoadMap, so the MapManager tests all start from the
 * state that load leaves in the singletons.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>Builds the MapRoot objects that CreateMapDataTiled and MapManager find, as the battle scene holds them.</summary>
    private static GameObject BuildMapRoot()
    {
        GameObject root = new GameObject("MapRoot");
        // The leading space lets the Replace below turn every space into a separator plus prefix,
        // so each wall name becomes its own tiled/wallmodel path after the last fixed path.
        string walls = " wall_b wall_b_z_clt wall_b_z_crt wall_b_z_lt wall_l wall_t wall_t_z_clb wall_t_z_crb wall_t_z_lb wall_t_z_rb wall_t_z_rt wall_z wall_z_3bcc wall_z_3bcs wall_z_3bsc wall_z_3bss wall_z_3t wall_z_3tc wall_z_4cc wall_z_4cs wall_z_4sc wall_z_4ss wall_z_b wall_z_bc wall_z_l wall_z_l3c wall_z_l3s wall_z_r wall_z_t wall_z_tc";
        string paths = "Camera unit tiled/mask tiled/wall tiled/shadow tiled/m tiled/floor/floor tiled/shadowmodel/full tiled/shadowmodel/r_half tiled/shadowmodel/l_z tiled/shadowmodel/r_z tiled/shadowmodel/l_half" + walls.Replace(" ", " tiled/wallmodel/");
        foreach (string path in paths.Split(' '))
        {
            Transform node = root.transform;
            foreach (string name in path.Split('/'))
            {
                // Find reuses a node an earlier path already made, so shared prefixes such as
                // tiled are created once and later paths hang under them.
                Transform child = node.Find(name) ?? new GameObject(name).transform;
                child.parent = node;
                node = child;
            }
        }
        root.transform.Find("tiled/m").gameObject.AddComponent<UISprite>();
        root.transform.Find("tiled/floor/floor").gameObject.AddComponent<UISprite>();
        return root;
    }

    private static void Remove(GameObject root)
    {
        Object.Destroy(root);
        EngineLoop.RunFrame();
    }

    private static GameObject LoadShippedMap()
    {
        GameObject root = BuildMapRoot();
        MapManager.Instance.mapStr = "mapdata1";
        MapManager.Instance.LoadMap();
        return root;
    }

    [Fact]
    public void LoadMapBuildsTheShippedMapWithItsBornAndBossCells()
    {
        GameObject root = LoadShippedMap();
        try
        {
            MapManager map = MapManager.Instance;
            // The shipped map is 8 wide and 6 tall; the boss position (3,5) holds code 3 and cell
            // (6,0) holds 0.
            Assert.Equal((8, 6), (map.width, map.height));
            Assert.Equal(new Vector2(2, 2), map.GetBornPos());
            Assert.Equal(new Vector2(3, 5), map.GetBossPos());
            Assert.Equal(3, map.GetMapDataInfo(3, 5));
            Assert.Equal(0, map.GetMapDataInfo(6, 0));
            // Wall codes of 10 or more are placed wall tiles, and tiled/wall must hold exactly one
            // child per such code.
            int walls = 0;
            foreach (int code in CreateMapDataTiled.Instance.GetWallData())
            {
                walls += code >= 10 ? 1 : 0;
            }
            Assert.True(walls > 0);
            Assert.Equal(walls, root.transform.Find("tiled/wall").childCount);
        }
        finally
        {
            Remove(root);
        }
    }

    [Fact]
    public void UpdateMapDataWritesEveryCellOfAMapThatIsNotSquare()
    {
        GameObject root = LoadShippedMap();
        try
        {
            // The second index, 7, is past the height of 6 but under the width of 8, so this write
            // lands and reads back only if that index runs over the width.
            MapManager.Instance.UpdateMapData(1, 7, 5);
            Assert.Equal(5, MapManager.Instance.GetMapDataInfo(1, 7));
        }
        finally
        {
            Remove(root);
        }
    }

    [Fact]
    public void TiledPositionsConvertBothWaysAndATouchKeepsTheTouchedTile()
    {
        GameObject root = LoadShippedMap();
        try
        {
            MapManager map = MapManager.Instance;
            Vector3 pos = map.GetTiledPos(2, 3);
            // Tiles are 128 units: tile (2,3) lies at x = 3*128 = 384 and y = -2*128 = -256. The
            // first index steps down and the second steps right, and the flat index 2*8+3 = 19
            // names the same tile.
            Assert.Equal(new Vector3(384, -256, 0), pos);
            Assert.Equal(pos, map.GetTiledPos(new Vector2(2, 3)));
            Assert.Equal(pos, map.GetTiledPos(2 * map.width + 3));
            Assert.Equal(new Vector2(2, 3), map.GetTiledByPos(pos));

            // The camera looks at tile (2,3), so a touch at the screen centre lands on it.
            root.transform.Find("Camera").localPosition = pos;
            map.TouchMapTiled(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            // lasttx and lastty are private, so they are read by reflection; they hold the tile
            // the touch resolved to.
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            Assert.Equal(2, typeof(MapManager).GetField("lasttx", flags).GetValue(map));
            Assert.Equal(3, typeof(MapManager).GetField("lastty", flags).GetValue(map));
        }
        finally
        {
            Remove(root);
        }
    }

    [Fact]
    public void CreateMapTiledCodesTheWallsOfASmallGridAndCopiesOneWallEach()
    {
        GameObject root = BuildMapRoot();
        try
        {
            // A lone 1 in the middle of a 3x3 grid gives code 10 to the cell above, 11 to the cell
            // below and 12 to both sides, while the corners stay 0. That makes four wall copies,
            // the first at (128,0) for the cell above, and one shadow copy.
            CreateMapDataTiled.Instance.CreateMapTiled(new int[,] { { 0, 0, 0 }, { 0, 1, 0 }, { 0, 0, 0 } });

            Assert.Equal(new int[,] { { 0, 10, 0 }, { 12, 1, 12 }, { 0, 11, 0 } }, CreateMapDataTiled.Instance.GetWallData());
            Transform walls = root.transform.Find("tiled/wall");
            Assert.Equal(4, walls.childCount);
            Assert.Equal(new Vector3(128, 0, 0), walls.GetChild(0).localPosition);
            Assert.Equal(1, root.transform.Find("tiled/shadow").childCount);
        }
        finally
        {
            Remove(root);
        }
    }

    /// <summary>Counts the carved cells reached through carved cells from the first one.</summary>
    private static int Joined(int[,] data)
    {
        // Depth-first fill on a 25x25 grid with flat index c = x*25 + y. Row steps of ±25 are
        // checked after the pop through x, and column steps are guarded before the push, so y
        // never wraps into a neighbouring row.
        var seen = new bool[25, 25];
        var next = new System.Collections.Generic.Stack<int>();
        // The search stops once one cell is pushed; on an all-zero map nothing is pushed and the
        // count is 0.
        for (int c = 0; c < 625 && next.Count == 0; c++)
        {
            if (data[c / 25, c % 25] == 1)
            {
                next.Push(c);
            }
        }
        int count = 0;
        while (next.Count > 0)
        {
            int c = next.Pop(), x = c / 25, y = c % 25;
            if (x < 0 || y < 0 || x >= 25 || y >= 25 || seen[x, y] || data[x, y] != 1)
            {
                continue;
            }
            seen[x, y] = true;
            count++;
            next.Push(c - 25);
            next.Push(c + 25);
            if (y > 0) next.Push(c - 1);
            if (y < 24) next.Push(c + 1);
        }
        return count;
    }

    [Fact]
    public void RandomMapIsCarvedAndSavedWithItsFillRatio()
    {
        // CreateMapData saves the map to this file, which finally deletes together with its
        // folder.
        string file = Application.dataPath + "/Documents/mapdata4.txt";
        try
        {
            int[,] data = CreateRandomMapData.Instance.CreateMapData();
            Assert.Equal(625, data.Length);
            int carved = 0;
            foreach (int cell in data)
            {
                Assert.InRange(cell, 0, 1);
                carved += cell;
            }
            Assert.True(carved > 1);
            string[] lines = File.ReadAllText(file).Split('\n');
            // Each of the 25 rows is saved as 25 values, each followed by a comma, giving 50
            // characters. After an empty line, the next line holds the label and carved/625 as a
            // float.
            Assert.Equal(50, lines[24].Length);
            Assert.Equal("填充率=" + carved / 625f, lines[26]);

            // The walk reaches the edges: every carved cell stays joined to the start of its map.
            for (int n = 0; n < 300; n++)
            {
                data = CreateRandomMapData.Instance.CreateMapData();
                carved = 0;
                foreach (int cell in data)
                {
                    carved += cell;
                }
                Assert.Equal(carved, Joined(data));
            }

            // saveFilex writes any shape, each row as values followed by commas and then a
            // newline, then a blank line and the label; the divisor stays 625 even for this 2x3
            // grid.
            CreateRandomMapData.Instance.saveFilex(new int[,] { { 1, 0, 2 }, { 0, 0, 0 } });
            Assert.Equal("1,0,2,\n0,0,0,\n\n填充率=" + 2 / 625f, File.ReadAllText(file));
        }
        finally
        {
            File.Delete(file);
            Directory.Delete(Path.GetDirectoryName(file));
        }
    }
}
