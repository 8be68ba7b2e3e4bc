/*
 * Drives a water object along positive z behind the player, speeding up over time, and resets it
 * when Rolecontrol.GameBack is set. speed rises by 1 every 33 seconds, up to 30, and speed2 creeps
 * toward it by 0.05 per frame. The water moves only while the player is at most 10 units behind it
 * and both BlackWaterMove and GameStar are true. If the player gets more than 91 units ahead, the
 * water jumps to 80 units behind the player.
 */
using System;
using UnityEngine;
[Serializable]

public class BlackWater : MonoBehaviour
{
    public Transform Player;//角色

    public static bool BlackWaterMove = true;//黑水的移动控制,不然再层开始的到20多一点黑水就开始动了

    private float speed = 13f;//水的速度
    private float speed2; //水获得的速度

    public static float TimeDist;//时间间隔,黑水的速度要逐步增加

    // Start is called before the first frame update
    public virtual void Start()
    {
        
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (Rolecontrol.GameBack)//死亡后回到最初的原位置
        {
            Vector3 Position = this.transform.position;//this.transform获取本对象的Transform组件
            Position.z = 33;
            this.transform.position = Position;
            speed = 19f;//speed通过赋值来改变
            speed2 = 0;
            BlackWater.BlackWaterMove = false;
        }
        //黑水的逐步加速
        if (Time.time >= TimeDist && speed < 30f && BlackWater.BlackWaterMove && Rolecontrol.GameStar == true)
        {
            // TimeDist is static, so all instances share the next step time; for example, a step
            // at Time.time 40 sets the next one for 73.
            TimeDist = (Time.time + 33);
            speed += 1f;
            print("污水的速度="+speed);
        }

        if (speed2 < speed)
         {
            speed2 += 0.05f;

        }        //黑水的移动

        float dist = Player.position.z - this.transform.position.z;
        if (dist > -10f && BlackWater.BlackWaterMove && Rolecontrol.GameStar == true) 
        {

        transform.position += new Vector3(0, 0, (1f * Time.deltaTime) * speed2);//Vector3.forward*Time.deltaTime*speed 只是代表向量的增大，且以正z方向速度增大

        }
        if(dist > 91)
        {
            Vector3 Position = this.transform.position;//this.transform获取本对象的Transform组件
            Position.z = Player.position.z-80;
            this.transform.position = Position;
        }
    }
}
