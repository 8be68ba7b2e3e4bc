/*
 * Shows a loading screen. After WaitForTime seconds it starts loading the Playing scene
 * asynchronously and shows LandingObject. It then drives the slider from the load progress and
 * lets the scene activate only once the slider reaches 1.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    AsyncOperation async;
    bool waitOver = false;
    public GameObject LandingObject;
    public UISlider slider;
    public float WaitForTime = 2f;
    bool loadPending = true;
    bool LoadingOver;//确保加载场景程序只能唯一执行1次

    void Start()
    {
        LandingObject.SetActive(false);
        StartCoroutine(WaitAndLoad(WaitForTime));
        slider = GetComponent<UISlider>();
        slider.value = 0;
    }

    IEnumerator loadScene()
    {
        if (!LoadingOver)
        {
            async = Application.LoadLevelAsync("Playing");
            LoadingOver = true;
            yield return async.allowSceneActivation = false;
        }
    }

    IEnumerator WaitAndLoad(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        waitOver = true;
    }


    void Update()
    {
        if (waitOver)
        {
            if (loadPending)
            {
                // StartCoroutine runs loadScene up to its first yield at once, so async is already
                // set when the progress is read below.
                StartCoroutine(loadScene());
                LandingObject.SetActive(true);
                loadPending = false;
            }
            // Progress stops at 0.9 while activation is held back, so adding 0.1 brings the slider
            // to 1 when loading is done.
            slider.value = async.progress + 0.1f;
            print(async.progress);

            if (slider.value < 1)
            {
                async.allowSceneActivation = false;
            }
            else
            {
                async.allowSceneActivation = true;
            }

        }
    }
}
