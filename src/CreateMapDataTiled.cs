/*
 * Builds the sprites of a tiled map under MapRoot/tiled from a grid of cells: wall pieces, one
 * floor, mask sprites and shadows, each cloned from a template found by scene path and placed at
 * (column * tiledwh, -row * tiledwh), so rows run downward. CreateMapTiled is the entry point: it
 * stores the grid and sets width and height, then calls InitWall. InitWall builds wallData and
 * clones one wall piece per code. CreateMapTiled then lays masks over the open cells and wall
 * edges found in wallData, and finally calls InitShadow, which reads the same finished wallData.
 * wallData is the state all steps share, so InitWall has to run before the mask loop, InitShadow
 * and GetWallData.
 */
using UnityEngine;

public class CreateMapDataTiled : Singleton<CreateMapDataTiled>
{
    /// <summary>
    /// Input grid as passed to CreateMapTiled, indexed [row, column]; InitWall treats any nonzero
    /// value as solid, while GetWallType tests for values above zero.
    /// </summary>
    private int[,] MapData;
    /// <summary>
    /// width is the column count and height the row count; both are set in CreateMapTiled before
    /// InitWall, and every neighbour bounds check here uses them.
    /// </summary>
    private int width;
    private int height;
    /// <summary>
    /// Same shape as MapData: 1 marks a solid cell, 0 an open cell with no wall shape, and 10 to 42
    /// a wall shape code picked from the neighbours; no step writes 2 to 9, so the tests &lt; 9 and
    /// &gt; 9 split solid-or-plain cells from wall codes.
    /// </summary>
    private int[,] wallData;
    /// <summary>
    /// Side length of one cell in local units. Some lines write 64 and 32 directly, so
    /// changing this alone would misalign the floor, shadows and half-width masks.
    /// </summary>
    private int tiledwh = 128;

    /// <summary>
    /// Returns the array itself, not a copy, so a caller writing into it changes what this class
    /// holds; it stays null until CreateMapTiled has run InitWall.
    /// </summary>
    public int[,] GetWallData()
    {
        return this.wallData;
    }

    /// <summary>
    /// Expects mapdata indexed [row, column]. The order of steps matters: width and height must be
    /// set before InitWall, because GetWallType and the neighbour checks use them; InitWall must
    /// fill wallData before the mask loop reads it; and InitShadow runs last, on the final codes.
    /// </summary>
    public void CreateMapTiled(int[,] mapdata)
    {
        this.MapData = mapdata;

        // If the mask parent is missing, the method logs and returns after MapData has been stored
        // but before any sprite or wallData is made.
        GameObject maskList = GameObject.Find("MapRoot/tiled/mask");
        if (maskList == null)
        {
            Debug.LogError("not find mapnode/maptiledlist");
            return;
        }
        Transform maskListTran = maskList.transform;
        GameObject tempMask = GameObject.Find("MapRoot/tiled/m").gameObject;
        if (tempMask == null)
        {
            Debug.LogError("not find mask");
            return;
        }
        // Hides the container of wall templates; each wall clone made in InitWall is switched on
        // one by one with SetActive(true).
        GameObject tempMaskList = GameObject.Find("MapRoot/tiled/wallmodel");
        tempMaskList.SetActive(false);

        // GetLength(0) is the row count and GetLength(1) the column count; rows map to negative y
        // and columns to positive x throughout.
        int rows = mapdata.GetLength(0);
        int columns = mapdata.GetLength(1);
        this.width = columns;
        this.height = rows;
        this.InitWall();
        // The floor is one sprite stretched over the whole grid; for 6 rows by 10 columns and
        // tiledwh 128 it becomes 1280 wide and 768 high.
        GameObject floor = GameObject.Find("MapRoot/tiled/floor/floor");
        UISprite sp = floor.GetComponent<UISprite>();
        sp.width = columns * tiledwh;
        sp.height = rows * tiledwh;
        // Moves the floor half a cell (64, that is tiledwh / 2) left and up from the origin, where
        // cell [0, 0] is placed.
        floor.transform.localPosition = new Vector3(-64f, 64f, 0);
        // The mask template is switched on while it is cloned, so each copy starts active, and
        // switched off again after the loop.
        tempMask.SetActive(true);
        // Scans each row left to right and merges consecutive cells whose wallData is 0 into one
        // mask sprite; wall-coded cells may also get half or quarter masks further down.
        for (int i = 0; i < rows; ++i)
        {
            // start is the column where the current run of 0 cells began, or -1 when no run is
            // open; it is reset for every row, so a run never spans two rows.
            int start = -1;
            for (int j = 0; j < columns; ++j)
            {
                if (this.wallData[i, j] == 0)
                {
                    if (start == -1)
                    {
                        start = j;
                    }
                    // A run that reaches the last column has no later cell to close it, so it is
                    // emitted here, and it includes column j.
                    if (j == columns - 1)
                    {
                        GameObject temp1 = GameObject.Instantiate(tempMask);
                        temp1.transform.parent = maskListTran;
                        temp1.transform.localScale = Vector3.one;
                        // Centre of columns start..j: for start = 2 and j = 4 it is 256 + 3 * 64 -
                        // 64 = 384, the position of column 3, the middle of the run.
                        temp1.transform.localPosition = new Vector3(start * tiledwh + (j + 1 - start) * 0.5f * tiledwh - tiledwh * 0.5f, -i * tiledwh, 0);
                        UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                        // The width spans the run plus 2 units, so each edge reaches 1 unit past
                        // the cell border; a one-cell run gives 130.
                        if (start == j)
                        {
                            temp1Sprite.width = tiledwh + 2;

                        }
                        else
                        {
                            temp1Sprite.width = (j - start + 1) * tiledwh + 2;
                        }
                    }
                }
                else
                {
                    // A nonzero cell closes any open run, which covers start..j-1 because column j
                    // itself is not part of it.
                    if (start != -1 && start != j)
                    {
                        GameObject temp1 = GameObject.Instantiate(tempMask);
                        temp1.transform.parent = maskListTran;
                        temp1.transform.localScale = Vector3.one;
                        // For start = 0 and j = 3 the centre is 0 + 3 * 64 - 64 = 128, which is
                        // column 1 of columns 0 to 2, and the width is 3 * 128 + 2 = 386.
                        temp1.transform.localPosition = new Vector3(start * tiledwh + (j - start) * 0.5f * tiledwh - tiledwh * 0.5f, -i * tiledwh, 0);
                        UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                        temp1Sprite.width = (j - start) * tiledwh + 2;
                    }
                    start = -1;

                    // Only wall-coded cells get edge masks; solid cells (1) get none.
                    if (this.wallData[i, j] > 9)
                    {

                        // Border cells get no edge mask, because every pattern below reads all
                        // eight neighbours.
                        if (i - 1 >= 0 && i + 1 < this.height && j - 1 >= 0 && j + 1 < this.width)
                        {
                            // A wall code squeezed between solid cells on both sides horizontally,
                            // or on both sides vertically, gets no mask at all; continue skips
                            // every check below.
                            if (this.wallData[i, j - 1] == 1 && this.wallData[i, j + 1] == 1)
                            {
                                continue;
                            }
                            if (this.wallData[i - 1, j] == 1 && this.wallData[i + 1, j] == 1)
                            {
                                continue;
                            }
                            // Horizontal half masks: at most one of these six branches fires. A
                            // half mask is tiledwh / 2 + 2 = 66 units wide, centred 32 units left
                            // or right of the cell position; only its width is set, so its height
                            // comes from the template. Here the whole left column is 0, so the
                            // left half is masked.
                            if (this.wallData[i, j] > 9 && this.wallData[i - 1, j - 1] == 0 && this.wallData[i, j - 1] == 0 && this.wallData[i + 1, j - 1] == 0)
                            {
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh - 32, -i * tiledwh, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh / 2 + 2;

                            }
                            else if (this.wallData[i, j] > 9 && this.wallData[i - 1, j + 1] == 0 && this.wallData[i, j + 1] == 0 && this.wallData[i + 1, j + 1] == 0)
                            {
                                // Mirror case: the whole right column is 0, so the right half of
                                // the cell gets the mask.
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh + 32, -i * tiledwh, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh / 2 + 2;

                            }
                            else if(this.wallData[i, j] > 9 
                                && (this.wallData[i - 1, j + 1] == 0 || this.wallData[i - 1, j + 1] > 9) 
                                && this.wallData[i, j + 1] == 0
                                && (this.wallData[i + 1, j + 1] == 0 || this.wallData[i + 1, j + 1] > 9))
                            {
                                // Right half again, with the right-hand diagonals allowed to be
                                // wall codes as well as 0; only the direct right neighbour must be
                                // 0.
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh + 32, -i * tiledwh, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i, j] > 9 
                                && (this.wallData[i - 1, j - 1] == 0 || this.wallData[i-1,j-1] > 9 ) 
                                && this.wallData[i, j - 1] == 0
                                && (this.wallData[i + 1, j - 1] == 0 || this.wallData[i+1,j-1] > 9)
                                )
                            {
                                // Mirror of the branch above: left half, with the left diagonals 0
                                // or wall codes and the direct left neighbour 0.
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh - 32, -i * tiledwh, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i, j] > 9 && this.wallData[i - 1, j] != 1 && this.wallData[i, j + 1] == 1 && this.wallData[i - 1, j] > 9 && this.wallData[i + 1, j] > 9 && this.wallData[i - 1, j - 1] != 1 && this.wallData[i + 1, j - 1] != 1 && this.wallData[i, j - 1] != 1)
                            {
                                // Left half when the cell has wall codes above and below, a solid
                                // cell to the right and no solid cell in the left column.
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh - 32, -i * tiledwh, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i, j] > 9 && this.wallData[i - 1, j] != 1 && this.wallData[i, j - 1] == 1 && this.wallData[i - 1, j] > 9 && this.wallData[i + 1, j] > 9 && this.wallData[i - 1, j - 1] == 1 && this.wallData[i + 1, j - 1] == 1 && this.wallData[i, j + 1] != 1)
                            {
                                // Right half when the whole left column is solid, the cells above
                                // and below hold wall codes and the right neighbour is not solid.
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh + 32, -i * tiledwh, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh / 2 + 2;
                            }

                            // Tested apart from the chain above, so a cell can get a side half and
                            // a top or bottom half. Top half: 0 directly above and 0 or wall codes
                            // on the upper diagonals; the sprite is 130 wide and 66 high, raised
                            // 32 units, and continue skips the rest.
                            if ((this.wallData[i - 1, j - 1] == 0 || this.wallData[i - 1, j - 1] > 9) 
                                && this.wallData[i - 1, j] == 0
                                && (this.wallData[i - 1, j + 1] == 0 || this.wallData[i - 1, j + 1] > 9 ))
                            {
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh, -i * tiledwh + 32, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh + 2;
                                temp1Sprite.height = tiledwh / 2 + 2;
                                continue;
                            }
                            // Bottom half, the mirror case, lowered 32 units; it is reached only
                            // when the top-half test failed, so one cell never gets both.
                            if ((this.wallData[i + 1, j - 1] == 0 || this.wallData[i + 1, j - 1] > 9 )
                                && this.wallData[i + 1, j] == 0
                                && (this.wallData[i + 1, j + 1] == 0 || this.wallData[i + 1, j + 1] > 9))
                            {
                                GameObject temp1 = GameObject.Instantiate(tempMask);
                                temp1.transform.parent = maskListTran;
                                temp1.transform.localScale = Vector3.one;
                                temp1.transform.localPosition = new Vector3(j * tiledwh, -i * tiledwh - 32, 0);
                                UISprite temp1Sprite = temp1.GetComponent<UISprite>();
                                temp1Sprite.width = tiledwh + 2;
                                temp1Sprite.height = tiledwh / 2 + 2;
                                continue;
                            }
                            // Corner pieces: at most one branch of this chain fires. Here the left
                            // and upper-left cells are solid and the other six neighbours are wall
                            // codes, so only the right half is masked.
                            if (this.wallData[i, j - 1] == 1 && this.wallData[i - 1, j - 1] == 1 && this.wallData[i - 1, j] > 9 && this.wallData[i - 1, j + 1] > 9 && this.wallData[i, j + 1] > 9 && this.wallData[i + 1, j + 1] > 9 && this.wallData[i + 1, j] > 9 && this.wallData[i + 1, j - 1] > 9)
                            {
                                GameObject temp = GameObject.Instantiate(tempMask);
                                temp.transform.parent = maskListTran;
                                temp.transform.localScale = Vector3.one;
                                temp.transform.localPosition = new Vector3(j * tiledwh + 32, -i * tiledwh, 0);
                                UISprite tempSprite = temp.GetComponent<UISprite>();
                                tempSprite.width = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i, j - 1] == 1 && this.wallData[i - 1, j] == 1 && this.wallData[i, j + 1] > 9 && this.wallData[i + 1, j + 1] != 1 && this.wallData[i + 1, j] > 9)
                            {
                                // Solid left and above: a 66 by 66 quarter mask in the lower
                                // right, offset (+32, -32).
                                GameObject temp = GameObject.Instantiate(tempMask);
                                temp.transform.parent = maskListTran;
                                temp.transform.localScale = Vector3.one;
                                temp.transform.localPosition = new Vector3(j * tiledwh + 32, -i * tiledwh - 32, 0);
                                UISprite tempSprite = temp.GetComponent<UISprite>();
                                tempSprite.width = tiledwh / 2 + 2;
                                tempSprite.height = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i - 1, j] == 1 && this.wallData[i, j + 1] == 1 && this.wallData[i, j - 1] > 9 && this.wallData[i + 1, j - 1] != 1 && this.wallData[i + 1, j] > 9)
                            {
                                // Solid above and right: a quarter mask in the lower left, offset
                                // (-32, -32).
                                GameObject temp = GameObject.Instantiate(tempMask);
                                temp.transform.parent = maskListTran;
                                temp.transform.localScale = Vector3.one;
                                temp.transform.localPosition = new Vector3(j * tiledwh - 32, -i * tiledwh - 32, 0);
                                UISprite tempSprite = temp.GetComponent<UISprite>();
                                tempSprite.width = tiledwh / 2 + 2;
                                tempSprite.height = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i + 1, j] == 1 && this.wallData[i, j - 1] == 1 && this.wallData[i - 1, j] > 9 && this.wallData[i - 1, j + 1] != 1 && this.wallData[i, j + 1] > 9)
                            {
                                // Solid below and left: a quarter mask in the upper right, offset
                                // (+32, +32).
                                GameObject temp = GameObject.Instantiate(tempMask);
                                temp.transform.parent = maskListTran;
                                temp.transform.localScale = Vector3.one;
                                temp.transform.localPosition = new Vector3(j * tiledwh + 32, -i * tiledwh + 32, 0);
                                UISprite tempSprite = temp.GetComponent<UISprite>();
                                tempSprite.width = tiledwh / 2 + 2;
                                tempSprite.height = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i + 1, j] == 1 && this.wallData[i, j + 1] == 1 && this.wallData[i, j - 1] > 9 && this.wallData[i - 1, j - 1] != 1 && this.wallData[i - 1, j] > 9)
                            {
                                // Solid below and right: a quarter mask in the upper left, offset
                                // (-32, +32).
                                GameObject temp = GameObject.Instantiate(tempMask);
                                temp.transform.parent = maskListTran;
                                temp.transform.localScale = Vector3.one;
                                temp.transform.localPosition = new Vector3(j * tiledwh - 32, -i * tiledwh + 32, 0);
                                UISprite tempSprite = temp.GetComponent<UISprite>();
                                tempSprite.width = tiledwh / 2 + 2;
                                tempSprite.height = tiledwh / 2 + 2;
                            }
                            else if (this.wallData[i, j] == 29)
                            {
                                // Code 29 gets a lower-left quarter when none of the corner
                                // patterns above matched.
                                GameObject temp = GameObject.Instantiate(tempMask);
                                temp.transform.parent = maskListTran;
                                temp.transform.localScale = Vector3.one;
                                temp.transform.localPosition = new Vector3(j * tiledwh - 32, -i * tiledwh - 32, 0);
                                UISprite tempSprite = temp.GetComponent<UISprite>();
                                tempSprite.width = tiledwh / 2 + 2;
                                tempSprite.height = tiledwh / 2 + 2;
                            }
                        }
                    }

                }
            }
        }
        tempMask.SetActive(false);
        // Shadows are built last, from the final wallData.
        this.InitShadow();
    }

    /// <summary>
    /// Clones one shadow template per listed wall code; other codes, 0 and 1 get none. Each shadow
    /// is placed at (j * tiledwh, -64 - i * tiledwh), half a cell below the wall piece of the same
    /// cell.
    /// </summary>
    private void InitShadow()
    {
        // Shadow clones are parented under the shadow node, and the container holding the shadow
        // templates is hidden.
        Transform shadowTran = GameObject.Find("MapRoot/tiled/shadow").transform;
        GameObject shadowParent = GameObject.Find("MapRoot/tiled/shadowmodel");
        shadowParent.SetActive(false);
        for (int i = 0; i < this.height; i++)
        {
            for (int j = 0; j < this.width; j++)
            {
                GameObject tempShadow = null;
                // These ifs test disjoint sets of codes, so at most one of them sets tempShadow.
                if (this.wallData[i, j] == 10 || this.wallData[i, j] == 33)
                {
                    tempShadow = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/shadowmodel/full"));

                }
                if (this.wallData[i, j] == 19 || this.wallData[i, j] == 25 || this.wallData[i, j] == 40 || this.wallData[i, j] == 37 || this.wallData[i, j] == 29)
                {
                    tempShadow = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/shadowmodel/r_half"));
                }
                if (this.wallData[i, j] == 16 || this.wallData[i, j] == 26 || this.wallData[i, j] == 24)
                {
                    tempShadow = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/shadowmodel/l_z"));
                }
                if (this.wallData[i, j] == 17 || this.wallData[i, j] == 23)
                {
                    tempShadow = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/shadowmodel/r_z"));
                }
                if (this.wallData[i, j] == 14 || this.wallData[i, j] == 35)
                {
                    tempShadow = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/shadowmodel/l_half"));
                }
                // Code 37 matches r_half above and also gets this separate l_half clone, so it
                // ends up with two shadows.
                if (this.wallData[i, j] == 37)
                {
                    GameObject temp = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/shadowmodel/l_half"));
                    temp.SetActive(true);
                    temp.transform.parent = shadowTran;
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localPosition = new Vector3(j * tiledwh, -64 - i * tiledwh);
                }
                if (tempShadow != null)
                {
                    tempShadow.SetActive(true);
                    tempShadow.transform.parent = shadowTran;
                    tempShadow.transform.localScale = Vector3.one;
                    tempShadow.transform.localPosition = new Vector3(j * tiledwh, -64 - i * tiledwh);
                }
            }
        }
    }


    /// <summary>
    /// Builds wallData in three passes and then clones one wall template per cell code. Pass one
    /// copies solidity. Pass two gives each open cell a shape code from its eight neighbours. Pass
    /// three refines cells whose direct neighbours are already wall codes, and the last loop turns
    /// codes into sprites. It relies on this.width and this.height being set by the caller.
    /// </summary>
    private void InitWall()
    {
        int rows = this.MapData.GetLength(0);
        int columns = this.MapData.GetLength(1);
        Transform wallTran = GameObject.Find("MapRoot/tiled/wall").transform;
        this.wallData = new int[rows, columns];
        for (int i = 0; i < rows; ++i)
        {
            for (int j = 0; j < columns; ++j)
            {
                // Any nonzero input, negative values included, becomes 1; every other cell stays 0
                // from the new array.
                if (this.MapData[i, j] != 0)
                {
                    this.wallData[i, j] = 1;
                }
            }
        }
        // Pass two runs in row-major order and writes in place, so when cell [i, j] is coded, its
        // left and upper neighbours already hold their pass-two codes while the right and lower
        // ones still hold 0 or 1.
        for (int i = 0; i < rows; ++i)
        {
            for (int j = 0; j < columns; ++j)
            {
                if (this.wallData[i, j] == 0)
                {
                    // Starts from the straight-wall code (10, 11, 12 or 0) from GetWallType; the
                    // rules below may overwrite it.
                    this.wallData[i, j] = this.GetWallType(i, j);
                    // Code 18 when the right neighbour reads 11, the lower one reads 12 and the
                    // left and upper neighbours are below 10.
                    if(j + 1 < this.width && 
                        this.wallData[i,j+1] == 11 
                        && i + 1 < this.height
                        && this.wallData[i + 1, j] == 12 
                        && j - 1 >= 0
                        && this.wallData[i,j-1] < 10
                        && i - 1 >= 0
                        && this.wallData[i - 1, j] < 10) 
                    {
                        wallData[i, j] = 18;
                    }
                    // The same pattern with 10 on the right gives 19 instead.
                    if (j + 1 < this.width &&
                        this.wallData[i, j + 1] == 10
                        && i + 1 < this.height
                        && this.wallData[i + 1, j] == 12
                        && j - 1 >= 0
                        && this.wallData[i, j - 1] < 10
                        && i - 1 >= 0
                        && this.wallData[i - 1, j] < 10)
                    {
                        wallData[i, j] = 19;
                    }
                    // The remaining rules read all eight neighbours, so a border cell keeps the
                    // code set above.
                    if (i - 1 >= 0 && i + 1 < this.height && j - 1 >= 0 && j + 1 < this.width)
                    {
                        // Solid above, left and right: 21 if the cell below is solid too, with
                        // continue keeping the later rules from overwriting it; otherwise 20 when
                        // BattleFuncion.GetRandom(0, 100) is below 50, else 42.
                        if (this.wallData[i - 1, j] == 1 && this.wallData[i, j + 1] == 1 
                            && this.wallData[i,j-1] == 1)
                        {
                            if (this.wallData[i + 1, j] == 1)
                            {
                                this.wallData[i, j] = 21;
                                continue;
                            }
                            else
                            {
                                if (BattleFuncion.GetRandom(0, 100) < 50)
                                {
                                    this.wallData[i, j] = 20;
                                }
                                else
                                {
                                    this.wallData[i, j] = 42;
                                }
                            }
                        }
                        // Solid below, left and right, open above: 41 or 22, chosen by the same
                        // GetRandom test.
                        if (this.wallData[i + 1, j] == 1 && this.wallData[i, j + 1] == 1 
                            && this.wallData[i, j - 1] == 1)
                        {
                            if (this.wallData[i - 1, j] == 1)
                            {
                                this.wallData[i, j] = 21;
                                continue;
                            }
                            else
                            {
                                if (BattleFuncion.GetRandom(0, 100) < 50)
                                {
                                    this.wallData[i, j] = 41;
                                }
                                else
                                {
                                    this.wallData[i, j] = 22;
                                }
                            }
                        }
                        // A single else-if chain starts here. Solid above, below and right but not
                        // left gives 23.
                        if (this.wallData[i + 1, j] == 1 && this.wallData[i - 1, j] == 1 && this.wallData[i, j + 1] == 1
                            && this.wallData[i, j - 1] != 1)
                        {
                            this.wallData[i, j] = 23;
                        }
                        else if (this.wallData[i + 1, j] == 1 && this.wallData[i - 1, j] == 1 && this.wallData[i, j - 1] == 1
                            && this.wallData[i, j + 1] != 1)
                        {
                            this.wallData[i, j] = 24;
                        }
                        else if (this.wallData[i + 1, j] != 1 && this.wallData[i - 1, j] == 1 && this.wallData[i, j - 1] == 1
                            && this.wallData[i, j + 1] != 1)
                        {
                            // Solid above and left, open below and right: 25 when the lower-right
                            // diagonal is solid, otherwise 18.
                            if (this.wallData[i + 1, j + 1] == 1)
                            {
                                this.wallData[i, j] = 25;
                            }
                            else
                            {
                                this.wallData[i, j] = 18;
                            } 
                        }
                        else if(this.wallData[i + 1, j + 1] == 1 && this.wallData[i+1,j] != 1 && this.wallData[i-1,j] != 1 && this.wallData[i,j - 1] != 1 && this.wallData[i,j+1] != 1)
                        {
                            // No direct neighbour is solid and the lower-right diagonal is, so the
                            // cell gets 25 as in the corner case above.
                            this.wallData[i, j] = 25;
                        }
                        else
                        {
                            // In this else branch the ifs are independent and run in order, so
                            // when several match, the last one wins. Solid below and left, open
                            // above and right, gives 26.
                            if (this.wallData[i + 1, j] == 1 && this.wallData[i - 1, j] != 1 && this.wallData[i , j - 1] == 1
                                && this.wallData[i, j + 1] != 1)
                            {
                                this.wallData[i, j] = 26;
                            }
                            // Solid below and right, open above and left: 17.
                            if (this.wallData[i + 1, j] == 1 && this.wallData[i - 1, j] != 1 && this.wallData[i, j - 1] != 1
                                && this.wallData[i, j + 1] == 1)
                            {
                                this.wallData[i, j] = 17;
                            }
                            // Solid above and right, open below and left: 14 when the lower-left
                            // diagonal is also solid, else 15.
                            if (this.wallData[i + 1, j] != 1 && this.wallData[i - 1, j] == 1 && this.wallData[i, j - 1] != 1
                                && this.wallData[i, j + 1] == 1)
                            {
                                if(this.wallData[i+1,j-1] == 1)
                                {
                                    this.wallData[i, j] = 14;
                                }
                                else
                                {
                                    this.wallData[i, j] = 15;
                                }
                            }
                            // Here only diagonals are solid. The upper-left diagonal gives 17 if
                            // the lower-left one is solid too, else 27.
                            if(this.wallData[i-1,j-1] == 1 &&  this.wallData[i - 1, j] != 1 && this.wallData[i, j - 1] != 1
                                && this.wallData[i, j + 1] != 1 && this.wallData[i + 1, j] != 1)
                            {
                                if (this.wallData[i + 1, j - 1] == 1)
                                {
                                    this.wallData[i, j] = 17;
                                }
                                else
                                {
                                    this.wallData[i, j] = 27;
                                }

                            }
                            // The upper-right diagonal gives 26 if the lower-right one is also
                            // solid, else 28; it runs after the upper-left rule, so when both
                            // upper diagonals are solid this code wins over 17 or 27.
                            if (this.wallData[i - 1, j + 1] == 1 && this.wallData[i - 1, j] != 1 && this.wallData[i, j - 1] != 1
                                && this.wallData[i, j + 1] != 1 && this.wallData[i + 1, j] != 1)
                            {
                                if(this.wallData[i + 1, j + 1] == 1)
                                {
                                    this.wallData[i, j] = 26;
                                }
                                else
                                {
                                    this.wallData[i, j] = 28;
                                }

                            }
                            // A solid lower-left diagonal with all four direct neighbours open
                            // gives 14 and overrides the diagonal rules above; for example, solid
                            // upper-left and lower-left diagonals first set 17, then 14.
                            if (this.wallData[i + 1, j - 1] == 1 && this.wallData[i + 1, j] != 1 && this.wallData[i, j - 1] != 1
                                && this.wallData[i - 1, j] != 1 && this.wallData[i, j + 1] != 1)
                            {
                                this.wallData[i, j] = 14;
                            }
                            // Solid only above among the direct neighbours: the lower diagonals
                            // pick 32 (both solid), 29 (lower right only) or 31 (lower left only);
                            // with neither solid, the earlier code, such as 11 from GetWallType,
                            // stays.
                            if (this.wallData[i - 1, j] == 1 && this.wallData[i, j - 1] != 1
                                && this.wallData[i, j+1] != 1 && this.wallData[i+1,j] != 1)
                            {
                                if(this.wallData[i+1,j+1] == 1 && this.wallData[i+1,j-1] == 1)
                                {
                                    this.wallData[i, j] = 32;
                                }
                                else if(this.wallData[i + 1, j + 1] == 1 && this.wallData[i + 1, j - 1] != 1)
                                {
                                    this.wallData[i, j] = 29;
                                }
                                else if (this.wallData[i + 1, j + 1] != 1 && this.wallData[i + 1, j - 1] == 1)
                                {
                                    this.wallData[i, j] = 31;
                                }
                            }
                            // Solid only below: 33 when either upper diagonal is solid; otherwise
                            // the earlier code stays.
                            if(this.wallData[i,j-1] != 1 && this.wallData[i,j+1] != 1 
                                && this.wallData[i-1,j] != 1
                                && this.wallData[i+1,j] == 1)
                            {
                                if(this.wallData[i-1,j+1] == 1 || this.wallData[i - 1, j - 1] == 1)
                                {
                                    this.wallData[i, j] = 33;
                                }

                            }
                        }
                    }
                }
            }
        }
        

        // Pass three revisits every non-solid interior cell, ones still 0 included, and recodes
        // cells whose direct neighbours carry wall codes from pass two. It also writes in place in
        // row-major order, so the left and upper neighbours may already hold pass-three codes. The
        // four ifs are independent and the last match wins.
        for (int i = 0; i < rows; ++i)
        {
            for (int j = 0; j < columns; ++j)
            {
                if (this.wallData[i, j] != 1 && i - 1 >= 0 && i + 1 < this.height && j - 1 >= 0 && j + 1 < this.width)
                {
                    // Wall codes to the left (but not 12), above and below, with a solid cell to
                    // the right: 35 when the lower-left diagonal is solid, else 36.
                    if (this.wallData[i, j - 1] > 9 && this.wallData[i,j-1] != 12 && this.wallData[i, j + 1] == 1 && this.wallData[i - 1, j] > 9 && this.wallData[i + 1, j] > 9)
                    {
                        if (this.wallData[i + 1, j - 1] == 1)
                        {
                            this.wallData[i, j] = 35;
                        }
                        else
                        {
                            this.wallData[i, j] = 36;
                        }
                    }
                    // Wall codes left, right and below, with 0 or 1 above: the same diagonal
                    // choice as the solid-above rule in pass two (32, 29 or 31), and no change
                    // when neither lower diagonal is solid.
                    if (this.wallData[i + 1, j] > 9 && this.wallData[i - 1, j] < 9 && this.wallData[i, j - 1] > 9 && this.wallData[i, j + 1] > 9)
                    {
                        if (this.wallData[i + 1, j + 1] == 1 && this.wallData[i + 1, j - 1] == 1)
                        {
                            this.wallData[i, j] = 32;
                        }
                        else if (this.wallData[i + 1, j + 1] == 1 && this.wallData[i + 1, j - 1] != 1)
                        {
                            this.wallData[i, j] = 29;
                        }
                        else if (this.wallData[i + 1, j + 1] != 1 && this.wallData[i + 1, j - 1] == 1)
                        {
                            this.wallData[i, j] = 31;
                        }
                    }
                    // Wall codes above, left and right (left not 12), with 0 or 1 below: 33 when
                    // the cell below is solid, 34 when it is 0.
                    if (this.wallData[i + 1, j] < 9 && this.wallData[i - 1, j] > 9 && this.wallData[i, j - 1] > 9 && this.wallData[i, j + 1] > 9 && this.wallData[i, j - 1] != 12)
                    {
                        if(this.wallData[i + 1,j] == 1)
                        {
                            this.wallData[i, j] = 33;
                        }
                        else
                        {
                            this.wallData[i, j] = 34;
                        }
                    }
                    // Wall codes on all four sides: the lower diagonals pick 37 (both solid), 39
                    // (right only), 40 (left only) or 38 (neither), so every such cell gets one of
                    // these four.
                    if (this.wallData[i + 1, j] > 9 && this.wallData[i - 1, j] > 9 && this.wallData[i, j - 1] > 9 && this.wallData[i, j + 1] > 9)
                    {
                        if (this.wallData[i + 1, j + 1] == 1 && this.wallData[i + 1, j - 1] == 1)
                        {
                            this.wallData[i, j] = 37;
                        }
                        else if (this.wallData[i + 1, j + 1] == 1 && this.wallData[i + 1, j - 1] != 1)
                        {
                            this.wallData[i, j] = 39;
                        }
                        else if (this.wallData[i + 1, j + 1] != 1 && this.wallData[i + 1, j - 1] == 1)
                        {
                            this.wallData[i, j] = 40;
                        }
                        else if (this.wallData[i + 1, j + 1] != 1 && this.wallData[i + 1, j - 1] != 1)
                        {
                            this.wallData[i, j] = 38;
                        }
                    }
                }

            }
        }

        // Clones the wall template named for each code; 0, 1 and any code without a case fall to a
        // branch that makes no piece.
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                GameObject tempWall = null;
                switch (this.wallData[i, j])
                {
                    case 0:
                        break;
                    case 10:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t"));
                        break;
                    case 11:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_b"));
                        break;
                    case 12:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_l"));
                        break;
                    case 14://左下角
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_lb"));
                        break;
                    case 15:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_clb"));
                        break;
                    case 16:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_rt"));
                        break;
                    case 17:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_b_z_lt"));
                        break;
                    case 18:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_crb"));
                        break;
                    // Codes 19 and 25 clone the same wall_t_z_rb template, and codes 16 and 26
                    // both clone wall_t_z_rt.
                    case 19:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_rb"));
                        break;
                    case 20:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_b"));
                        break;
                    case 21:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z"));
                        break;
                    case 22:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_t"));
                        break;
                    case 23:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_l"));
                        break;
                    case 24:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_r"));
                        break;
                    case 25:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_rb"));
                        break;
                    case 26:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_t_z_rt"));
                        break;
                    case 27:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_b_z_clt"));
                        break;
                    case 28:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_b_z_crt"));
                        break;
                    case 29:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_3bcs"));
                        break;
                    case 30:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_3bcc"));
                        break;
                    case 31:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_3bsc"));
                        break;
                    case 32:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_3bss"));
                        break;
                    case 33:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_3t"));
                        break;
                    case 34:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_3tc"));
                        break;
                    case 35:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_l3s"));
                        break;
                    case 36:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_l3c"));
                        break;
                    case 37:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_4ss"));
                        break;
                    case 38:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_4cc"));
                        break;
                    case 39:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_4sc"));
                        break;
                    case 40:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_4cs"));
                        break;
                    case 41:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_tc"));
                        break;
                    case 42:
                        tempWall = GameObject.Instantiate(GameObject.Find("MapRoot/tiled/wallmodel/wall_z_bc"));
                        break;
                    default:
                        break;
                }
                if (tempWall != null)
                {
                    // Each clone is activated, parented under the wall node, set to unit scale and
                    // placed at (j * tiledwh, -i * tiledwh), the same cell position the mask pass
                    // centres on.
                    tempWall.SetActive(true);
                    tempWall.transform.parent = wallTran;
                    tempWall.transform.localScale = Vector3.one;
                    tempWall.transform.localPosition = new Vector3(j * tiledwh, -i * tiledwh);
                }
            }
        }
    }


    /// <summary>
    /// Returns the straight-wall code of an open cell from its four direct neighbours in MapData:
    /// 10 or 11 for a horizontal run, 12 for a vertical one, 0 otherwise. x is the row and y the
    /// column.
    /// </summary>
    private int GetWallType(int x, int y)
    {
        // A cell with a positive MapData value never gets a wall code.
        if (this.MapData[x, y] > 0)
        {
            return 0;
        }
        // Both horizontal neighbours must exist and be open, so border columns skip this test. The
        // result is 10 when the cell below is solid, else 11 when the cell above is; with both
        // solid, 10 wins. For example, open left and right with a solid cell below gives 10.
        if (y > 0 && y < this.width - 1 && this.MapData[x, y - 1] == 0 && this.MapData[x, y + 1] == 0)
        {
            if (x < this.height - 1 && this.MapData[x + 1, y] > 0)
            {
                return 10;
            }
            if (x - 1 >= 0 && this.MapData[x - 1, y] > 0)
            {
                return 11;
            }
        }
        // Vertical case: both vertical neighbours open and a solid cell on the left or right gives
        // 12.
        if (x > 0 && x < this.height - 1 && this.MapData[x - 1, y] == 0 && this.MapData[x + 1, y] == 0)
        {
            // && binds tighter than ||, so each side checks its own bound before reading its
            // neighbour.
            if (y - 1 >= 0 && this.MapData[x, y - 1] > 0 || y + 1 < this.width && this.MapData[x, y + 1] > 0)
            {
                return 12;
            }
        }
        // Any other cell, for example one with solid cells on two adjacent sides or with no solid
        // neighbour, gets 0 here and is left to the later rules in InitWall.
        return 0;
    }
}
