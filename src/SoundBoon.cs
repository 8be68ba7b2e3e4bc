using UnityEngine;

// Token: 0x02000147 RID: 327
public class SoundBoon : MonoBehaviour
{
	// Token: 0x06000AE3 RID: 2787 RVA: 0x00012C3E File Offset: 0x00010E3E
	private void Start()
	{
	}

	// Token: 0x06000AE4 RID: 2788 RVA: 0x00050017 File Offset: 0x0004E217
	private void Update()
	{
		if (SceneUI.Boon)
		{
			// Volume scale 2 doubles the clip's level. The flag is cleared so each raise plays
			// exactly once.
			base.GetComponent<AudioSource>().PlayOneShot(this.boon, 2f);
			SceneUI.Boon = false;
		}
	}

	// Token: 0x04000BA2 RID: 2978
	public AudioClip boon;
}
