using System;
using System.Collections;
using UnityEngine;

// Token: 0x02000140 RID: 320
[Serializable]
public class Seawave : MonoBehaviour
{
	// Token: 0x06000AC7 RID: 2759 RVA: 0x0004F68E File Offset: 0x0004D88E
	public virtual void Start()
	{
		// Captured once; each enabled axis then oscillates between this start position minus Wave
		// and plus Wave, e.g. start x 3 with Wave.x 1 swings between 2 and 4.
		this.selftransform = base.transform.position;
	}

	// Token: 0x06000AC8 RID: 2760 RVA: 0x0004F6A4 File Offset: 0x0004D8A4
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

	// Token: 0x06000AC9 RID: 2761 RVA: 0x0004F6EF File Offset: 0x0004D8EF
	private float get_ani_power()
	{
		// Power is the step per 0.02 s frame, scaled by 1.25 and then by real frame time. For
		// example, Power 0.04 on a 0.02 s frame moves 0.05 units.
		return Time.deltaTime * (this.Power / 0.02f * 1.25f);
	}

	// Token: 0x06000ACA RID: 2762 RVA: 0x0004F708 File Offset: 0x0004D908
	public virtual IEnumerator CallX()
	{
		// Past either bound the direction flip waits WaitTime whole seconds. The step below still
		// runs only after that wait, because the coroutine resumes here.
		if (base.transform.position.x < this.selftransform.x - this.Wave.x)
		{
			yield return new WaitForSeconds((float)this.WaitTime);
			this.Xpd = true;
		}
		if (base.transform.position.x > this.selftransform.x + this.Wave.x)
		{
			yield return new WaitForSeconds((float)this.WaitTime);
			this.Xpd = false;
		}
		this.XUpdate();
		this.Xwait = false;
		yield break;
	}

	// Token: 0x06000ACB RID: 2763 RVA: 0x0004F724 File Offset: 0x0004D924
	public virtual IEnumerator CallY()
	{
		if (base.transform.position.y < this.selftransform.y - this.Wave.y)
		{
			yield return new WaitForSeconds((float)this.WaitTime);
			this.Ypd = true;
		}
		if (base.transform.position.y > this.selftransform.y + this.Wave.y)
		{
			yield return new WaitForSeconds((float)this.WaitTime);
			this.Ypd = false;
		}
		this.YUpdate();
		this.Ywait = false;
		yield break;
	}

	// Token: 0x06000ACC RID: 2764 RVA: 0x0004F740 File Offset: 0x0004D940
	public virtual IEnumerator CallZ()
	{
		if (base.transform.position.z < this.selftransform.z - this.Wave.z)
		{
			yield return new WaitForSeconds((float)this.WaitTime);
			this.Zpd = true;
		}
		if (base.transform.position.z > this.selftransform.z + this.Wave.z)
		{
			yield return new WaitForSeconds((float)this.WaitTime);
			this.Zpd = false;
		}
		this.ZUpdate();
		this.Zwait = false;
		yield break;
	}

	// Token: 0x06000ACD RID: 2765 RVA: 0x0004F75C File Offset: 0x0004D95C
	public virtual void XUpdate()
	{
		// Both blocks can run in one frame: after flipping at the upper bound, the second block
		// steps back at once.
		if (this.Xpd)
		{
			float x = base.transform.position.x + this.get_ani_power();
			Vector3 position = base.transform.position;
			position.x = x;
			base.transform.position = position;
			// The bound check reads the new position, so the object may overshoot by up to one
			// step before turning.
			if (base.transform.position.x > this.selftransform.x + this.Wave.x)
			{
				this.Xpd = false;
			}
		}
		if (!this.Xpd)
		{
			float x2 = base.transform.position.x - this.get_ani_power();
			Vector3 position2 = base.transform.position;
			position2.x = x2;
			base.transform.position = position2;
			if (base.transform.position.x < this.selftransform.x - this.Wave.x)
			{
				this.Xpd = true;
			}
		}
	}

	// Token: 0x06000ACE RID: 2766 RVA: 0x0004F83C File Offset: 0x0004DA3C
	public virtual void YUpdate()
	{
		if (this.Ypd)
		{
			float y = base.transform.position.y + this.get_ani_power();
			Vector3 position = base.transform.position;
			position.y = y;
			base.transform.position = position;
			if (base.transform.position.y > this.selftransform.y + this.Wave.y)
			{
				this.Ypd = false;
			}
		}
		if (!this.Ypd)
		{
			float y2 = base.transform.position.y - this.get_ani_power();
			Vector3 position2 = base.transform.position;
			position2.y = y2;
			base.transform.position = position2;
			if (base.transform.position.y < this.selftransform.y - this.Wave.y)
			{
				this.Ypd = true;
			}
		}
	}

	// Token: 0x06000ACF RID: 2767 RVA: 0x0004F91C File Offset: 0x0004DB1C
	public virtual void ZUpdate()
	{
		if (this.Zpd)
		{
			float z = base.transform.position.z + this.get_ani_power();
			Vector3 position = base.transform.position;
			position.z = z;
			base.transform.position = position;
			if (base.transform.position.z > this.selftransform.z + this.Wave.z)
			{
				this.Zpd = false;
			}
		}
		if (!this.Zpd)
		{
			float z2 = base.transform.position.z - this.get_ani_power();
			Vector3 position2 = base.transform.position;
			position2.z = z2;
			base.transform.position = position2;
			if (base.transform.position.z < this.selftransform.z - this.Wave.z)
			{
				this.Zpd = true;
			}
		}
	}

	// Token: 0x04000B96 RID: 2966
	public bool x;

	// Token: 0x04000B97 RID: 2967
	public bool y;

	// Token: 0x04000B98 RID: 2968
	public bool z;

	// Token: 0x04000B99 RID: 2969
	public Vector3 Wave;

	// Token: 0x04000B9A RID: 2970
	public float Power;

	// Token: 0x04000B9B RID: 2971
	public int WaitTime;

	// Token: 0x04000B9C RID: 2972
	private Vector3 selftransform;

	// Token: 0x04000B9D RID: 2973
	private bool Xpd;

	// Token: 0x04000B9E RID: 2974
	private bool Ypd;

	// Token: 0x04000B9F RID: 2975
	private bool Zpd;

	// Set while that axis's coroutine is pending.
	private bool Xwait, Ywait, Zwait;
}
