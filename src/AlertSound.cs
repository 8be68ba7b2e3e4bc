/*
 * Plays the alert clip at most five times per enable, at least two seconds apart, while the game
 * runs, quieter as SceneUI.Dist rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertSound : MonoBehaviour
{
    public AudioClip SoundForAlert;

    /// <summary>
    /// Counts plays: the coroutine re-arms after plays 1 to 4, then stops.
    /// </summary>
    int num = 1;

    bool canPlay = true;

    // Start is called before the first frame update
    void Start()
    {
       
    }
    private IEnumerator WaitAndRearm()
    {
        yield return new WaitForSeconds(2f);
        if (num < 5)
        {
            num++;
            canPlay = true;
        }
    }
    void Update()
    {
        if(canPlay && Rolecontrol.GameStar && !Rolecontrol.GameOverOrPreOver && !Rolecontrol.GameBack && !this.GetComponent<AudioSource>().isPlaying)
        {
            StartCoroutine(WaitAndRearm());
            this.GetComponent<AudioSource>().clip = SoundForAlert;
            this.GetComponent<AudioSource>().Play();
            // For example, a Dist of 40 gives a volume of 0.6.
            this.GetComponent<AudioSource>().volume = (100f - SceneUI.Dist) / 100f;
            canPlay = false;
        }
    }
    private void OnDisable()
    {
        // Re-enabling starts a new run of five plays.
        num = 1;
        canPlay = true;
    }
}
