/*
 * Turns a transform's local rotation toward the Euler angles in Anglle: each frame it slerps at 2
 * × deltaTime, and the flags ox, oy and oz record which axes are within 0.001 degrees so the final
 * exact snap happens once per approach.
 */
using System;
using UnityEngine;

[Serializable]
public class RotationToAnglle : MonoBehaviour
{
	public Vector3 Anglle;

	private bool ox = false;

	private bool oy = false;

	private bool oz = false;

	private bool over = false;

	private bool Budeng = false;

	/// <summary>
	/// Eases the local rotation toward Anglle while any axis differs from it, then snaps exactly
	/// onto it once each axis is within 0.001 degrees.
	/// </summary>
	public virtual void Update () {
		// DeltaAngle takes the shortest signed difference across the 360 wrap: a current 350 with
		// a target 10 gives 20, not -340.
		float x = Mathf.DeltaAngle(this.transform.localEulerAngles.x, Anglle.x);
		float y = Mathf.DeltaAngle(this.transform.localEulerAngles.y, Anglle.y);
		float z = Mathf.DeltaAngle(this.transform.localEulerAngles.z, Anglle.z);
		float absX = Mathf.Abs(x);
		float absY = Mathf.Abs(y);
		float absZ = Mathf.Abs(z);
		Quaternion target = Quaternion.Euler(Anglle.x, Anglle.y, Anglle.z);
		if (this.transform.localEulerAngles.x != Anglle.x || this.transform.localEulerAngles.y != Anglle.y || this.transform.localEulerAngles.z != Anglle.z)
		{
			Budeng = true;
			over = false;
			this.ox = false;
			this.oy = false;
			this.oz = false;
			this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, target, Time.deltaTime * 2f);
		}
		if (absX < 0.001f)
		{
			this.ox = true;
		}
		if (absY < 0.001f)
		{
			this.oy = true;
		}
		if (absZ < 0.001f)
		{
			this.oz = true;
		}
		// Budeng is set only while the rotation differs, so the exact snap runs once per approach
		// rather than every frame.
		if (this.ox && this.oy && this.oz && Budeng)
		{
			over = true;
			this.transform.localRotation = Quaternion.Euler(Anglle.x, Anglle.y, Anglle.z);
			Budeng = false;
		}
	}

}
