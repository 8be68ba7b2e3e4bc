/*
 * Plays the boon clip once at volume scale 2 when SceneUI.Boon is set, then clears the flag.
 */
using UnityEngine;

public class SoundBoon : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (SceneUI.Boon)
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.boon, 2f);
			SceneUI.Boon = false;
		}
	}

	public AudioClip boon;
}
