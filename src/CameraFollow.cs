/*
 * Keeps the camera FllowDistance behind GPlayer on z and follows the player's height only once the
 * vertical gap reaches UaDDistance. Update sets z first, then stores the height gap in Judge for
 * DoFllow to act on. Once the player is at least UaDDistance above the camera (KeepDown) or below
 * it (KeepUp), the camera is pinned exactly that far away until Rolecontrol's matching key flag
 * clears the state.
 */
using System;
using UnityEngine;
[Serializable]
public class CameraFollow : MonoBehaviour//相机跟随角色
{// Start is called before the first frame update
    public Transform GPlayer;//要追随坐标的某个对象Tramsform

    public int FllowDistance;//相机到主角的距离

    public int UaDDistance;//Uad是true his false当这上下历程等于它的时候才让相机跟着主角上下位移

    int Judge;//判断相机的纵轴位置和主角的差距

    bool KeepDown;//主角向下的话最后player的坐标结果是相机的1/2,让“瞄准向下
    bool KeepUp;//同上
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {
        float Fdis = GPlayer.position.z - FllowDistance;
        Vector3 Position = this.transform.position;//this.transform获取本对象的Transform组件
        Position.z = Fdis;
        this.transform.position = Position;

        // The int cast truncates toward zero, so a gap of 2.9 becomes 2 and, with UaDDistance at
        // 3, does not yet start vertical following.
        Judge = (int)(GPlayer.position.y - transform.position.y);
        DoFllow();//相机跟随角色
    }
    public virtual void DoFllow()
    {
        if (Judge >= UaDDistance)
        {
            KeepDown = true;//最后player的坐标结果是相机的1/2,让“瞄准向下
        }

        if (Judge <= -UaDDistance)
        {
            KeepUp = true;
        }
        // While KeepDown is set, the camera y is held at player y minus UaDDistance every frame,
        // even if the player keeps rising.
        if (KeepDown)
        {
            float FUpDown = GPlayer.position.y - UaDDistance;
            Vector3 Position = this.transform.position;//this.transform获取本对象的Transform组件
            Position.y = FUpDown;
            this.transform.position = Position;
            if (Rolecontrol.KeyDowndown)//这个控制的是角色的移动钥匙
            {
                KeepDown = false;//但要等到玩家继续向下走角色与相机保持固定距离是才取消此状态
            }
        }
        if (KeepUp)
        {

            float FUpDown = GPlayer.position.y + UaDDistance;
            Vector3 Position = this.transform.position;//this.transform获取本对象的Transform组件
            Position.y = FUpDown;
            this.transform.position = Position;
            if (Rolecontrol.KeyUpdown)
            {
                KeepUp = false;
            }
        }
    }
}
