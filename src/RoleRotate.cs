using System;
using UnityEngine;

[Serializable]
public class RoleRotate : MonoBehaviour
{
	public int RotateSpeed = 25;
	private Quaternion target = Quaternion.Euler(0, 0, 0);
	//机甲模型是否回归原位
	private bool Guiwei = false;

	public virtual void Start () {
	}

	/// <summary>
	/// Tilts the model up to 25 degrees toward the move direction while a move runs;
	/// localEulerAngles wraps, so values above 180 count as negative angles, and each direction
	/// stops only at its own limit, so a one-frame overshoot can still tilt back.
	/// </summary>
	public virtual void Update () {
		if (Rolecontrol.Keydown) {
			Guiwei = false;
			if (Rolecontrol.KeyUpdown) {
				if (this.transform.localEulerAngles.x > 335f || this.transform.localEulerAngles.x < 180f) {
					this.transform.Rotate(Vector3.left * Time.deltaTime * RotateSpeed);
				}
			}
			if (Rolecontrol.KeyDowndown) {
				if (this.transform.localEulerAngles.x < 25f || this.transform.localEulerAngles.x > 180f) {
					this.transform.Rotate(Vector3.right * Time.deltaTime * RotateSpeed);
				}
			}
			if (Rolecontrol.KeyLeftdown) {
				if (this.transform.localEulerAngles.y < 25f || this.transform.localEulerAngles.y > 180f) {
					this.transform.Rotate(Vector3.up * Time.deltaTime * RotateSpeed);
				}
			}
			if (Rolecontrol.KeyRightdown) {
				if (this.transform.localEulerAngles.y > 335f || this.transform.localEulerAngles.y < 180f) {
					this.transform.Rotate(Vector3.down * Time.deltaTime * RotateSpeed);
				}
			}
		}
		RBack();
	}
	//子物体回归原位
	public virtual void RBack () {
		if(Rolecontrol.Keydown == false && Guiwei == false) {
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, target, Time.deltaTime * 2f);
			if(Mathf.Abs(this.transform.rotation.x) < 0.001f && Mathf.Abs(this.transform.rotation.y) < 0.001f && Mathf.Abs(this.transform.rotation.z) < 0.001f) {
				this.transform.rotation = Quaternion.Euler(0, 0, 0);
				Guiwei = true;
			}
		}
	}

}
