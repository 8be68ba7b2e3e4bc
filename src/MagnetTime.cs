/*
 * Stores in TimeDist the time 100 seconds after Start; Update does nothing.
 */
using UnityEngine;

public class MagnetTime : MonoBehaviour {
    public float TimeDist;

    void Start () {
        TimeDist = Time.time + 100;
    }
	
	void Update () {
	
	}
}
