/*
 * Drives the player in an endless forward runner. Each frame, Update resets run state while on the
 * start screen, steps the speed, applies flight, moves the player forward along z and eases moves
 * on a 2.5-unit grid. Swipes and WASD or arrow keys call the _action_ methods, which set a target
 * position and the static Key flags that other components read; DoMove clears those flags when the
 * target is reached. Trigger hits push the player back or send a move back to where it started. A
 * coroutine checks once per second whether to show a start-screen reward ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;

[Serializable]
public class Rolecontrol : MonoBehaviour
{
	//游戏是否开始
	public static bool GameStar;
	//游戏预结束
	public static bool GamePreOver;
	//游戏结束
	public static bool GameOver;
	//游戏刚进开始故事界面
	public static bool GameBack = true;
	//复活次数
	public static int GameRelifeCount = 0;
	//最大复活次数
	public static int GameRelifeCount_Max = 1;
	//初始速度
	public static int SpeedInit = 19;
	//速度
	public static int Speed = 15;
	//增加的速度
	public static float AddSpeed;
	//最终速度
	public static float FinalSpeed;
	//显示速度
	public static float ShowSpeed;
	//移动速度
	private float MoveSpeed;
	//增加速度的时间
	private float AddTime = 30f;
	//每次增加的时间
	public static float TimeDist;
	//是否发生移动
	public static bool Keydown;
	//←有输入
	public static bool KeyLeftdown;
	//→有输入
	public static bool KeyRightdown;
	//↑有输入
	public static bool KeyUpdown;
	//↓有输入
	public static bool KeyDowndown;
	/// <summary>
	/// Invoked by _action_left when a left move starts; PlayerCameraPosCtrl subscribes to it in
	/// Start.
	/// </summary>
	public static Action OnRoleCtrlUpdate;

	//玩家坐标
	private Vector3 PlayerPosition;
	/// <summary>
	/// Where the current move started; a move reversed through BackToBefore returns here, and on z
	/// it records where a pushback began.
	/// </summary>
	private Vector3 PlayerBeforePosition;
	//是否碰撞到后面的东西
	private bool CollisionToBack;
	/// <summary>
	/// Set when a Stone or Terrains trigger is hit during a move; DoMove then runs the move
	/// backward toward PlayerBeforePosition.
	/// </summary>
	private bool BackToBefore;
	/// <summary>
	/// Raised when a reversed move or a pushback completes; the next DoAddSpeed cuts FinalSpeed to
	/// a fifth of ShowSpeed and clears it.
	/// </summary>
	private bool BackIsOk;
	/// <summary>
	/// Set by a StopBack trigger; ends the current pushback on the next DoMove without reaching
	/// PlayerPosition.z.
	/// </summary>
	private bool StopBack;
	//玩家是否飞了
	public static bool InSky;
	public static bool BackLand;
	/// <summary>
	/// Set in Awake; the static item methods and other components reach the player through it.
	/// </summary>
	public static Rolecontrol inst;

	public ItemsCollider itemsCollider;


	public static int 当局吃到的金币数量 = 0;

	/// <summary>
	/// Per-run item counts, zeroed every frame while GameBack is set.
	/// </summary>
	public static Dictionary<string, int> ItemNumDic = new Dictionary<string, int>() {
		{"尾巴", 0 },
		{"磁铁", 0 },
		{"螺旋桨", 0 },
		{"盾牌", 0 },
	};

	//当局内有道具
	public static int GetGameIngItemNum(string name) {
		// Unknown names return 0 instead of throwing.
		if (ItemNumDic.ContainsKey(name)) {
			return ItemNumDic[name];
		}
		return 0;
	}

	public static int AddGameIngItemNum(string name, int num = 1) {
		// Indexes the dictionary directly, so a name that is not in ItemNumDic throws
		// KeyNotFoundException; a negative num decrements.
		return ItemNumDic[name] += num;
	}

	public static bool UseGameIngItem(string name) {
		if (GetGameIngItemNum(name) > 0) {
			// An item whose effect is still running is not consumed; the count drops only when the
			// effect is started.
			if (inst.itemsCollider.道具是否生效中(name) == false) {
				AddGameIngItemNum(name, -1);
				inst.itemsCollider.调用道具效果(name);
				return true;
			}
		}
		return false;
	}

	public static bool GameOverOrPreOver { get { return GameOver || GamePreOver; } }


    void Awake () {
		// Assigned in Awake so that the Start methods of other components can already reach inst.
		inst = this;
    }

	//联动按钮
	public void Player_UseGameIngItem_磁铁() {
		UseGameIngItem("磁铁");
    }
	public void Player_UseGameIngItem_尾巴() {
		UseGameIngItem("尾巴");
    }
	public void Player_UseGameIngItem_螺旋桨() {
		UseGameIngItem("螺旋桨");
    }
	public void Player_UseGameIngItem_盾牌() {
		UseGameIngItem("盾牌");
    }

	private void 每秒检查开局广告() {
		StartCoroutine(检查开局广告());
	}

	private bool 开局广告是否播放了 = false;
	private float 进入开始界面的时间;
	private System.Collections.IEnumerator 检查开局广告()
	{
		while (true)
		{
			// Checks only while on the start screen and until an ad has played during this visit;
			// Update resets the flag and the timer once GameBack clears.
			if (GameBack && 开局广告是否播放了 == false) {
				bool enable = false;
				// Until a run has ended, the entry time is still its default 0, so on the first
				// start screen the wait counts from Time.time 0.
				if (Time.time - 进入开始界面的时间 > MyAdManager.inst.开局广告_等待多少秒后必出现广告) {
					enable = true;
				} else {
					// Between 10 seconds and the forced wait, each one-second check succeeds when
					// a roll of 0 to 99 falls below the configured percentage; with 20, that is a
					// one-in-five chance per second.
					if (Time.time - 进入开始界面的时间 > 10) {
						if (UnityEngine.Random.Range(0, 100) < MyAdManager.inst.开局广告_每秒检测_出现概率) {
							enable = true;
						}
					}
				}
				if (enable && MyAdManager.inst.CanShowRewardAd()) {
					开局广告是否播放了 = true;
					Debug.Log("@@@@播放开局广告@@@@");
					MyAdManager.inst.上次视频奖励广告播放原因 = "开局广告";
					MyAdManager.inst.ShowRewardAd(true);
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	public virtual void Start () {

        每秒检查开局广告();

		itemsCollider = GetComponent<ItemsCollider>();
		Global_Controller.GameStart = true;
		// Until a run starts and resets it, the next speed step falls due at AddTime (30 s).
		TimeDist = AddTime;

		LeanTouch.OnFingerTap += delegate (Lean.Touch.LeanFinger finger) {
			Debug.Log("点击");
        };

		// Swipes are read from finger updates; OnFingerDown arms _touched, so each touch yields at
		// most one move.
		LeanTouch.OnFingerUpdate += OnFingerUpdate;//手指滑动
		LeanTouch.OnFingerDown += OnFingerDown;
	}

	void _action_left() {
		// With 2.5-unit steps from the start lane 0, the test x > -5 allows lanes -5, -2.5, 0, 2.5
		// and 5; a second left is ignored until DoMove clears KeyLeftdown.
		if(transform.position.x > -5 && !KeyLeftdown){
			Debug.Log("←");
			PlayerPosition.x=transform.position.x-2.5f;
			PlayerBeforePosition.x=transform.position.x;
			Keydown = true;
			KeyLeftdown = true;
			if(OnRoleCtrlUpdate != null) {
				OnRoleCtrlUpdate();
            }
		}
	}

	void _action_right() {
		if(transform.position.x<5 && !KeyRightdown) {
			Debug.Log("→");
			PlayerPosition.x=transform.position.x+2.5f;
			PlayerBeforePosition.x=transform.position.x;
			Keydown = true;
			KeyRightdown = true;
		}
	}

	void _action_up() {
		// Rows run 1.5, 4 and 6.5: from 6.5 the test y < 6.5 fails, and no vertical move starts
		// while InSky.
		if(transform.position.y<6.5f && !InSky && !KeyUpdown) {
			Debug.Log ("↑");
			PlayerPosition.y=transform.position.y+2.5f;
			PlayerBeforePosition.y=transform.position.y;
			Keydown = true;
			KeyUpdown = true;
		}
	}

	void _action_down() {
		if(transform.position.y>1.5f && !InSky && !KeyDowndown) {
			Debug.Log("↓");
			PlayerPosition.y=transform.position.y-2.5f;
			PlayerBeforePosition.y=transform.position.y;
			Keydown = true;
			KeyDowndown = true;
		}
	}

	bool _touched = false;

	void OnFingerDown(Lean.Touch.LeanFinger finger) {
		_touched = true;
    }

	void OnFingerUpdate(Lean.Touch.LeanFinger finger) {
		// Ignored when no run is active, or while Time.timeScale is near zero, as it is when
		// paused at 0.
		if (GameOverOrPreOver || GameStar == false || Time.timeScale < 0.1f)
			return;

		// A drag shorter than 40 pixels from the touch start does not count yet; _touched stays
		// armed, so the same touch can still qualify later.
		if (finger.GetStartScreenDistance(finger.ScreenPosition) < 40) {
			return;
		}

		if (_touched == false) {
			return;
		}
		_touched = false;

		// 角度计算
		float degree = finger.GetDegrees(finger.StartScreenPosition);
		// Drag angle from the start position: -45 to 45 selects up, above 45 to 145 right, beyond
		// ±145 down, and between -145 and -45 left.
		if (degree >= -45 && degree <= 45) {
			_action_up();
		}
		else if (degree > 45 && degree <= 145) {
			_action_right();
		}
		else if (degree < -145 || degree > 145) {
			_action_down();
		} else if (degree < -45 && degree > -145) {
			_action_left();
		}
	}

	void OnFingerSwipe(Lean.Touch.LeanFinger finger) {
		if (GameOverOrPreOver || GameStar == false)
			return;

		// 角度计算
		float degree = finger.GetDegrees(finger.StartScreenPosition);
		if (degree >= -45 && degree <= 45) {
			_action_up();
		} else if (degree > 45 && degree <= 145) {
			_action_right();
		} else if (degree < -145 || degree > 145) {
			_action_down();
		} else if (degree < -45 && degree > -145) {
			_action_left();
		}
	}

	public virtual void Update () {
		if(GameOverOrPreOver) {
			InSky=false;
			BackLand=false;
		}
       
		// Runs every frame on the start screen, so counts, flags, position and speed hold their
		// initial values until GameBack clears.
		if(GameBack) {//游戏开始界面回退时 要刷新速度值
			// float.MaxValue marks the timer as unset; the else branch sets it each frame of a
			// run, so the first start-screen frame after a run records the entry time.
			if(进入开始界面的时间 == float.MaxValue) {
				进入开始界面的时间 = Time.time;
            }

			当局吃到的金币数量 = 0;
			using(var enu = new List<string>(ItemNumDic.Keys).GetEnumerator()) {
				while (enu.MoveNext()) {
				    var item = enu.Current;
					ItemNumDic[item] = 0;
				}
            }

			GamePreOver = false;
			GameOver = false;
			GameStar=false;
			// Middle lane and lowest row: x 0, and y 1.5, the floor checked by _action_down.
			transform.position=new Vector3(0f, 1.5f, 50f);
			Speed = SpeedInit;
			GameRelifeCount = 0;
			Global_Controller.inst.QOffset.Set(0, -10, 0);
		} else {
			开局广告是否播放了 = false;
			进入开始界面的时间 = float.MaxValue;
        }

		// Order matters: the speed is settled before the forward step uses FinalSpeed, and Fly
		// changes y before DoMove runs.
		DoAddSpeed();
		Fly();
		//运动部分，往前适当加快减慢，视角追踪 
		if(!CollisionToBack && !GameOverOrPreOver && GameStar) {//没受阻，没游戏没结束，才往前走
			//由于在Update中处理刚体运动容易引起物体抖动，此处用动态改变坐标实现的移动
			transform.position = transform.position + (Vector3.forward * Time.deltaTime * FinalSpeed);
        } else {
			// When the forward step is skipped and the key branch below also calls DoMove, DoMove
			// runs twice in that frame and its step applies twice.
			DoMove();
		}
		//按键部分，上下左右←↓→↑/wsad控制
		if(!Keydown && !GameOverOrPreOver && GameStar) {//可以响应按键
			// Keys are read only when no move is in progress, so a new move cannot start until
			// DoMove clears Keydown.
			DoCanKeydown();
		} else {//来自按键函数	完整响应
			DoMove();
        }
	}

	public static void DoGamePreOver() {
		// The revive count is not raised here; while GameRelifeCount is below GameRelifeCount_Max
		// (0 < 1 at first), the run goes to pre-over, otherwise to over.
		if(GameRelifeCount < GameRelifeCount_Max) {
			GamePreOver = true;
		}
		else {
			GameOver = true;
		}
	}

	public virtual void DoAddSpeed () {
		// One speed step every AddTime seconds, up to 40: Time.time is compared with the due time
		// in TimeDist, which then moves 30 s ahead.
		if(Time.time >= TimeDist && Speed < 40 && GameStar && !GameOverOrPreOver) {
			TimeDist = Time.time + AddTime;
			Speed = (Speed + 1);
		}
		//速度赋值
		ShowSpeed = Speed + AddSpeed;
		if(BackIsOk) {
			// After a knock-back, forward speed restarts at a fifth: ShowSpeed 20 gives 4, which
			// then climbs 0.1 per frame and takes about 160 frames to get back to 20.
			FinalSpeed = ShowSpeed/5F;
			BackIsOk = false;
		} else {
			if(FinalSpeed < ShowSpeed) {
				FinalSpeed += 0.1F;
			} else if(FinalSpeed > ShowSpeed) {
				FinalSpeed -= 0.1F;
			}
		}
		// MoveSpeed sets the size of each move step and the pushback distance; it is capped at 25
		// even when FinalSpeed is higher.
		if(FinalSpeed <= 25) {//上限25
			MoveSpeed = FinalSpeed;
		} else {
			MoveSpeed = 25f;
		}
	}

	public virtual void DoCanKeydown () {
		if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)) {
			_action_left();
		}
		if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)) {
			_action_right();
		}
		if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)) {
			_action_up();
		}
		if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)) {
			_action_down();
		}
	}

	public virtual void DoMove () {
		if(KeyLeftdown == false && KeyRightdown == false && KeyDowndown == false && KeyUpdown == false && BackToBefore == false) {
			// With no move active, the targets snap to the 2.5 grid: x 4.9 becomes round(1.96) ×
			// 2.5 = 5, so drift does not carry into the next move's target.
			PlayerPosition.x = Mathf.Round(PlayerPosition.x / 2.5f) * 2.5f;
			PlayerBeforePosition.x = Mathf.Round ( PlayerBeforePosition.x / 2.5f ) * 2.5f;
		}
		if(KeyLeftdown) {
			// Each step moves 0.2 × MoveSpeed / 5 units, 0.8 at MoveSpeed 20: from 0 toward -2.5
			// the player passes -0.8, -1.6, -2.4 and -3.2, and the next frame snaps it to -2.5.
			if(transform.position.x < PlayerPosition.x) {
				transform.position = new Vector3(PlayerPosition.x, transform.position.y, transform.position.z);
				KeyLeftdown = false;
				Keydown = false;
			} else if(BackToBefore == false) {
				transform.position = new Vector3(transform.position.x - 0.2f * MoveSpeed / 5f, transform.position.y, transform.position.z);
			} else if(transform.position.x > PlayerBeforePosition.x) {
				transform.position = new Vector3(PlayerBeforePosition.x, transform.position.y, transform.position.z);
				KeyLeftdown = false;
				Keydown = false;
				BackToBefore = false;
				BackIsOk = true;
			} else {
				transform.position = new Vector3(transform.position.x + 0.2f * MoveSpeed / 5f, transform.position.y, transform.position.z);
			}
		}
		if(KeyRightdown) {
			if(transform.position.x > PlayerPosition.x) {
				transform.position = new Vector3(PlayerPosition.x, transform.position.y, transform.position.z);
				KeyRightdown = false;
				Keydown = false;
			} else if(BackToBefore == false) {
				transform.position = new Vector3(transform.position.x + 0.2f * MoveSpeed / 5f, transform.position.y, transform.position.z);
			} else if(transform.position.x < PlayerBeforePosition.x) {
				transform.position = new Vector3(PlayerBeforePosition.x, transform.position.y, transform.position.z);
				KeyRightdown = false;
				Keydown = false;
				BackToBefore = false;
				BackIsOk = true;
			} else {
				transform.position = new Vector3(transform.position.x - 0.2f * MoveSpeed / 5f, transform.position.y, transform.position.z);
			}
		}
		if(KeyUpdown) {
			if(transform.position.y > PlayerPosition.y) {
				transform.position = new Vector3(transform.position.x, PlayerPosition.y, transform.position.z);
				KeyUpdown = false;
				Keydown = false;
			} else if(BackToBefore == false) {
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f * MoveSpeed / 5f, transform.position.z);
			} else if(transform.position.y < PlayerBeforePosition.y) {
				transform.position = new Vector3(transform.position.x, PlayerBeforePosition.y, transform.position.z);
				KeyUpdown = false;
				Keydown = false;
				BackToBefore = false;
				BackIsOk = true;
			} else {
				transform.position = new Vector3(transform.position.x, transform.position.y - 0.2f * MoveSpeed / 5f, transform.position.z);
			}
		}
		if(KeyDowndown) {
			if(transform.position.y < PlayerPosition.y) {
				transform.position = new Vector3(transform.position.x, PlayerPosition.y, transform.position.z);
				KeyDowndown = false;
				Keydown = false;
			} else if(BackToBefore == false) {
				transform.position = new Vector3(transform.position.x, transform.position.y - 0.2f * MoveSpeed / 5f, transform.position.z);
			} else if(transform.position.y > PlayerBeforePosition.y) {
				transform.position = new Vector3(transform.position.x, PlayerBeforePosition.y, transform.position.z);
				KeyDowndown = false;
				Keydown = false;
				BackToBefore = false;
				BackIsOk = true;
			} else {
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f * MoveSpeed / 5f, transform.position.z);
			}
		}
		if(CollisionToBack) {
			// A pushback ends on reaching PlayerPosition.z, set by OnTriggerEnter, or early once
			// StopBack has been hit.
			if(transform.position.z <= PlayerPosition.z){
				transform.position = new Vector3(transform.position.x, transform.position.y, PlayerPosition.z);
				CollisionToBack = false;
				Keydown = false;
				BackIsOk = true;
			} else {
				if(StopBack == false) {
					transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.2f * MoveSpeed / 5f);
				} else {
					StopBack = false;
					CollisionToBack = false;
					BackIsOk = true;
					Keydown = false;
				}
			}
        }
	}

	public virtual void Fly () {
		if(InSky) {
			// Flight rises 0.2 per frame up to y 14; BackLand then descends 0.05 per frame down to
			// 6.5, the top row, where InSky clears.
			if(transform.position.y >= 14f) {
				transform.position = new Vector3(transform.position.x, 14f, transform.position.z);
			}
			else {
				if(BackLand == false) {
					transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
				}
			}
		}
		if(BackLand) {
			if(transform.position.y <= 6.5f) {
				transform.position = new Vector3(transform.position.x, 6.5f, transform.position.z);
				InSky = false;
				BackLand = false;
			}
			else {
				if(GameOverOrPreOver == false) {
					transform.position = new Vector3(transform.position.x, transform.position.y - 0.05f, transform.position.z);
				}
			}
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		// Stones are ignored while flying.
		if(other.tag == "Stone" && InSky == false) {
			if(Keydown == false) {
				// The knock-back distance scales with MoveSpeed: at 20 the player is pushed 10
				// units back along z.
				PlayerPosition.z = transform.position.z - 5f * (MoveSpeed / 10f);
				PlayerBeforePosition.z = transform.position.z;
				Keydown = true;
				CollisionToBack = true;
			}
			else {
				Keydown = true;
				BackToBefore = true;
			}
		}
		if(other.tag == "TerrainsStone" && InSky == false) {
			PlayerPosition.z = transform.position.z - 5f * (MoveSpeed / 10f);
			PlayerBeforePosition.z = transform.position.z;
			Keydown = true;
			CollisionToBack = true;
		}
		// Terrains only reverse a move, and they are checked even while InSky.
		if(other.tag == "Terrains") {
			Keydown = true;
			BackToBefore = true;
		}
		if (other.tag == "StopBack") {
			Keydown = true;
			StopBack= true;
		}
 	}
}
