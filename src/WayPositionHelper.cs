/*
 * Converts between x,y cells and a 1-based index on a grid three columns wide, with offset4
 * holding the four orthogonal neighbour steps; for example, (2,1) gives 1*3+2+1=6, and 6 maps back
 * to row 1, column 2.
 */
using UnityEngine;

public class WayPositionHelper
{
    public static Vector2Int[] offset4 =
    {
        new Vector2Int(0, 1),
        new Vector2Int(0, -1),
        new Vector2Int(1, 0),
        new Vector2Int(-1, 0)
    };

    public static int xy_to_index(int x, int y)
    {
        return y * 3 + x + 1;
    }

    public static Vector2Int index_to_xy(int idx)
    {
        idx -= 1;

        //row -> y
        var row = Mathf.Floor(idx * 1.0f / 3);

        //==>  col -> x
        var col = idx % 3;

        return new Vector2Int(x: col, y: (int)row);
    }
}
