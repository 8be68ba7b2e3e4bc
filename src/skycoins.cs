/*
 * When CloneCoins is set, spawns one copy of Coins at this object's y and z, in one of five random
 * lanes at x = −5, −2.5, 0, 2.5 or 5. It then clears the flag, so one copy is made per request.
 */
using System;
using UnityEngine;

[Serializable]
public class skycoins : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (this.CloneCoins)
		{
			Vector3 position = this.Coins.transform.position;
			position.y = base.transform.position.y;
			position.z = base.transform.position.z;
			int num = UnityEngine.Random.Range(0, 5);
			if (num == 0)
			{
				position.x = -5f;
			}
			if (num == 1)
			{
				position.x = -2.5f;
			}
			if (num == 2)
			{
				position.x = 0f;
			}
			if (num == 3)
			{
				position.x = 2.5f;
			}
			if (num == 4)
			{
				position.x = 5f;
			}
			// The source object itself is moved first; Instantiate with no position places the
			// copy at the source's position.
			this.Coins.transform.position = position;
			UnityEngine.Object.Instantiate<GameObject>(this.Coins);
			this.CloneCoins = false;
		}
	}

	public GameObject Coins;

	public bool CloneCoins;
}
