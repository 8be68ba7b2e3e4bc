using UnityEngine;

/// <summary>
/// One row of a terrain segment: when Terrains has shifted the row it raises ChoseWayUp and calls
/// DoGenerate, which puts the row's coins on the lane MapGenManager picks (-1 hides them).
/// </summary>
public class ChoseCoinWay : MonoBehaviour
{
    public bool ChoseWayUp;
    public GameObject[] Coins = new GameObject[0];

    public void DoGenerate()
    {
        if (!ChoseWayUp)
        {
            return;
        }
        ChoseWayUp = false;

        int way = MapGenManager.inst.NextCoinWay();
        Vector2Int cell = WayPositionHelper.index_to_xy(way);
        foreach (GameObject coin in Coins)
        {
            if (way == -1)
            {
                coin.SetActive(false);
                continue;
            }
            // Lanes are 2.5 apart, the steps Rolecontrol moves by; the middle column is the row's x.
            Vector3 p = coin.transform.localPosition;
            p.x = (cell.x - 1) * 2.5f;
            p.y = 1.5f + cell.y * 2.5f;
            coin.transform.localPosition = p;
            coin.SetActive(true);
        }
    }
}
