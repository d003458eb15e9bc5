/*
 * Generates a 25 by 25 grid of open cells with a random walk and writes it to a text file.
 * CreateMapData marks the walker's cell, runs 70 straight moves that carve cells to 1, then saves
 * and returns the grid. The walker position and last direction are fields that CreateMapData does
 * not reset, so a later call starts where the previous walk stopped. CheckUseData rewrites cells
 * in four passes using the neighbour counts from CheckMoveDirection and CheckZeroDirection.
 */
using System;
using LitJson;
using UnityEngine;

public class CreateRandomMapData : Singleton<CreateRandomMapData>
{
    int maxwh = 25;
    int[,] mapdata = new int[25, 25];
    int current_x = 10;
    int current_y = 10;
    int lastDirection = -1;

    public int[,] CreateMapData()
    {

        // A fresh array clears the previous map, but current_x, current_y and lastDirection keep
        // their values.
        mapdata = new int[maxwh, maxwh];
        mapdata[current_x, current_y] = 1;
        for (int i = 0; i < 70; i++)
        {
            move();
        }
        saveFile();
        return mapdata;
    }

    //0为右 1为左 2为下 3为上
    void move()
    {
        int direction = 0;
        direction = UnityEngine.Random.Range(0, 4);

        // Random.Range with ints excludes the upper bound, so a move is 3 to 9 cells long and the
        // direction is 0 to 3.
        int count = UnityEngine.Random.Range(3, 10);
        bool twolayers = false;
        // About one move in five carves a corridor two cells wide.
        if (UnityEngine.Random.Range(0, 100) < 20)
        {
            twolayers = true;
        }
        // A roll that repeats the previous direction is thrown away and everything is rolled again
        // through recursion, so two consecutive moves never share a direction.
        if (lastDirection == direction)
        {
            move();
            return;
        }
        lastDirection = direction;
        //向右
        if (direction == 0)
        {
            for (int i = 1; i <= count; i++)
            {
                if (current_x + i < maxwh)
                {
                    mapdata[current_x + i, current_y] = 1;
                    if (twolayers)
                    {
                        if (current_y + 1 < maxwh)
                        {
                            mapdata[current_x + i, current_y + 1] = 1;
                        }
                    }
                }
            }
            // The position advances by the full count even when cells past the edge were skipped.
            // For example, at x 20 with count 8, cells 21 to 24 are carved, x becomes 28 and is
            // clamped to 24.
            current_x = current_x + count;
            if (current_x >= maxwh)
            {
                current_x = maxwh - 1;
            }
        }
        //向左
        else if (direction == 1)
        {

            for (int i = 1; i <= count; i++)
            {
                // Moves to the left and up carve down to index 0, where the walker is clamped.
                if (current_x - i >= 0)
                {
                    mapdata[current_x - i, current_y] = 1;
                    if (twolayers)
                    {
                        if (current_y + 1 < maxwh)
                        {
                            mapdata[current_x - i, current_y + 1] = 1;
                        }
                    }
                }
            }
            current_x = current_x - count;
            if (current_x < 0)
            {
                current_x = 0;
            }
        }
        //向下
        else if (direction == 2)
        {

            for (int i = 1; i <= count; i++)
            {
                if (current_y + i < maxwh)
                {
                    mapdata[current_x, current_y + i] = 1;
                    // In vertical moves the extra lane is at current_x + 1, while horizontal moves
                    // widen into current_y + 1; the extra lane is only carved inside the grid.
                    if (twolayers)
                    {
                        if (current_x + 1 < maxwh)
                        {
                            mapdata[current_x + 1, current_y + i] = 1;
                        }
                    }
                }
            }
            current_y = current_y + count;
            if (current_y >= maxwh)
            {
                current_y = maxwh - 1;
            }
        }
        //向上
        else if (direction == 3)
        {
            for (int i = 1; i <= count; i++)
            {
                if (current_y - i >= 0)
                {
                    mapdata[current_x, current_y - i] = 1;

                    if (twolayers)
                    {
                        if (current_x + 1 < maxwh)
                        {
                            mapdata[current_x + 1, current_y - i] = 1;
                        }
                    }
                }
            }
            current_y = current_y - count;
            if (current_y < 0)
            {
                current_y = 0;
            }
        }
    }

    public void saveFilex(int[,] data)
    {
        // The caller's array replaces the stored grid, so anything that later works on mapdata
        // uses it.
        this.mapdata = data;
        saveFile();
    }

    void saveFile()
    {
        string fName = Application.dataPath + "/Documents/mapdata4.txt";
        string text = string.Empty;
        int num = 0;
        // Each output line holds one first-index row of comma-terminated values, and a fill-rate
        // line follows after a blank line.
        int length = mapdata.GetLength(0);
        int length2 = mapdata.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                if (mapdata[i, j] == 0)
                {
                    text += "0,";
                }
                else
                {
                    text = text + mapdata[i, j] + ",";
                    num++;
                }
            }
            text += "\n";
        }
        // The fill rate is the count of non-zero cells over maxwh squared; 250 open cells give 250
        // / 625 = 0.4.
        text = text + "\n填充率=" + num * 1.0f / (maxwh * maxwh);
        FileUtils.SaveStringFile(fName, text);
    }




    void CheckUseData()
    {
        //检测方位
        for (int row = 0; row < maxwh; row++)
        {
            for (int col = 0; col < maxwh; col++)
            {

                // Pass one turns each open cell into its count of non-zero neighbours, from 0 to
                // 4. The in-place update does not skew later counts, because a cell only becomes 0
                // when it has no open neighbour.
                if (mapdata[row, col] == 1)
                {
                    mapdata[row, col] = CheckMoveDirection(row, col);
                }
            }
        }
        //去除飞在天上的墙
        for (int row = 0; row < maxwh; row++)
        {
            for (int col = 0; col < maxwh; col++)
            {
                // Pass two walks down the column from each cell valued 4 and clears every 4 whose
                // next cell is also 4, stopping at the first value other than 4. For example, a
                // column of 4, 4, 4, 2 becomes 4, 0, 4, 2.
                if (mapdata[row, col] == 4)
                {
                    for (int i = row + 1; i < maxwh; i++)
                    {
                        if (mapdata[i, col] == 4)
                        {
                            if (i + 1 < maxwh && mapdata[i + 1, col] == 4)
                            {
                                mapdata[i, col] = 0;
                            }
                        }
                        else
                        { 
                            break;
                        }
                    }
                }
            }
        }
        //判断墙壁方位
        for (int row = 0; row < maxwh; row++)
        {
            for (int col = 0; col < maxwh; col++)
            {
                if (mapdata[row, col] == 0)
                {
                    // Pass three marks an empty cell as 5 when exactly two of its neighbours are
                    // non-zero and at least one of them is 1.
                    if (CheckZeroDirection(row, col) == 2)////特殊处理 本废土内腔
                    {
                        mapdata[row, col] = 5;
                    }
                }
            }
        }
        //重新判断
        for (int row = 0; row < maxwh; row++)
        {
            for (int col = 0; col < maxwh; col++)
            {
                // Pass four recomputes counts for every non-zero cell, so the 5 markers are
                // replaced by counts too, and cells cleared in pass two count as empty.
                if (mapdata[row, col] > 0)
                {
                    mapdata[row, col] = CheckMoveDirection(row, col);
                }
            }
        }

    }
    //检测那里可以放阻挡
    int CheckZeroDirection(int row, int col)
    {
        int count = 0;
        bool bZu = false;
        if (row - 1 >= 0 && mapdata[row - 1, col] > 0)
        {
            if (mapdata[row - 1, col] == 1)
            {
                bZu = true;
            }
            count += 1;
        }
        if (col - 1 >= 0 && mapdata[row, col - 1] > 0)
        {
            if (mapdata[row, col - 1] == 1)
            {
                bZu = true;
            }
            count += 1;
        }
        if (row + 1 < maxwh && mapdata[row + 1, col] > 0)
        {
            if (mapdata[row + 1, col] == 1)
            {
                bZu = true;
            }
            count += 1;
        }
        if (col + 1 < maxwh && mapdata[row, col + 1] > 0)
        {
            if (mapdata[row, col + 1] == 1)
            {
                bZu = true;
            }
            count += 1;
        }
        // A cell whose non-zero neighbours are all above 1 reports 0. For example, neighbours 1
        // and 3 give 2, while neighbours 3 and 4 give 0.
        if (!bZu)
        {
            count = 0;
        }
        return count;
    }
    //检测墙壁方位
    int CheckMoveDirection(int row, int col)
    {
        int count = 0;
        // Cells outside the grid count as empty, so an edge cell reaches at most 3 and a corner at
        // most 2.
        if (row - 1 >= 0 && mapdata[row - 1, col] > 0)
        {
            count += 1;
        }
        if (col - 1 >= 0 && mapdata[row, col - 1] > 0)
        {
            count += 1;
        }
        if (row + 1 < maxwh && mapdata[row + 1, col] > 0)
        {
            count += 1;
        }
        if (col + 1 < maxwh && mapdata[row, col + 1] > 0)
        {
            count += 1;
        }
        return count;
    }
}
