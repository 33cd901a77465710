/*
 * Keeps a 3 by 3 grid of cells behind a lazily created shared instance, each cell marked with a
 * side type and an owning command ID. Cells start BLUE with ID 0. SetMapInfoRed claims a cell for
 * an ID only if the index is in range and the cell is not already RED, and SetMapInfoInit puts a
 * cell back to BLUE with ID 0. The static helpers turn a position number into row and column
 * numbers.
 */
using UnityEngine;

public class CSBattleMap
{

    public static readonly int MAX_CELL_W = 3;
    public static readonly int MAX_CELL_H = 3;

    private CSBattleMap.CellInfo[,] m_CellData = new CSBattleMap.CellInfo[MAX_CELL_W, MAX_CELL_H];

    private enum CELLTYPE
    {
        BLUE,	//아군
        RED,	//적군
        YELLOW	//겹침
    }

    private struct CellInfo
    {
        public CSBattleMap.CELLTYPE type;
        public long CMDID;
    };

    #region InstanceOfCSBattleMap

    private static CSBattleMap instance;
    public static CSBattleMap Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new CSBattleMap();

            }

            return instance;
        }
    }
    #endregion

    public CSBattleMap()
    {
    }

    public void Init()
    {
        for (int i = 0; i < MAX_CELL_W; i++)
        {
            for (int j = 0; j < MAX_CELL_H; j++)
            {
                m_CellData[i, j].type = CELLTYPE.BLUE;
                m_CellData[i, j].CMDID = 0;
            }
        }
    }

    bool IsValidIndex(long xIndex, long yIndex)
    {
        if (xIndex >= MAX_CELL_W || yIndex >= MAX_CELL_H)
        {
            return false;
        }

        if (xIndex < 0 || yIndex < 0)
        {
            return false;
        }

        return true;
    }

    public bool IsEmpty2(long xIndex, long yIndex)
    {
        if (IsValidIndex(xIndex, yIndex) == false)
        {
            return false;
        }

        // BLUE and YELLOW cells both count as free; only RED blocks, and out-of-range indexes also
        // return false.
        if (m_CellData[xIndex, yIndex].type == CELLTYPE.RED)
        {
            return false;
        }

        return true;
    }

    //지도 데이터 초기화 
    public bool SetMapInfoInit(int position)
    {

        int x, y;
        // The position is first turned into grid indexes by CSBattleData.GetMapIndex, then checked
        // by the index overload.
        CSBattleData.GetMapIndex(position,out x, out  y);

        return SetMapInfoInit(x, y);
    }

    //지도 데이터 초기화 
    public bool SetMapInfoInit(int xIndex, int yIndex)
    {
        if (IsValidIndex(xIndex, yIndex) == false)
            return false;

        m_CellData[xIndex, yIndex].type = CELLTYPE.BLUE;
        m_CellData[xIndex, yIndex].CMDID = 0;
        return true;
    }

    public static long GetRowNumber(long position)
    {
        // Positions up to 3, including 0 and negatives, map to row 1; 4 to 6 map to row 2;
        // anything larger maps to row 3.
        if (position <= 3)
        {
            return 1;
        }
        else if (position <= 6)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    public static long GetColumnNumber(long position)
    {
        // Columns run in reverse of the remainder: 4 gives 3, 5 gives 2 and 6 gives 1.
        if (position % 3 == 1)
        {
            return 3;
        }
        else if (position % 3 == 2)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    //지도 데이터 세팅 (병력표시)
    public bool SetMapInfoRed(long xIndex, long yIndex, long CMDID)
    {
        if (IsEmpty2(xIndex, yIndex) == true)
        {
            m_CellData[xIndex, yIndex].type = CELLTYPE.RED;
            m_CellData[xIndex, yIndex].CMDID = CMDID;
            return true;
        }
        return false;
    }

    public static long GetColumnLineNumber(long position)
    {
        // Same mapping as GetColumnNumber.
        if (position % 3 == 1)
        {
            return 3;
        }
        else if (position % 3 == 2)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }


}
