using System;
using UnityEngine;

// Token: 0x02000148 RID: 328
[Serializable]
public class SunTexture : MonoBehaviour
{
	// Token: 0x06000AE6 RID: 2790 RVA: 0x00012C3E File Offset: 0x00010E3E
	public virtual void Start()
	{
	}

	// Token: 0x06000AE7 RID: 2791 RVA: 0x0005004C File Offset: 0x0004E24C
	public virtual void Update()
	{
		// One degree per second around world Y, independent of frame rate.
		base.transform.Rotate(0f, 1f * Time.deltaTime, 0f, Space.World);
		// fh 0 means brightening and 1 means dimming. The steps are per frame, so pulse speed
		// follows frame rate. Rising from 0.5 to 1.0 takes about 100 frames.
		if (this.fh == 0)
		{
			base.GetComponent<Light>().cookieSize += 0.01f;
			base.GetComponent<Light>().intensity += 0.005f;
			if (base.GetComponent<Light>().intensity > this.MaxLinghtIntensity)
			{
				this.fh = 1;
			}
		}
		// Checked after the rising block, so the frame that crosses the maximum also takes one
		// falling step.
		if (this.fh == 1)
		{
			base.GetComponent<Light>().cookieSize -= 0.01f;
			base.GetComponent<Light>().intensity -= 0.005f;
			if (base.GetComponent<Light>().intensity < this.MinimalLinghtIntensity)
			{
				this.fh = 0;
			}
		}
	}

	// Token: 0x04000BA3 RID: 2979
	public float MaxLinghtIntensity;

	// Token: 0x04000BA4 RID: 2980
	public float MinimalLinghtIntensity;

	// Token: 0x04000BA5 RID: 2981
	private int fh;
}
