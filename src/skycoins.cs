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
			// The Coins object itself is moved, and the clone copies its position. The template
			// therefore ends up wherever the last coin was placed.
			float y = base.transform.position.y;
			Vector3 position = this.Coins.transform.position;
			position.y = y;
			this.Coins.transform.position = position;
			float z = base.transform.position.z;
			Vector3 position2 = this.Coins.transform.position;
			position2.z = z;
			this.Coins.transform.position = position2;
			// Integer Range excludes the upper bound, so num is 0 to 4. That picks one of five
			// lanes at x = -5, -2.5, 0, 2.5, 5 with equal chance.
			int num = UnityEngine.Random.Range(0, 5);
			if (num == 0)
			{
				int x = -5;
				Vector3 position3 = this.Coins.transform.position;
				position3.x = (float)x;
				this.Coins.transform.position = position3;
			}
			if (num == 1)
			{
				float x2 = -2.5f;
				Vector3 position4 = this.Coins.transform.position;
				position4.x = x2;
				this.Coins.transform.position = position4;
			}
			if (num == 2)
			{
				int x3 = 0;
				Vector3 position5 = this.Coins.transform.position;
				position5.x = (float)x3;
				this.Coins.transform.position = position5;
			}
			if (num == 3)
			{
				float x4 = 2.5f;
				Vector3 position6 = this.Coins.transform.position;
				position6.x = x4;
				this.Coins.transform.position = position6;
			}
			if (num == 4)
			{
				int x5 = 5;
				Vector3 position7 = this.Coins.transform.position;
				position7.x = (float)x5;
				this.Coins.transform.position = position7;
			}
			UnityEngine.Object.Instantiate<GameObject>(this.Coins);
			// Clearing the flag limits it to one coin per time CloneCoins is set.
			this.CloneCoins = false;
		}
	}

	public GameObject Coins;

	public bool CloneCoins;
}
