/*
 * Each frame prints ten fixed integers, then sorts them in ascending order with a bubble sort that
 * carries the smallest remaining value to the front on each pass.
 */
using UnityEngine;

public class mpao : MonoBehaviour {
    void Update() {
        main();
    }
    void main()
    {
        int i, j, t;
        int[] var = new int[10] { 10, 31, 5, 4565, 56, 654, 51, 15, 15, 15 } ;
        
        print("请输入十个整数:");
        for (i = 0; i <= 9; i++)
        {
            print("%d" + var[i]);
        }

        for (i = 0; i < 9; i++)
        {
            for (j = 9; j > i; j--)
            {
                if (var[j] < var[j - 1])
                {
                    t = var[j];
                    var[j] = var[j - 1];
                    var[j - 1] = t;
                }
            }
        }
        // After the outer loop i is 9, so this prints var[9], the largest value.
        print("%4d" + var[i]);
    }
}
