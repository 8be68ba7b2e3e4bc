/*
 * Runs every frame in play and edit mode to keep shared game settings in step and to animate the
 * world-bending material offset. It syncs coin, item-time and rocket values with PlayerPrefs and
 * the difficulty with Terrains. It also turns inspector toggles into short static signals. On a
 * GameStart pulse it resets its state and shows the late-rendered objects. It then pushes QOffset
 * and Dist into every managed material. From difficulty 5 it walks QOffset.x toward random targets
 * one leg at a time, and from difficulty 50 it does the same for QOffset.y. The
 * DoRandomWayMaterials methods choose each leg, and the Do*QOffset methods step it and re-arm the
 * choice when it arrives.
 */
using UnityEngine;
using UnityEngine.UI; //添加UI命名空间

[System.Serializable]
[ExecuteInEditMode]
public class Global_Controller : MonoBehaviour
{
	public bool SetGameDifficulty;
	public int Gamedifficulty;
	public bool SetCoinsBool;
	public int SetCoin;
	public bool SetmeaBool;
	public float mtime;
	public bool SetRocketBool;
	public int Rocket;
	public bool SetFishWeiBool;	
	public float FishWei;
	public bool SetFlyTiemBool;
	public float FlyTiem;
	/// <summary>
	/// While set, the four stepping methods leave QOffset where it is, so the twist pauses.
	/// </summary>
	public static bool Esc;		// 是否安卓返回键
    public GameObject[] LaterRendererList = new GameObject[0];
    public Material[] ToonMaterials = new Material[15];
	public Material[] NoLineToonMaterials = new Material[0];
	public Material[] watermaterials = new Material[0];
	public Material Blackwatermaterials;
	public Vector3 QOffset;
	public float Dist;
	public static  bool GameStart;
	/// <summary>
	/// RandomMaterials means the next leg needs a fresh target. DoRandomMaterials means the
	/// selection method should run this frame. The "2" fields do the same for the Y axis.
	/// </summary>
	private bool RandomMaterials = false;
	private bool RandomMaterials2 = false;
	private bool DoRandomMaterials = true;
	private bool DoRandomMaterials2 = true;
	private float RandomX;
	private float RandomY;
	private bool MinusQOffsetX;
	private bool AddQOffsetY;
	private bool MinusQOffsetY;
	private bool AddQOffsetX;
	private float speed;
    private bool TwistSwitch;
	public bool ClearItem;
	public bool UpdateTerrains;
	public static bool ClearItemCall;
	public static Global_Controller inst;


    // Use this for initialization
    void Awake ()
	{
        inst = this;
	}
    public virtual void Start()
    {
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    public virtual void Update ()
	{
		// Each Set*Bool picks a direction. When true, the inspector value is written to
		// PlayerPrefs every frame. When false, the stored value overwrites the field, so the
		// inspector shows what is saved.
		if (SetCoinsBool) {				
			PlayerPrefs.SetInt ("Coins", SetCoin);
		} else {
			SetCoin = PlayerPrefs.GetInt ("Coins");
		}
		if (SetFlyTiemBool) {				
			PlayerPrefs.SetFloat ("FlyTiem", FlyTiem);
		} else {
			FlyTiem = PlayerPrefs.GetFloat ("FlyTiem");
		}
		if (SetmeaBool) {				
			PlayerPrefs.SetFloat ("MagnetTime", mtime);
		} else {
			mtime = PlayerPrefs.GetFloat ("MagnetTime");
		}
		if (SetFishWeiBool) {				
			PlayerPrefs.SetFloat ("FishWeiTime", FishWei);
		} else {
			FishWei = PlayerPrefs.GetFloat ("FishWeiTime");
		}
		if (SetRocketBool) {				
			PlayerPrefs.SetInt ("Rocket", Rocket);
		} else {
			Rocket = PlayerPrefs.GetInt ("Rocket");
		}
		if (SetGameDifficulty) {				
			Terrains.difficulty = Gamedifficulty;
		} else {
			Gamedifficulty = Terrains.difficulty;
        }
        // Cached once per frame so that every step method uses the same step size.
        speed = Rolecontrol.FinalSpeed;
        // 地形单元的布置是否需要更新
        if (UpdateTerrains) {
            Terrains.UpdateTerrainsCall = true;
            UpdateTerrains = false;
        }
        // 道具是否删除
        if (ClearItem) {
            // ClearItemCall is true only during the Update in which ClearItem was ticked, and
            // false on every later frame.
            ClearItemCall = true; 
            ClearItem = false;
        } else {
            ClearItemCall = false;
        }
        // 游戏开始，重置全局记时
        if (GameStart) {
			print ("游戏开始了，祝您游戏愉快！");
			// Arming both random flags, and dropping any leg in progress, makes the next X and Y
			// twist pick a fresh target.
			RandomMaterials = true;
			RandomMaterials2 = true;
			DoRandomMaterials = DoRandomMaterials2 = true;
			MinusQOffsetX = AddQOffsetX = MinusQOffsetY = AddQOffsetY = false;
			TwistSwitch = true;
			// Each game starts the Y offset at -10, whatever it was at the end of the last game.
			QOffset.y = -10f;
			// 后渲染物件是否未设置
			if (LaterRendererList.Length == 0 || LaterRendererList[0] == null) {
				print ("后渲染物件未设置");
			} else {
				LaterRenderer ();
			}
			// Cleared after handling so the start setup runs once per GameStart pulse.
			GameStart = false;
		}
		// 卷轴模式下才使用自定义材质设置（判断第一个材质是否为空）
		if (ToonMaterials [0] == null) {
			print ("统一管理的材质球还未设置");
		} else {
			SetMaterials ();
		}
		// Above difficulty 5 only X twists. At 50 and above, Y twists as well.
		if (Gamedifficulty >= 5 && !Rolecontrol.GameOverOrPreOver) {
			// 随机方向X轴
			if (DoRandomMaterials) {
				DoRandomWayMaterials ();
			}
			if (!RandomMaterials) {
				DoMinusQOffsetX ();
				DoAddQOffsetX ();
			}
		}
		if (Gamedifficulty >= 50 && !Rolecontrol.GameOverOrPreOver ) {
			// 随机方向Y轴
			if (DoRandomMaterials2) {
				DoRandomWayMaterials2 ();
			}
			if (!RandomMaterials2) {
				DoMinusQOffsetY ();
				DoAddQOffsetY ();
			}
		}
	}
	public virtual void SetMaterials ()
	{	
		int n;
		int m;
		int k;
		n = 0;
		while (n < ToonMaterials.Length) {						
			// The shader is reassigned on every call, so a shader set elsewhere on these materials
			// is replaced each frame.
			ToonMaterials [n].shader = Shader.Find ("Toon/Basic Outline");
			ToonMaterials [n].SetVector ("_QOffset", QOffset);
			ToonMaterials [n].SetFloat ("_Dist", Dist);
			n++;
		}
		m = 0;
		while (m < NoLineToonMaterials.Length) {						
			NoLineToonMaterials [m].shader = Shader.Find ("Toon/BasicTransparent");
			NoLineToonMaterials [m].SetVector ("_QOffset", QOffset);
			NoLineToonMaterials [m].SetFloat ("_Dist", Dist);
			m++;
		}
		k = 0;
		while (k < watermaterials.Length) {						
			watermaterials [k].SetVector ("_QOffset", QOffset);
			watermaterials [k].SetFloat ("_Dist", Dist);
			k++;
		}
		Blackwatermaterials.SetVector ("_QOffset", QOffset);
		Blackwatermaterials.SetFloat ("_Dist", Dist);
	}
	public virtual void LaterRenderer ()
	{
		int n;
		n = 0;
		while (n < LaterRendererList.Length) {			
			LaterRendererList [n].SetActive (true);
			n++;
		}
	}
	public virtual void DoRandomWayMaterials ()
	{

		if (RandomMaterials && TwistSwitch) {
				// The target is a float between -60 and 60.
				RandomX = Random.Range (-60f, 60f);
			RandomMaterials = false;
		}
		// These two tests cover all cases, so exactly one direction flag is set once a target
		// exists.
		if (QOffset.x > RandomX && !RandomMaterials) {
			MinusQOffsetX = true;
		}
		if (QOffset.x <= RandomX && !RandomMaterials) {
			AddQOffsetX = true;
		}
		// Cleared so that selection runs once per leg. The step methods set it again on arrival.
		DoRandomMaterials = false;
	}
	public virtual void DoRandomWayMaterials2 ()
	{
		
        // When in the sky, or when no new target is armed, Y heads for -25. For example, after
        // GameStart, with QOffset.y at -10, the offset steps down to -25.
        if (RandomMaterials2 && TwistSwitch && !Rolecontrol.InSky) {
            RandomY = Random.Range(-60f, 60f);
            RandomMaterials2 = false;
        } else {
            RandomY = -25;
            RandomMaterials2 = false;
        }
        if (QOffset.y > RandomY && !RandomMaterials2) {
			MinusQOffsetY = true;
		}
		if (QOffset.y <= RandomY && !RandomMaterials2) {
			AddQOffsetY = true;
		}
		DoRandomMaterials2 = false;
	}
	public virtual void DoMinusQOffsetX ()
	{
		if (MinusQOffsetX && TwistSwitch && !Esc) {
			// Step grows with speed. At speed 20 it is 0.1 + 0.2 = 0.3 per frame, so going from 0
			// to a target of 12 takes 40 frames, about 0.67 s at 60 fps.
			QOffset.x = QOffset.x - (0.1f + speed / 100f);
			// Clamping to the target stops overshoot. Re-arming both flags makes the next frame
			// pick a new leg.
			if (QOffset.x <= RandomX) {
				QOffset.x = RandomX;
				RandomMaterials = true;
				DoRandomMaterials = true;
				MinusQOffsetX = false;
			}
		}
	}
	public virtual void DoAddQOffsetX ()
	{
		if (AddQOffsetX && TwistSwitch && !Esc) {
			QOffset.x = QOffset.x + (0.1f + speed / 100f);
			if (QOffset.x >= RandomX) {
				QOffset.x = RandomX;
				RandomMaterials = true;
				DoRandomMaterials = true;
				AddQOffsetX = false;
			}
		}
	}
	public virtual void DoMinusQOffsetY ()
	{
		if (MinusQOffsetY && TwistSwitch && !Esc) {
			QOffset.y = QOffset.y - (0.1f + speed / 100f );
			if (QOffset.y <= RandomY) {
				QOffset.y = RandomY;
				RandomMaterials2 = true;
				DoRandomMaterials2 = true;
				MinusQOffsetY = false;
			}
		}
	}
	public virtual void DoAddQOffsetY ()
	{
		if (AddQOffsetY && TwistSwitch && !Esc) {
			QOffset.y = QOffset.y + (0.1f + speed / 100f );
			if (QOffset.y >= RandomY) {
				QOffset.y = RandomY;
				RandomMaterials2 = true;
				DoRandomMaterials2 = true;
				AddQOffsetY = false;
			}
		}
	}
	public virtual void OnApplicationQuit ()
	{
		int n;
		print ("退出游戏");
		// 后渲染物件始终设置为隐藏
		n = 0;
		while (n < LaterRendererList.Length) {			
			LaterRendererList [n].SetActive (false);
			n++;
		}
		GameStart = false;
		// Turning TwistSwitch off stops both target picking and stepping until the next GameStart
		// turns it back on.
		TwistSwitch = false;
	}
}
