/*
 * Moves this object back and forth around its starting position on each axis whose flag is set,
 * within plus or minus Wave on that axis. Update starts one coroutine per enabled axis each frame,
 * and the axis's wait flag blocks another until that one ends. Each coroutine first checks whether
 * the object is past a bound and, if so, holds that axis for WaitTime seconds and sets the
 * direction. It then calls the axis step method, which moves by get_ani_power and flips the
 * direction flag when the step crosses a bound.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Seawave : MonoBehaviour
{
	public virtual void Start()
	{
		// Captured once, so every range below is centred here. Moving the object later does not
		// shift the range: for example, start x 10 and Wave.x 2 give 8 to 12.
		this.startPosition = base.transform.position;
	}

	public virtual void Update()
	{
		// A new coroutine starts every frame an axis flag is set, unless that axis's last one is
		// still waiting at a bound, so each axis does one step a frame.
		if (this.x && !this.Xwait)
		{
			this.Xwait = true;
			base.StartCoroutine(this.CallX());
		}
		if (this.y && !this.Ywait)
		{
			this.Ywait = true;
			base.StartCoroutine(this.CallY());
		}
		if (this.z && !this.Zwait)
		{
			this.Zwait = true;
			base.StartCoroutine(this.CallZ());
		}
	}

	// Deactivation stops a waiting coroutine, so each axis may start a new one.
	public virtual void OnDisable()
	{
		this.Xwait = this.Ywait = this.Zwait = false;
	}

	private float get_ani_power()
	{
		// The speed is Power × 62.5 units per second whatever the frame rate. For example, Power
		// 0.04 gives 2.5 units a second, about 0.042 a frame at 60 fps.
		return Time.deltaTime * (this.Power / 0.02f * 1.25f);
	}

	public virtual IEnumerator CallX()
	{
		// Below the lower bound: pause, then head up. The two checks cannot both pass, since a
		// position cannot be under the lower bound and over the upper one.
		if (base.transform.position.x < this.startPosition.x - this.Wave.x)
		{
			// WaitTime is whole seconds. While this yields, Xwait stays true, so Update starts no
			// new X step and the object holds still on X.
			yield return new WaitForSeconds(this.WaitTime);
			this.Xrising = true;
		}
		if (base.transform.position.x > this.startPosition.x + this.Wave.x)
		{
			yield return new WaitForSeconds(this.WaitTime);
			this.Xrising = false;
		}
		// The step always runs once the pause, if any, is over, so each coroutine moves the object
		// exactly one step.
		this.XUpdate();
		this.Xwait = false;
	}

	public virtual IEnumerator CallY()
	{
		if (base.transform.position.y < this.startPosition.y - this.Wave.y)
		{
			yield return new WaitForSeconds(this.WaitTime);
			this.Yrising = true;
		}
		if (base.transform.position.y > this.startPosition.y + this.Wave.y)
		{
			yield return new WaitForSeconds(this.WaitTime);
			this.Yrising = false;
		}
		this.YUpdate();
		this.Ywait = false;
	}

	public virtual IEnumerator CallZ()
	{
		if (base.transform.position.z < this.startPosition.z - this.Wave.z)
		{
			yield return new WaitForSeconds(this.WaitTime);
			this.Zrising = true;
		}
		if (base.transform.position.z > this.startPosition.z + this.Wave.z)
		{
			yield return new WaitForSeconds(this.WaitTime);
			this.Zrising = false;
		}
		this.ZUpdate();
		this.Zwait = false;
	}

	/// <summary>
	/// Direction comes from Xrising, which starts false, so the first step moves toward lower x.
	/// </summary>
	public virtual void XUpdate()
	{
		if (this.Xrising)
		{
			Vector3 position = base.transform.position;
			position.x += this.get_ani_power();
			base.transform.position = position;
			if (base.transform.position.x > this.startPosition.x + this.Wave.x)
			{
				this.Xrising = false;
			}
		}
		// This is a separate if, not an else. If the step up just crossed the upper bound and
		// flipped the flag, this branch also runs in the same call and moves the object straight
		// back down.
		if (!this.Xrising)
		{
			Vector3 position = base.transform.position;
			position.x -= this.get_ani_power();
			base.transform.position = position;
			if (base.transform.position.x < this.startPosition.x - this.Wave.x)
			{
				this.Xrising = true;
			}
		}
	}

	public virtual void YUpdate()
	{
		if (this.Yrising)
		{
			Vector3 position = base.transform.position;
			position.y += this.get_ani_power();
			base.transform.position = position;
			if (base.transform.position.y > this.startPosition.y + this.Wave.y)
			{
				this.Yrising = false;
			}
		}
		if (!this.Yrising)
		{
			Vector3 position = base.transform.position;
			position.y -= this.get_ani_power();
			base.transform.position = position;
			if (base.transform.position.y < this.startPosition.y - this.Wave.y)
			{
				this.Yrising = true;
			}
		}
	}

	public virtual void ZUpdate()
	{
		if (this.Zrising)
		{
			Vector3 position = base.transform.position;
			position.z += this.get_ani_power();
			base.transform.position = position;
			if (base.transform.position.z > this.startPosition.z + this.Wave.z)
			{
				this.Zrising = false;
			}
		}
		if (!this.Zrising)
		{
			Vector3 position = base.transform.position;
			position.z -= this.get_ani_power();
			base.transform.position = position;
			if (base.transform.position.z < this.startPosition.z - this.Wave.z)
			{
				this.Zrising = true;
			}
		}
	}

	public bool x;

	public bool y;

	public bool z;

	/// <summary>
	/// Half-widths of the ranges: each axis swings from start − Wave to start + Wave.
	/// </summary>
	public Vector3 Wave;

	public float Power;

	/// <summary>
	/// Seconds to hold at a bound; zero still yields once before the step.
	/// </summary>
	public int WaitTime;

	private Vector3 startPosition;

	private bool Xrising;

	private bool Yrising;

	private bool Zrising;

	// Set while that axis's coroutine is pending.
	private bool Xwait, Ywait, Zwait;
}
