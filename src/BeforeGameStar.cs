/*
 * Shows a pulsing prompt before play and, when Space is pressed, starts the intro animations and
 * swaps in the play objects one second later. Each frame Update checks input, then pulses the text
 * alpha while CShan is true and holds it at 0 afterwards. Space is accepted only while
 * Rolecontrol's GameStar and GameOverOrPreOver flags are both false. It then sets
 * SceneUI.StarSound, both animator bools and BlackWater.BlackWaterMove, and clears CShan. The
 * WaitAndStart coroutine sets GameStar one second later, which blocks further Space presses, and
 * hides Shop while showing Playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeforeGameStar : MonoBehaviour
{
    public Animator CamerStar;//镜头动画
    public Animator StoneBoon;//岩山动画
    public GameObject Shop;//装有text和image的父对象
    public GameObject Playing;//玩家父对象
    public UIPanel pacetext;//空格text的透明度
    bool Shan = true;//文字开始出现变颜色
    bool CShan = true;//因为文字变颜色其实是一直在update中执行的BeforeGameStar的DoShan()就行了只要没动画开始时执行一次就执行
    // Start is called before the first frame update
    void Start()

    {
    }

    // Update is called once per frame
    void Update()
    {
        GetInput();
        if (CShan)
        {
            DoShan();
        }
        else//文字透明的属性归0
        {
            pacetext.alpha = 0;
        }
    }



    IEnumerator WaitAndStart()
    {
        yield return new WaitForSeconds(1);//等待一秒
        ToStar();
    }

    private void ToStar()//开始游戏
    {
        Rolecontrol.GameStar = true;
        Shop.SetActive(false);
        Playing.SetActive(true);
    }
    void GetInput()
    {
        if (Input.GetKeyDown(KeyCode.Space) && (Rolecontrol.GameOverOrPreOver == false) && (Rolecontrol.GameStar == false))//游戏未结束
        {
            SceneUI.StarSound = true;

            //StartCoroutine可以协程异步，在本代码中指的是等待一秒后执行ToStar()

            StartCoroutine(WaitAndStart());
            StoneBoon.SetBool("boon", true);
            CamerStar.SetBool("Star", true);
            BlackWater.BlackWaterMove = true;
            print("开始,相机的开始动画和山崩为真");
            CShan = false;
        }
    }
    /// <summary>
    /// Each call moves alpha by 0.05, down while Shan is true and up while it is false, so a full
    /// fade from 1 to 0 takes 20 frames; the early returns keep the direction flip from moving
    /// alpha a second time in the same frame.
    /// </summary>
    void DoShan()
    {

        if (Shan)
        {
            pacetext.alpha -= 0.05f;
            if (pacetext.alpha == 0)
            {
                Shan = false;
                return;
            }
        }
        if (!Shan)
        {
            pacetext.alpha += 0.05f;
            if (pacetext.alpha == 1)
            {
                Shan = true;
                return;
            }
        }

    }
}
