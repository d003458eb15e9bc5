/*
 * Tracks which cells of a 7-row by 8-column backpack grid are taken, stored as a flat 56-int array
 * where 0 means free and 1 means occupied. Each item covers a width-by-height rectangle from its
 * item config, anchored at its top-left cell. CouldAddItem finds whether any anchor fits.
 * AddItemGetStartPos runs the same search and also marks the cells. CouldAddItemByPos tests one
 * anchor, and ChangeItemPos clears an old rectangle and fills a new one. Only occupancy is stored,
 * not which item sits where, so callers must keep each item's anchor themselves.
 */
using GameLogic;
using UnityEngine;


public class PackageLogic : Singleton<PackageLogic>
{

    /// <summary> 背包物品 </summary>
    public int[] Data = new int[56];


    public void ReSet()
    {

    }


    /// <summary> 调用此方法 如果返回false 说明背包满了 如果返回true 说明 可以添加这个物品</summary>
    public bool CouldAddItem(int id)
    {
        // Width and height are in grid cells.
        var itemconfig = Singleton<DataManager>.Instance.GetItemConfig(id);
        int width = itemconfig.Width;
        int height = itemconfig.Height;
        // Rows are scanned top to bottom and columns left to right, so the first fitting top-left
        // anchor wins.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // The anchor cell itself must be free before the rectangle is checked.
                if (Data[i * 8 + j] == 0)
                {
                    
                    // A 1x1 item fits as soon as its anchor is free.
                    if(width>1 || height>1)
                    {
                        bool bempty = true;
                        for (int p = 0;p< width; p++)
                        {
                            for(int q = 0; q < height; q++)
                            {
                                int indexy = i+q;
                                int indexx = j+p;
                                // Cells past the bottom or right edge count as blocked; for
                                // example, a 2x2 item anchored in row 6 would need row 7, so that
                                // anchor fails.
                                if (indexy >= 7)
                                {
                                    bempty = false;
                                }
                                else if (indexx >= 8)
                                {
                                    bempty = false;
                                }
                                else if (Data[indexy * 8 + indexx]==1)
                                {
                                    bempty = false;
                                }
                            }
                        }
                        // This only reports that there is room; no cells are marked.
                        if (bempty)
                        {                            
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }               
                }
            }
        }
        return false;
    }
    
    /// <summary> 检测物品在此位置能否放下，确切的说是否够空间 </summary>
    public bool CouldAddItemByPos(int id,int pos)
    {
        var itemconfig = Singleton<DataManager>.Instance.GetItemConfig(id);
        int width = itemconfig.Width;
        int height = itemconfig.Height;


        // The position is split into row and column; for example, pos 21 gives row 2, column 5.
        int i = pos / 8;
        int j = pos % 8;
        // Right-edge check: a 3-wide item at column 5 ends at column 7 and passes, while at column
        // 6 it would end at 8 and is rejected.
        if (width + j - 1 >= 8) {
            Debug.LogError("1");
            return false;
        }
        // Bottom-edge check, the same as the right-edge check but against 7 rows.
        if (height + i - 1 >= 7)
        {
            Debug.LogError("2");
            return false;
        }
        for (int p = 0; p < width; p++)
        {
            for (int q = 0; q < height; q++)
            {
                int indexy = i+q;
                int indexx = j+p;
                if (indexy * 8 + indexx >= Data.Length)
                {
                    return false;
                }
                // Only occupancy is checked, so cells the item itself currently holds count as
                // blocked when testing a new spot that overlaps them.
                if (Data[indexy * 8 + indexx] == 1)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary> 修改物品位置 </summary>
    public void ChangeItemPos(int id,int posold,int posnew)
    {
        // No bounds or overlap checks are done here, so the new rectangle should be validated
        // first, for example with CouldAddItemByPos.
        var itemconfig = Singleton<DataManager>.Instance.GetItemConfig(id);
        int width = itemconfig.Width;
        int height = itemconfig.Height;
        
        int i = posold / 8;
        int j = posold % 8;
        // A negative old position skips clearing, so this can place an item that was not yet in
        // the grid.
        if (posold >= 0)
        {
            for (int p = 0; p < width; p++)
            {
                for (int q = 0; q < height; q++)
                {
                    int indexy = i+q;
                    int indexx = j+p;
                    // Clearing sets cells to 0 regardless of what else covered them, so old
                    // rectangles must not overlap another item.
                    Data[indexy * 8 + indexx] = 0;
                }
            }
        }


        
        // A negative new position skips filling, which turns the call into a pure removal.
        if (posnew >= 0)
        {
            i = posnew / 8;
            j = posnew % 8;
            for (int p = 0; p < width; p++)
            {
                for (int q = 0; q < height; q++)
                {
                    int indexy = i+q;
                    int indexx = j+p;
                    Data[indexy * 8 + indexx] = 1;
                }
            }
        }
    }


    /// <summary> 放一个物品 返回值为开始的位置 </summary>
    public int AddItemGetStartPos(int id)
    {
        // This runs the same first-fit search as CouldAddItem, but also marks the cells it picks.
        var itemconfig = Singleton<DataManager>.Instance.GetItemConfig(id);
        int width = itemconfig.Width;
        int height = itemconfig.Height;
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (Data[i * 8 + j] == 0)
                {
                   
                    if (width > 1 || height > 1)
                    {
                        bool bempty = true;
                        for (int p = 0; p < width; p++)
                        {
                            for (int q = 0; q < height; q++)
                            {
                                int indexy = i + q;
                                int indexx = j + p;
                                if (indexy >= 7)
                                {
                                    bempty = false;
                                }
                                else if (indexx >= 8)
                                {
                                    bempty = false;
                                }
                                else if (Data[indexy * 8 + indexx] == 1)
                                {
                                    bempty = false;
                                }
                            }
                        }
                        if (bempty)
                        {
                            // Every cell of the chosen rectangle is set to 1 before the anchor is
                            // returned.
                            for (int p = 0; p < width; p++)
                            {
                                for (int q = 0; q < height; q++)
                                {
                                    int indexy = i + q;
                                    int indexx = j + p;
                                    Data[indexy * 8 + indexx] = 1;
                                }
                            }
                            // The returned anchor is the value to pass later as posold to
                            // ChangeItemPos.
                            return i * 8 + j;
                        }
                    }
                    else
                    {
                        Data[i * 8 + j] = 1;
                        return i * 8 + j;
                    }

                }
            }
        }
        // -1 means no anchor fits; in that case the grid is left unchanged.
        return -1;
    }
}
