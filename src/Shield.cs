using UnityEngine;

// Token: 0x02000141 RID: 321
public class Shield : MonoBehaviour
{
	// Token: 0x06000AD1 RID: 2769 RVA: 0x00012C3E File Offset: 0x00010E3E
	private void Start()
	{
	}

	// Token: 0x06000AD2 RID: 2770 RVA: 0x00012C3E File Offset: 0x00010E3E
	private void Update()
	{
	}

	// Token: 0x06000AD3 RID: 2771 RVA: 0x0004F9FC File Offset: 0x0004DBFC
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
