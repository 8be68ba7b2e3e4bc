/*
 * Keeps item purchase counts in PlayerPrefs and derives shop prices from them; each item's key
 * string maps to index 0–3, which also indexes ItemPrice.
 */
using UnityEngine;
public class SaveData {
    #region 购买次数
    public static string BUY_COUNT_FLY_ITEM = "BUY_COUNT_FLY_ITEM";//飞行
    public static string BUY_COUNT_FISH_WEI = "BUY_COUNT_FISH_WEI";//鱼尾
    public static string BUY_COUNT_Magnet = "BUY_COUNT_Magnet";//磁铁
    public static string BUY_COUNT_Rocket = "BUY_COUNT_Rocket";//jet
    #endregion
    #region 道具基础价格
    /// <summary>
    /// Base prices, in the same index order as ItemBuyCountKeyToIndex.
    /// </summary>
    public static int[] ItemPrice = { 3000, 1500, 3000, 15000 };
    #endregion

    /// <summary>
    /// 增加
    /// </summary>
    /// <param name="key"></param>
    /// <param name="add"></param>
    /// <returns></returns>
    public static int AddInt(string key, int add = 1) {
        // A missing key reads as 0, so the first AddInt(key) stores 1.
        int val = PlayerPrefs.GetInt(key, 0) + add;
        PlayerPrefs.SetInt(key, val);
        return val;
    }

    /// <summary>
    /// 增加
    /// </summary>
    /// <param name="key"></param>
    /// <param name="add"></param>
    /// <returns></returns>
    public static float AddFloat(string key, float add = 1.0f) {
        float val = PlayerPrefs.GetFloat(key, 0) + add;
        PlayerPrefs.SetFloat(key, val);
        return val;
    }

    //读取物品购买次数索引
    public static int ItemBuyCountKeyToIndex(string k) {
        if (k == BUY_COUNT_FLY_ITEM) { return 0; }
        else if (k == BUY_COUNT_FISH_WEI) { return 1; }
        else if (k == BUY_COUNT_Magnet) { return 2; }
        else if (k == BUY_COUNT_Rocket) { return 3; }
        // Keys outside the four constants throw.
        throw new System.Exception("不存在key=" + k);
    }
    //读取物品购买次数索引
    public static string IndexToItemBuyCountKey(int idx) {
        if (idx == 0) { return BUY_COUNT_FLY_ITEM; }
        else if (idx == 1) { return BUY_COUNT_FISH_WEI; }
        else if (idx == 2) { return BUY_COUNT_Magnet; }
        else if (idx == 3) { return BUY_COUNT_Rocket; }
        throw new System.Exception("不存在idx=" + idx);
    }
    //读取物品价格
    public static int GetItemPrice(int index) {
        // Index 3 keeps a fixed price; the others scale with the number of purchases.
        if (index == 3) return ItemPrice[index];
        // Base × (count + 1): index 1 bought twice costs 1500 × 3 = 4500.
        return ItemPrice[index] * (PlayerPrefs.GetInt(IndexToItemBuyCountKey(index)) + 1);
    }
    public static int GetBuyItemPrice(int index) {
        return GetItemPrice(index);
    }
    public static int GetBuyItemPrice(string name) {
        return GetBuyItemPrice(ItemBuyCountKeyToIndex(name));
    }
}
