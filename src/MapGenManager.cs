/*
 * Picks coin lanes and terrain offsets for map generation through a static instance set in Awake.
 * NextCoinWay moves over cells with coordinates 0 to 2 on each axis. It holds each choice for a
 * few calls, sometimes returns -1 for a blank, and otherwise steps to a random in-bounds
 * neighbour. 生成复杂地形偏移 returns -1, 0 or 1 in runs that either hold one value or reroll on every
 * call. The coins list is emptied every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGenManager : MonoBehaviour
{
    public static MapGenManager inst;

    public List<Transform> coins = new List<Transform>();
    public Vector2[][] coinPlacePoslist;

    public Vector2Int lastCoinPos = new Vector2Int(1, 1);
    private int _change_step = 3;
    public int _change_step_min = 1;
    public int _change_step_max = 4;
    void Awake() {
        inst = this;
    }
    public bool 金币位置排序 = true;

    public int 下一个金币位置序号 = 0;
    /// <summary>
    /// 可复用的步数（比如复用3步）
    /// </summary>
    static int _nextCoinWay_counter = 0;
    public int NextCoinWay() {
        // This is a post-decrement, so a counter of N gives N more calls that return the current
        // index unchanged before a new pick. On a new pick the count becomes 3 when v is 1 to 9, 2
        // when v is 10 to 89, and 1 otherwise.
        if (_nextCoinWay_counter-- <= 0) {//消耗完毕，重新生成
            _nextCoinWay_counter = 1;
            var v = Random.Range(1, 100);
            if (v < 10) {
                _nextCoinWay_counter =  3;
            }
            else if (v < 90) {
                _nextCoinWay_counter =  2;
            }
            else {
                _nextCoinWay_counter = 1;
            }
        }
        else {
            return 下一个金币位置序号;
        }

        // With the default 5, about 5 in 100 picks are blank (-1). In 70% of those cases the next
        // call picks again at once; otherwise two more calls repeat the blank.
        if (Random.Range(0, 100) < 出现空白金币的几率) {
            if (Random.value < 0.7) {
                _nextCoinWay_counter = 0;//马上重新生成(但是生成的概率较低)
            }
            else {
                _nextCoinWay_counter = 2;//再复用x步
            }
            下一个金币位置序号 = -1;
            return 下一个金币位置序号;
        }

        // A blank or unset index restarts from a random index from 1 to 9.
        if (下一个金币位置序号 <= 0) {
            下一个金币位置序号 = Random.Range(1, 10);
        }

        var tmp = WayPositionHelper.index_to_xy(下一个金币位置序号);

        var l = new List<Vector2Int>();
        foreach (var ele in WayPositionHelper.offset4) {
            var v2 = tmp + ele;
            if (v2.x >= 0 && v2.y >= 0 && v2.y <= 2 && v2.x <= 2) {
                l.Add(v2);
            }
        }

        var pos = l[Random.Range(0, l.Count)];
        下一个金币位置序号 = WayPositionHelper.xy_to_index(pos.x, pos.y);
        return 下一个金币位置序号;
    }

    [Range(1, 100)]
    public int 出现空白金币的几率 = 5;

    public void Start() {
        下一个金币位置序号 = Random.Range(1, 10);
    }

    public void Update() {
        coins.Clear();
    }

    public int 下一个地形偏移点;
    /// <summary>
    /// 复杂地形_连续偏移概率
    /// </summary>
    /// 
    [Range(0, 100)]
    public int 复杂地形_连续偏移概率 = 60;
    /// <summary>
    /// 复杂地形_偏移最小值
    /// </summary>
    public int 复杂地形_连续偏移_最小次数 = 10;
    /// <summary>
    /// 复杂地形_偏移最大值
    /// </summary>
    public int 复杂地形_连续偏移_最大次数 = 20;

    public int 复杂地形_全随机地形_最小次数 = 7;
    public int 复杂地形_全随机地形_最大次数 = 15;

    int _continue_terrain_counter;
    int _continue_terrain_type;

    public int 生成复杂地形偏移() {
        // Inside a run, type 0 rerolls -1, 0 or 1 on each call, and type 1 returns the held value.
        if (_continue_terrain_counter-- > 0) {
            if (_continue_terrain_type == 0) {
                //随机类型
                下一个地形偏移点 = Random.Range(-1, 2);
                return 下一个地形偏移点;
            }
            else {
                return 下一个地形偏移点;
            }
        }

        if (Random.Range(0, 100) < 复杂地形_连续偏移概率) {
            _continue_terrain_counter = Random.Range(复杂地形_连续偏移_最小次数, 复杂地形_连续偏移_最大次数);
            var val = Random.Range(-1, 2);
            // A held run always takes a value different from the previous one; for example, after
            // 0 it is -1 or 1. With the defaults, held runs last 10 to 19 calls and random runs 7
            // to 14.
            while (val == 下一个地形偏移点) {//保证随机的不重复
                val = Random.Range(-1, 2);
            }
            下一个地形偏移点 = val;
            _continue_terrain_type = 1;
        }
        else {
            _continue_terrain_type = 0;
            _continue_terrain_counter = Random.Range(复杂地形_全随机地形_最小次数,复杂地形_全随机地形_最大次数);
            下一个地形偏移点 = Random.Range(-1, 2);
        }

        return 下一个地形偏移点;
    }

    public bool 全复杂地形测试;

    [Range(1, 100)]
    public int 道具出现概率 = 5;
}
