using UnityEngine;

public class Shield : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider Tragger)
	{
		// Any of the three tags breaks the shield: it deactivates and raises SceneUI.StoneSound, a
		// static flag read outside this class.
		if (Tragger.GetComponent<Collider>().tag == "Stone")
		{
			base.gameObject.SetActive(false);
			SceneUI.StoneSound = true;
		}
		if (Tragger.GetComponent<Collider>().tag == "TerrainsStone")
		{
			base.gameObject.SetActive(false);
			SceneUI.StoneSound = true;
		}
		if (Tragger.GetComponent<Collider>().tag == "Terrains")
		{
			base.gameObject.SetActive(false);
			SceneUI.StoneSound = true;
		}
	}
}
