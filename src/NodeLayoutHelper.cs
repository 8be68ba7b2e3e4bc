/*
 * Each frame stacks the active children upward: the nth active child gets local y of n times 间隔,
 * so with 间隔 30 the third gets 60.
 */
using UnityEngine;

public class NodeLayoutHelper : MonoBehaviour
{
    public float 间隔;
    

    void Start()
    {

    }

    void Update()
    {
        int index = 0;
        foreach (Transform t in this.transform)
        {
            if (t.gameObject.activeSelf)
            {
                var p = t.localPosition;
                p.y = index * 间隔;
                t.localPosition = p;
                index++;
            }
        }
    }
}
