/*
 * Runs one track segment that regenerates its ChoseCoinWay children, picking either lane offsets
 * from MapGenManager or a straight centre line. The segment jumps 200 units ahead once the player
 * is well past it. A static difficulty value, raised as the player advances, sets the chance of
 * choosing offset lanes.
 */
using System;
using UnityEngine;

[Serializable]
public class Terrains : MonoBehaviour
{
	public virtual void Start()
	{
		this.startPosition = base.transform.position;
		// The inspector value of TerrainsGOA is replaced here by every ChoseCoinWay found in this
		// object and its children.
		ChoseCoinWay[] componentsInChildren = base.GetComponentsInChildren<ChoseCoinWay>();
		this.TerrainsGOA = new GameObject[componentsInChildren.Length];
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			this.TerrainsGOA[i] = componentsInChildren[i].gameObject;
		}
	}

	public virtual void Update()
	{
		// UpdateTerrainsCall starts true and is static, so once the game starts every segment asks
		// to regenerate until one generation clears it.
		if (Terrains.UpdateTerrainsCall && Rolecontrol.GameStar)
		{
			this.UpdateTerrains = true;
		}
		// Each segment keeps its own nextDifficultyZ but difficulty is static and shared. With
		// several segments it can rise more than once per 100 units. It stops increasing at 90.
		if (Terrains.difficulty < 90 && Rolecontrol.GameStar && this.Player.position.z > this.nextDifficultyZ)
		{
			this.nextDifficultyZ = this.Player.position.z + 100f;
			Terrains.difficulty++;
		}
		// A return resets difficulty and puts this segment back at its start, flagged to
		// regenerate.
		if (Rolecontrol.GameBack)
		{
			Terrains.difficulty = 0;
			this.nextDifficultyZ = 0f;
			base.transform.position = this.startPosition;
			this.UpdateTerrains = true;
		}
		if (this.UpdateTerrains && Rolecontrol.GameStar)
		{
			// Random.Range(0, 100) gives 0 to 99, so the complex chance is (difficulty + 1)%. That
			// is 1% at 0 and 91% at the cap of 90.
			if (UnityEngine.Random.Range(0, 100) <= Terrains.difficulty || MapGenManager.inst.全复杂地形测试)
			{
				this.straightline = false;
				this.DoUpdateTerrains();
			}
			else
			{
				this.DoUpdateTerrainsLine();
				this.straightline = true;
			}
		}
	}

	public virtual void DoUpdateTerrains()
	{
		float x = 0f;
		for (int i = 0; i < this.TerrainsGOA.Length; i++)
		{
			MapGenManager.inst.生成复杂地形偏移();
			// The offset is reduced to its sign and mapped to the lane x values −2.5, 0 and 2.5.
			int 下一个地形偏移点 = MapGenManager.inst.下一个地形偏移点;
			if (下一个地形偏移点 < 0)
			{
				x = -2.5f;
			}
			if (下一个地形偏移点 == 0)
			{
				x = 0f;
			}
			if (下一个地形偏移点 > 0)
			{
				x = 2.5f;
			}
			Vector3 position = this.TerrainsGOA[i].transform.position;
			position.x = x;
			this.TerrainsGOA[i].transform.position = position;
			this.TerrainsGOA[i].GetComponent<ChoseCoinWay>().ChoseWayUp = true;
			this.TerrainsGOA[i].GetComponent<ChoseCoinWay>().DoGenerate();
		}
		this.UpdateTerrains = false;
		Terrains.UpdateTerrainsCall = false;
	}

	public virtual void DoUpdateTerrainsLine()
	{
		// Update sets straightline only after this call. So a segment whose last build was complex
		// skips here, keeps UpdateTerrains set, and the next frame rolls again.
		if (this.UpdateTerrains && this.straightline)
		{
			UnityEngine.Debug.Log("直线地形生成:" + base.name + " z=" + base.transform.position.z);
			for (int i = 0; i < this.TerrainsGOA.Length; i++)
			{
				Vector3 position = this.TerrainsGOA[i].transform.position;
				position.x = 0f;
				this.TerrainsGOA[i].transform.position = position;
				this.TerrainsGOA[i].GetComponent<ChoseCoinWay>().ChoseWayUp = true;
				this.TerrainsGOA[i].GetComponent<ChoseCoinWay>().DoGenerate();
			}
			this.UpdateTerrains = false;
			Terrains.UpdateTerrainsCall = false;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// The test is on the player's z, not on the collider that left. For example, a segment at
		// z 100 moves to z 300 once the player is beyond z 150.
		if (this.Player.position.z > base.transform.position.z + 50f && other.tag == "Player")
		{
			float z = base.transform.position.z + 200f;
			Vector3 position = base.transform.position;
			position.z = z;
			base.transform.position = position;
			this.UpdateTerrains = true;
		}
	}

	public GameObject[] TerrainsGOA = new GameObject[0];

	public Transform Player;

	public bool straightline;

	public static int difficulty;

	public bool UpdateTerrains;

	public static bool UpdateTerrainsCall = true;

	private float nextDifficultyZ;

	private Vector3 startPosition;
}
