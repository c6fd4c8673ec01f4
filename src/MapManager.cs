/*
 * Sorts map pieces into groups and switches each piece between shown and hidden as a mirror
 * boundary and a masked range move. Blocks and dead zones register through MapManager.registration
 * into per-group buckets of 42 half-unit columns, kept apart for the left and right sides.
 * MapManager.changePx and changeRange forward each new boundary or range to every group, which
 * redraws only when active and when the values changed, and also fade the players in or out. Awake
 * must run before any piece registers.
 */
using UnityEngine;

/// <summary>
/// Per-group storage: for each side, a 2D array indexed [column, slot] with a matching count per
/// column, so entries in column i live in slots 0 to count-1.
/// </summary>
class MapGroup
{
    public bool isActive;
    public BlockData[,] blockListL;
    public BlockData[,] blockListR;
    public int[] blockNumL;
    public int[] blockNumR;
    public float px;
    public bool dir;
    public bool dirV;
    public bool ifFlip;
    /// <summary>
    /// Last range passed to changeRange, cached so repeated calls with the same values are skipped.
    /// </summary>
    public float x1, x2;
    public bool inner;

    public BlockData[] moveBlockL;
    public BlockData[] moveBlockR;
    public int moveBlockNumL;
    public int moveBlockNumR;

    public DeadZone[,] DDZL;
    public DeadZone[,] DDZR;
    public int[] DDZLN;
    public int[] DDZRN;


    public loader[] loaderListL;
    public loader[] loaderListR;

    public MapGroup()
    {
        px = 0;
        dir = false;
        dirV = true;
        ifFlip = false;
        isActive = false;
        blockListL = new BlockData[42, 500];
        blockListR = new BlockData[42, 500];
        blockNumL = new int[42];
        blockNumR = new int[42];
        DDZL = new DeadZone[42, 500];
        DDZR = new DeadZone[42, 500];
        DDZLN = new int[42];
        DDZRN = new int[42];
        x1 = -11f;
        x2 = 0;
        inner = true;
        for (int i = 0; i < 42; i++)
        {
            blockNumL[i] = 0;
            blockNumR[i] = 0;
            DDZLN[i] = 0;
            DDZRN[i] = 0;
        }
        moveBlockL = new BlockData[1000];
        moveBlockR = new BlockData[1000];
        moveBlockNumL = 0;
        moveBlockNumR = 0;

    }

    public void addBlock(BlockData bd, bool isL)
    {
        // Column = truncated (PositionX - 0.25) * 2 + 21, clamped to 0..41. E.g. 0.75 gives 1 + 21
        // = 22 and -10.25 gives 0; because the cast truncates toward zero, PositionX 0 (-0.5) and
        // 0.5 (0.5) both land in column 21.
        int bn = (int)((bd.PositionX - 0.25f) * 2) + 21;
        if (bn < 0)
        {
            bn = 0;
        }
        if (bn > 41)
        {
            bn = 41;
        }
        if (isL)
        {
            blockListL[bn, blockNumL[bn]] = bd;
            blockNumL[bn]++;
        }
        else
        {
            blockListR[bn, blockNumR[bn]] = bd;
            blockNumR[bn]++;
        }
    }

    public void addDeadZone(DeadZone bd, bool isL)
    {
        // Same column formula as addBlock; a DeadZone sets PositionX to its x plus 0.25, negated
        // on the right side, before registering.
        int bn = (int)((bd.PositionX - 0.25f) * 2) + 21;
        if (bn < 0)
        {
            bn = 0;
        }
        if (bn > 41)
        {
            bn = 41;
        }
        if (isL)
        {
            DDZL[bn, DDZLN[bn]] = bd;
            DDZLN[bn]++;
        }
        else
        {
            DDZR[bn, DDZRN[bn]] = bd;
            DDZRN[bn]++;
        }
    }

    public void addMoveBlock(BlockData bd, bool isL)
    {
        // Only the left-side list is filled; a call with isL false stores nothing.
        if (isL)
        {
            moveBlockL[moveBlockNumL] = bd;
            moveBlockNumL++;
        }
    }

    public void SetActive(bool b)
    {
        // Toggles the block GameObjects only on a real change; dead zones, loaders and moving
        // blocks are not touched here.
        if (b != isActive)
        {
            isActive = b;
            for (int i = 0; i < 42; i++)
            {
                for (int j = 0; j < blockNumL[i]; j++)
                {
                    blockListL[i, j].gameObject.SetActive(b);
                }
                for (int j = 0; j < blockNumR[i]; j++)
                {
                    blockListR[i, j].gameObject.SetActive(b);
                }
            }
        }
    }

    public void setShow(float px, bool dir, bool dirV, bool isL)
    {
        // Picks one side's lists, then hides or shows each column relative to px * 2; dir decides
        // which side of that cut is visible.
        BlockData[,] BL = blockListR;
        int[] BN = blockNumR;
        if (isL)
        {
            BL = blockListL;
            BN = blockNumL;
        }
        if (dir)
        {
            for (int i = 0; i < 42; i++)
            {
                for (int j = 0; j < BN[i]; j++)
                {
                    // Column i is compared against px*2, so px is in column units halved; e.g. px
                    // 10 hides columns 0 to 20 and shows 22 and up, with column 21 decided by
                    // dirV.
                    if (i <= px * 2f)
                    {
                        BL[i, j].unshow(true);
                    }
                    else if (i >= px * 2f + 1)
                    {
                        BL[i, j].show();
                    }
                    else
                    {
                        if (dirV)
                        {
                            BL[i, j].unshow(true);
                        }
                        else
                        {
                            BL[i, j].show();
                        }
                    }
                }
            }
        }
        else
        {
            // Mirror of the branch above: columns at or below px * 2 are shown and the ones above
            // hidden, with dirV again settling the single column in between.
            for (int i = 0; i < 42; i++)
            {
                for (int j = 0; j < BN[i]; j++)
                {
                    if (i <= px * 2f)
                    {
                        BL[i, j].show();
                    }
                    else if (i >= px * 2f + 1)
                    {
                        BL[i, j].unshow(true);
                    }
                    else
                    {
                        if (dirV)
                        {
                            BL[i, j].show();
                        }
                        else
                        {
                            BL[i, j].unshow(true);
                        }
                    }
                }
            }
        }
    }

    //x1 x2 0.5*n挡住targetZoneBlock block
    public void setRange(float x1, float x2, bool inner)
    {
        //处理loader
        for (int i = 0; i < loaderListL.Length; i++)
        {
            // Left loaders are tested at PositionX + 30 with inner as given, right loaders at
            // PositionX - 10 with inner inverted, so for the same test value one side shows where
            // the other hides.
            if (MapManager.inRange(x1, x2, inner, loaderListL[i].PositionX + 30))
            {
                loaderListL[i].show();
            }
            else
            {
                loaderListL[i].unshow(true);
            }
        }
        for (int i = 0; i < loaderListR.Length; i++)
        {
            if (MapManager.inRange(x1, x2, !inner, loaderListR[i].PositionX - 10))
            {
                loaderListR[i].show();
            }
            else
            {
                loaderListR[i].unshow(true);
            }
        }
        // Moving blocks, columns and dead zones are only updated when inner is true; with inner
        // false only loaders change.
        if (inner) {
            //处理moveBlcok
            for (int i = 0; i < moveBlockNumL; i++)
            {
                if (MapManager.inRange(x1, x2, inner, moveBlockL[i].PositionX + 10))
                {
                    moveBlockL[i].show();
                }
                else
                {
                    moveBlockL[i].unshow(true);
                }
            }
        }

        //处理两边
        BlockData[,] BL1 = blockListL;
        int[] BN1 = blockNumL;
        BlockData[,] BL2 = blockListR;
        int[] BN2 = blockNumR;

        // With inner true, BL1 is the right side and BL2 the left, so outside the range right
        // blocks show and left ones hide, and inside it the reverse.
        if (inner)
        {
            BL1 = blockListR;
            BN1 = blockNumR;
            BL2 = blockListL;
            BN2 = blockNumL;
        }
        float ax1 = x1;
        float ax2 = x2;
        if (x1 > x2)
        {
            ax1 = x2;
            ax2 = x1;
        }
        if (inner)
        {
            // numX is bumped before the test, so column i is checked at -0.25 + 0.5 * i: column 0
            // at -0.25, column 21 at 10.25, column 41 at 20.25, against the half-open range [ax1,
            // ax2).
            float numX = -0.75f;
            for (int i = 0; i < 42; i++)
            {
                numX += 0.5f;
                if (numX < ax1 || numX >= ax2)
                {
                    for (int j = 0; j < BN1[i]; j++)
                    {
                        BL1[i, j].show();
                    }
                    for (int j = 0; j < BN2[i]; j++)
                    {
                        BL2[i, j].unshow(true);
                    }
                }
                else
                {
                    for (int j = 0; j < BN1[i]; j++)
                    {
                        BL1[i, j].unshow(true);
                    }
                    for (int j = 0; j < BN2[i]; j++)
                    {
                        BL2[i, j].show();
                    }
                }
            }
        }

        DeadZone[,] DZ1 = DDZL;
        BN1 = DDZLN;
        DeadZone[,] DZ2 = DDZR;
        BN2 = DDZRN;

        if (inner)
        {
            DZ1 = DDZR;
            BN1 = DDZRN;
            DZ2 = DDZL;
            BN2 = DDZLN;
        }
        if (inner)
        {
            float numX = -0.75f;
            for (int i = 0; i < 42; i++)
            {
                numX += 0.5f;
                if (numX < ax1 || numX >= ax2)
                {
                    for (int j = 0; j < BN1[i]; j++)
                    {
                        DZ1[i, j].show();
                    }
                    for (int j = 0; j < BN2[i]; j++)
                    {
                        DZ2[i, j].unshow();
                    }
                }
                else
                {
                    for (int j = 0; j < BN1[i]; j++)
                    {
                        DZ1[i, j].unshow();
                    }
                    for (int j = 0; j < BN2[i]; j++)
                    {
                        DZ2[i, j].show();
                    }
                }
            }
        }
    }

    public void changePx(float ppx, bool ddir, bool ddirV, bool iifFlip)
    {
        if (isActive)
        {
            if (ppx != px || ddir != dir || ddirV != dirV || iifFlip != ifFlip)
            {
                // Both sides are redrawn at the boundary ppx + 10 with opposite dir; iifFlip swaps
                // which side gets ddir. With iifFlip false the left list takes ddir and the right
                // list !ddir.
                setShow(ppx + 10, ddir, ddirV, !iifFlip);
                setShow(ppx + 10, !ddir, ddirV, iifFlip);
                px = ppx;
                dir = ddir;
                dirV = ddirV;
                ifFlip = iifFlip;
            }
        }
    }

    public void changeRange(float xx1, float xx2, bool iinner)
    {
        if (isActive)
        {
            // Stores the new range before setRange so the next identical call is skipped; inactive
            // groups keep their old cached values and are not redrawn.
            if (x1 != xx1 || x2 != xx2 || inner != iinner)
            {
                x1 = xx1;
                x2 = xx2;
                inner = iinner;
                setRange(x1, x2, inner);
            }
        }
    }

}
public class MapManager : MonoBehaviour
{
    private MapGroup[] mapGroupList;
    public int gn;
    public PlayerMirror miroPlayer;
    public PlayerMove oriPlayer;
    public loader[] loaderListL;
    public loader[] loaderListR;

    /// <summary>
    /// Returns the group's isActive after adding; a group index at or past the group count
    /// registers nothing and returns false.
    /// </summary>
    public bool registration(GameObject g, int type, int group, bool isL)//type 0 blockdata 1 moveblock 2 deadzone
    {
        if (group < mapGroupList.Length)
        {
            if (type == 0)
            {
                mapGroupList[group].addBlock(g.GetComponent<BlockData>(), isL);
            }
            else if (type == 1)
            {
                mapGroupList[group].addMoveBlock(g.GetComponent<BlockData>(), isL);
            }
            else
            {
                mapGroupList[group].addDeadZone(g.GetComponent<DeadZone>(), isL);
            }
            return mapGroupList[group].isActive;
        }
        return false;
    }

    public void changePx(float x, bool di, bool div, bool iff)
    {
        for (int i = 0; i < gn; i++)
        {
            mapGroupList[i].changePx(x, di, div, iff);
        }
        // The mirror player is shown on the side of the boundary opposite to di: with di false,
        // isIn(x, true, px) is px > x, e.g. boundary 2 shows a mirror at 3.
        if (isIn(x, !di, miroPlayer.transform.position.x))
        {
            miroPlayer.show();
        }
        else
        {
            miroPlayer.unshow();
        }
    }

    public void changeRange(float x1, float x2, bool inner)
    {
        for (int i = 0; i < gn; i++)
        {
            mapGroupList[i].changeRange(x1, x2, inner);
        }
        // The two players react oppositely: the mirror hides when its x + 10 lies in the range,
        // while the original shows when its x + 10 does.
        if (inRange(x1, x2, inner, miroPlayer.transform.position.x + 10))
        {
            miroPlayer.unshow();
        }
        else
        {
            miroPlayer.show();
        }
        if (inRange(x1, x2, inner, oriPlayer.transform.position.x + 10))
        {
            oriPlayer.show();
        }
        else
        {
            oriPlayer.unshow();
        }
    }

    public bool isIn(float x, bool dr, float px)
    {
        if (dr)
        {
            return px > x;
        }
        else
        {
            return x > px;
        }
    }
    //x1 x2 0.5*n挡住targetZoneBlock block
    public static bool inRange(float x1, float x2, bool inner, float x)
    {
        if (x1 > x2)
        {
            float tem = x2;
            x2 = x1;
            x1 = tem;
        }
        // Bounds are sorted first, then inner tests the half-open interval [x1, x2): with bounds 8
        // and 12, x 8 is inside and x 12 is not; inner false returns the exact complement.
        if (inner)
        {
            return (x >= x1 && x < x2);
        }
        else
        {
            return (x < x1 || x >= x2);
        }
    }

    // Awake runs before any Start, so the groups exist when blocks and dead zones register
    void Awake()
    {
        mapGroupList = new MapGroup[gn];
        for (int i = 0; i < gn; i++)
        {
            mapGroupList[i] = new MapGroup();
        }
        // Only group 1 gets the loaders; group 0 gets empty arrays so the loader loops in setRange
        // do nothing. Groups 0 and 1 start active and the rest inactive, so gn must be at least 2.
        mapGroupList[1].loaderListL = loaderListL;
        mapGroupList[1].loaderListR = loaderListR;
        mapGroupList[0].isActive = true;
        mapGroupList[1].isActive = true;
        mapGroupList[0].loaderListL = new loader[0];
        mapGroupList[0].loaderListR = new loader[0];
    }

    // Update is called once per frame
    void Update()
    {

    }
}
