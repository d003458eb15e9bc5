/*
 * Holds the current level grid and converts between grid cells, tile positions and touch
 * positions. LoadMap must run first: it reads the text asset named by mapStr into map_data, sets
 * height to the row count and width to the column count, builds the tiles and finds the camera
 * used for touch conversion. Grid reads and writes are bounds-checked. Rows map to negative y and
 * columns to x, 128 units per tile.
 */
using System;
using LitJson;
using UnityEngine;

public class MapManager : Singleton<MapManager>
{
    /// <summary>
    /// Tile size in world units. GetMapTiledPosByTouchpos divides the horizontal offset by
    /// MapTiledHeight, while every other conversion uses MapTiledWidth for both axes.
    /// </summary>
    public static int MapTiledWidth = 128;
    public static int MapTiledHeight = 128;

    int[,] map_data;

    public int width;
    public int height;

    public Transform UnitParent;
    public int MapIndex;
    Transform cameraTrans;
    public AStarPath aStarPath;
    public AStarPath aStarPathnormal;

    public string mapStr;

    int lasttx;
    int lastty;


    public int[,] GetMapData()
    {
        return map_data;
    }



    public Vector2 GetBornPos()
    {
        // w walks rows and h walks columns. The first cell valued 11 wins, and the spawn is the
        // first cell valued 1 among the three rows below it.
        for (int w = 0; w < height; w++)
        {
            for (int h = 0; h < width; h++)
            {
                if (map_data[w, h] == 11)
                {
                    if (map_data[w + 1, h] == 1) return new Vector2(w + 1, h);
                    if (map_data[w + 2, h] == 1) return new Vector2(w + 2, h);
                    if (map_data[w + 3, h] == 1) return new Vector2(w + 3, h);
                }
            }
        }
        Debug.LogError("born  pos null");
        return Vector2.zero;
    }

    public Vector2 GetBossPos()
    {
        for (int w = 0; w < height; w++)
        {
            for (int h = 0; h < width; h++)
            {
                if (map_data[w, h] == 3)
                {
                    // Returns the first cell valued 3 in row-major order, as (row, column).
                    return new Vector2(w,  h);
                }
            }
        }
        Debug.LogError("GetBossPos  pos null");
        return new Vector2(0, 0);
    }

    /// <summary>
    /// 清空地图
    /// </summary>
    public void ClearMap()
    {
        Transform tiledTrans = GameObject.Find("MapRoot/tiled").transform;
        GlobalFunction.ClearChild(tiledTrans.Find("mask"));
        GlobalFunction.ClearChild(tiledTrans.Find("wall"));
        GlobalFunction.ClearChild(tiledTrans.Find("shadow"));
    }

    /// <summary>
    /// 加载地图（加载地图数据和加地图格）
    /// </summary>
    public void LoadMap()
    {
        map_data = LoadMapData();
        this.height = map_data.GetLength(0);
        this.width = map_data.GetLength(1);
        Debug.LogError("width =" + this.width);
        Debug.LogError("height =" + this.height);
        Singleton<CreateMapDataTiled>.Instance.CreateMapTiled(map_data);
        cameraTrans = GameObject.Find("MapRoot/Camera").transform;
        InitAstar();
        UnitParent = GameObject.Find("MapRoot/unit").transform;
    }

    /// <summary>
    /// 更新地图数据
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="info"></param>
    public void UpdateMapData(int x, int y, int info)
    {
        if (x < 0 || y < 0 || x >= this.height || y >= this.width)
        {//超出边界
            return;
        }
        // x is the row and y the column, checked against the array itself.
        if (x >= map_data.GetLength(0) || y >= map_data.GetLength(1))
        {
            Debug.LogError("UpdateMapData error  x="+x+"   y="+y);
            return;
        }
        map_data[x, y] = info;
    }



    /// <summary>
    /// 根据位置获取地图信息
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int GetMapDataInfo(int x, int y)
    {
        // Callers see off-map cells the same as cells stored as 0.
        if (x < 0 || y < 0 || x >= this.height || y >= this.width)
        {
            //越界为墙,可以处理
            return 0;
        }
        return map_data[x, y];
    }

    private void InitAstar()
    {
    }

    /// <summary>
    /// 坐标转换
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 GetTiledPos(Vector2 pos)
    {
        // The column becomes x and the row becomes negative y, so cell (2, 3) maps to (384, -256,
        // 0).
        return new Vector3(pos.y * MapTiledWidth, -pos.x * MapTiledWidth, 0);
    }
	/// <summary>
	/// 坐标转换
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	public Vector3 GetTiledPos(int x,int y)
	{
		return new Vector3(y * MapTiledWidth, -x * MapTiledWidth, 0);
	}
    /// <summary>
    /// 坐标转换
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 GetTiledPos(int pos)
    {
        // Takes a flat row-major index. With width 10, index 23 is column 3 and row 2, giving
        // (384, -256, 0). The unary minus applies before the integer division, which truncates
        // toward zero, so the row is still 2.
        return new Vector3(pos % width * MapTiledWidth, -pos / width * MapTiledWidth, 0);
    }

    /// <summary>
    /// 坐标转换
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector2 GetTiledByPos(Vector3 pos)
    {
        // Inverse of GetTiledPos, truncating toward zero: (400, -300) gives row 2, column 3.
        return new Vector2((int)(-pos.y / MapTiledWidth), (int)(pos.x / MapTiledWidth));
    }
    /// <summary>
    /// 坐标转换
    /// </summary>
    public void TouchMapTiled(Vector3 touchpos)
    {
        // Drops z and forwards to the Vector2 overload, which stores the cell in lasttx and
        // lastty.
        TouchMapTiled(new Vector2(touchpos.x, touchpos.y));
    }

    /// <summary>
    /// 记下点击到的地图格子
    /// </summary>
    public void TouchMapTiled(Vector2 touchpos)
    {
        Vector2 tiled = GetMapTiledPosByTouchpos(touchpos);
        lasttx = (int)tiled.x;
        lastty = (int)tiled.y;
    }

    /// <summary>
    /// 输入设备可点击区域转换为点击到的地图格子 如果点击到的地图格子不在有效方位 为无效
    /// </summary>
    /// <param name="touchpos"></param>
    /// <returns></returns>
    public Vector2 GetMapTiledPosByTouchpos(Vector3 touchpos)
    {
        // The touch offset from the screen centre is scaled by the UI pixel factor and by 1.4,
        // then shifted by the camera's local position and half a tile; Screen.width / 2 is an
        // integer division.
        float tx = (touchpos.x - Screen.width / 2) * GlobalScripts.UIpixelAdjustment * 1.4f;
        float ty = (touchpos.y - Screen.height / 2) * GlobalScripts.UIpixelAdjustment * 1.4f;
        tx += cameraTrans.localPosition.x + MapTiledWidth / 2;
        ty += cameraTrans.localPosition.y - MapTiledWidth / 2;
        int x = 0;
        int y = 0;
        // The vertical offset becomes the row with its sign flipped, and the horizontal offset
        // becomes the column. The int casts truncate toward zero, so small negative offsets still
        // land in row or column 0.
        x = -(int)(ty / MapTiledWidth);
        y = (int)(tx / MapTiledHeight);

		return new Vector2(x, y);
    }

    /// <summary>
    /// 获取地图数据
    /// </summary>
    /// <returns></returns>
    public int[,] LoadMapData()
    {
        Debug.LogError("Map/" + mapStr);
        string mapDataString = Resources.Load<TextAsset>("Map/" + mapStr).text;
        // Up to two trailing newlines are removed so Split does not yield empty final rows.
        if (mapDataString.EndsWith("\n"))
        {
            mapDataString = mapDataString.Substring(0, mapDataString.Length - 1);
        }
        if (mapDataString.EndsWith("\n"))
        {
            mapDataString = mapDataString.Substring(0, mapDataString.Length - 1);
        }
        string[] hang = mapDataString.Split('\n');
        int rows = hang.Length;
        // The column count comes from the first line only. Every token is then read from one flat
        // list after the newlines are turned into commas.
        int cols = hang[0].Split(',').Length;
        int[,] data = new int[rows, cols];
        mapDataString = mapDataString.Replace("\n", ",");
        string[] datas = mapDataString.Split(',');
        int total = cols * rows;
        for (int i = 0; i < total; i++)
        {
            if (i < datas.Length)
            {
                // Empty and "0" tokens are skipped because the new array already holds 0. Token i
                // goes to row i / cols and column i % cols, so with 25 columns token 27 lands at
                // row 1, column 2.
                if (datas[i] != "" && datas[i] != "0")
                {
                    data[i / cols, i % cols] = Convert.ToInt32(datas[i].Trim());
                }
            }
            else
            {
                // Logs each index that has no token when the text holds fewer values than rows
                // times columns.
                Debug.LogError("xxxx=" + i);
            }
        }
        return data;
    }
}
