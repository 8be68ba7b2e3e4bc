using System;
using UnityEngine;

[Serializable]
public class SunTexture : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// One degree per second around world Y, independent of frame rate.
		base.transform.Rotate(0f, 1f * Time.deltaTime, 0f, Space.World);
		// direction 0 means brightening and 1 means dimming. The steps are per frame, so pulse
		// speed follows frame rate. Rising from 0.5 to 1.0 takes about 100 frames.
		if (this.direction == 0)
		{
			base.GetComponent<Light>().cookieSize += 0.01f;
			base.GetComponent<Light>().intensity += 0.005f;
			if (base.GetComponent<Light>().intensity > this.MaxLinghtIntensity)
			{
				this.direction = 1;
			}
		}
		// Checked after the rising block, so the frame that crosses the maximum also takes one
		// falling step.
		if (this.direction == 1)
		{
			base.GetComponent<Light>().cookieSize -= 0.01f;
			base.GetComponent<Light>().intensity -= 0.005f;
			if (base.GetComponent<Light>().intensity < this.MinimalLinghtIntensity)
			{
				this.direction = 0;
			}
		}
	}

	public float MaxLinghtIntensity;

	public float MinimalLinghtIntensity;

	private int direction;
}
