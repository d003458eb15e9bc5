using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>Builds the MapRoot objects as the battle scene holds them.</summary>
    private static GameObject BuildMapRoot()
    {
        GameObject root = new GameObject("MapRoot");
        Add(root, "Camera");
        Add(root, "unit");
        GameObject tiled = Add(root, "tiled");
        Add(tiled, "mask");
        Add(tiled, "wall");
        Add(tiled, "shadow");
        Add(tiled, "m").AddComponent<UISprite>();
        Add(Add(tiled, "floor"), "floor").AddComponent<UISprite>();
        GameObject walls = Add(tiled, "wallmodel");
        foreach (string name in "wall_b wall_b_z_clt wall_b_z_crt wall_b_z_lt wall_l wall_t wall_t_z_clb wall_t_z_crb wall_t_z_lb wall_t_z_rb wall_t_z_rt wall_z wall_z_3bcc wall_z_3bcs wall_z_3bsc wall_z_3bss wall_z_3t wall_z_3tc wall_z_4cc wall_z_4cs wall_z_4sc wall_z_4ss wall_z_b wall_z_bc wall_z_l wall_z_l3c wall_z_l3s wall_z_r wall_z_t wall_z_tc".Split(' '))
        {
            Add(walls, name);
        }
        GameObject shadows = Add(tiled, "shadowmodel");
        foreach (string name in new[] { "full", "r_half", "l_z", "r_z", "l_half" })
        {
            Add(shadows, name);
        }
        return root;
    }

    private static GameObject Add(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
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
            Assert.Equal(8, map.width);
            Assert.Equal(6, map.height);
            Assert.Equal(new Vector2(2, 2), map.GetBornPos());
            Assert.Equal(new Vector2(3, 5), map.GetBossPos());
            Assert.Equal(3, map.GetMapDataInfo(3, 5));
            Assert.Equal(0, map.GetMapDataInfo(6, 0));
            Assert.Equal(0, map.GetMapDataInfo(0, -1));

            int[,] codes = CreateMapDataTiled.Instance.GetWallData();
            int walls = 0;
            foreach (int code in codes)
            {
                walls += code >= 10 && code != 13 ? 1 : 0;
            }
            Assert.True(walls > 0);
            Assert.Equal(walls, GameObject.Find("MapRoot/tiled/wall").transform.childCount);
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
            MapManager.Instance.UpdateMapData(1, 7, 5);
            Assert.Equal(5, MapManager.Instance.GetMapDataInfo(1, 7));
            MapManager.Instance.UpdateMapData(6, 0, 5);
            Assert.Equal(0, MapManager.Instance.GetMapDataInfo(6, 0));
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
            Assert.Equal(new Vector3(384, -256, 0), pos);
            Assert.Equal(pos, map.GetTiledPos(new Vector2(2, 3)));
            Assert.Equal(pos, map.GetTiledPos(2 * map.width + 3));
            Assert.Equal(new Vector2(2, 3), map.GetTiledByPos(pos));

            // The camera looks at tile (2,3), so a touch at the screen centre lands on it.
            GameObject.Find("MapRoot/Camera").transform.localPosition = pos;
            map.TouchMapTiled(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            FieldInfo tx = typeof(MapManager).GetField("lasttx", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo ty = typeof(MapManager).GetField("lastty", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(2, tx.GetValue(map));
            Assert.Equal(3, ty.GetValue(map));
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
            CreateMapDataTiled.Instance.CreateMapTiled(new int[,] { { 0, 0, 0 }, { 0, 1, 0 }, { 0, 0, 0 } });

            Assert.Equal(new int[,] { { 0, 10, 0 }, { 12, 1, 12 }, { 0, 11, 0 } }, CreateMapDataTiled.Instance.GetWallData());
            Transform walls = GameObject.Find("MapRoot/tiled/wall").transform;
            Assert.Equal(4, walls.childCount);
            Assert.Equal(new Vector3(128, 0, 0), walls.GetChild(0).localPosition);
            Assert.Equal(1, GameObject.Find("MapRoot/tiled/shadow").transform.childCount);
            UISprite floor = root.transform.Find("tiled/floor/floor").GetComponent<UISprite>();
            Assert.Equal(384, floor.width);
            Assert.Equal(384, floor.height);
        }
        finally
        {
            Remove(root);
        }
    }

    [Fact]
    public void RandomMapIsCarvedAndSavedWithItsFillRatio()
    {
        string file = Application.dataPath + "/Documents/mapdata4.txt";
        try
        {
            int[,] data = CreateRandomMapData.Instance.CreateMapData();
            Assert.Equal(25, data.GetLength(0));
            Assert.Equal(25, data.GetLength(1));
            int carved = 0;
            foreach (int cell in data)
            {
                Assert.True(cell == 0 || cell == 1);
                carved += cell;
            }
            Assert.True(carved > 1);
            string[] lines = File.ReadAllText(file).Split('\n');
            Assert.Equal(27, lines.Length);
            Assert.Equal(50, lines[0].Length);
            Assert.Equal("填充率=" + carved * 1.0f / 625, lines[26]);

            CreateRandomMapData.Instance.saveFilex(new int[,] { { 1, 0, 2 }, { 0, 0, 0 } });
            Assert.Equal("1,0,2,\n0,0,0,\n\n填充率=" + 2 * 1.0f / 625, File.ReadAllText(file));
        }
        finally
        {
            File.Delete(file);
            if (Directory.GetFileSystemEntries(Path.GetDirectoryName(file)).Length == 0)
            {
                Directory.Delete(Path.GetDirectoryName(file));
            }
        }
    }
}
