using UnityEngine;

[System.Serializable]
public class ItemRotate : MonoBehaviour {

	// Use this for initialization
	public bool x;
	public bool y;
	public bool z;
	public Vector3 Speed;
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Each axis is enabled separately; Speed is in degrees per second about world axes,
		// independent of frame rate.
		if (x) {
			transform.Rotate (Speed.x * Time.deltaTime, 0f, 0f, Space.World);
		}
		if (y) {
			transform.Rotate (0f, Speed.y * Time.deltaTime, 0f, Space.World);
		}
		if (z) {
			transform.Rotate (0f, 0f, Speed.z * Time.deltaTime, Space.World);
		}
	}
}
