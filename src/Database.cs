using UnityEngine;

/// <summary>
/// Static counters shared across scenes; nothing here resets them, so they keep their values until
/// the app restarts.
/// </summary>
public class Database : MonoBehaviour
{
    public static int AllFractions = 0;							// 玩家总分数
	public static int LH;										// 金鱼个数
    public static int QZ;                                       // 铅质种子个数
    public static int Rocket;									// 火箭个数
	public static int StarAddSpeed;								// 星星（获得金鱼或种子时）增加的速度（最高速度为Rolecontrol.maxSpeed）


	// Use this for initialization
	void Start ()
	{
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
