/*
 * Eases the camera's local height each LateUpdate, toward 0 while the player is above y 6 and
 * toward 1 otherwise; setValue snaps to the player's position and lifts a low height to 2 or 5
 * during a run.
 */
using UnityEngine;

public class PlayerCameraPosCtrl : MonoBehaviour {

	[Range(0.1f, 1f)]
	public float 缓动参数 = 0.3f;
	public bool DontUpdatePosY;

	void Start(){
		Rolecontrol.OnRoleCtrlUpdate += delegate {
		};
	}

	void OnPreRender () {
	}

	void LateUpdate () {
		Vector3 localpos = transform.localPosition;
		if(Rolecontrol.inst.transform.position.y > 6f) {
			// Each frame closes 缓动参数 of the remaining gap: at 0.3 a height of 1 becomes 0.7, then
			// 0.49.
			localpos.y += (0f - localpos.y) * 缓动参数;
			transform.localPosition = localpos;
		} else {
			localpos.y += (1f - localpos.y) * 缓动参数;
			transform.localPosition = localpos;
		}
	}

	void Update () {
	}

	void setValue() {
		//摄像机高度跟踪跳模式
		Vector3 p = transform.position;
		p = Rolecontrol.inst.transform.position;
		if (Rolecontrol.GameStar && !DontUpdatePosY) {
			if (p.y < 2f) {
				p.y = 2f;
			} else if (p.y < 5f) {
				p.y = 5f;
			}
		}
		transform.position = p;
	}

}
