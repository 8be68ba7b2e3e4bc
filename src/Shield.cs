/*
 * Hides this shield object and sets the shared SceneUI.StoneSound flag when its trigger meets a
 * collider tagged Stone, TerrainsStone or Terrains.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Stone")
		{
			base.gameObject.SetActive(false);
			SceneUI.StoneSound = true;
		}
		if (other.tag == "TerrainsStone")
		{
			base.gameObject.SetActive(false);
			SceneUI.StoneSound = true;
		}
		if (other.tag == "Terrains")
		{
			base.gameObject.SetActive(false);
			SceneUI.StoneSound = true;
		}
	}
}
