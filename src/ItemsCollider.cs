/*
 * Handles the player's pickups and hazards from trigger contacts and runs the timed power-ups.
 * OnTriggerEnter mostly sets pending flags (Magnet, FlyItems, FishWeis, Rockets) or a next-frame
 * shield request. The Do* methods called from Update then turn a pending flag into a running
 * effect with an absolute end time, or bank the pickup through Rolecontrol.AddGameIngItemNum when
 * that effect is already running. The flight, tail and rocket effects add to the shared
 * Rolecontrol.AddSpeed when they open, and their expiry subtracts the same amount, so opens and
 * expiries must stay paired. On game over or pre-over every effect object is hidden, AddSpeed is
 * zeroed and the flags are cleared.
 */
using UnityEngine;

public class ItemsCollider : MonoBehaviour {
    public GameObject MagnetCollider;
    public GameObject FlyItemsP;
    public GameObject ShieldP;
    public GameObject FishWeiP;
    public GameObject Rocket;
    /// <summary>
    /// Absolute Time.time values at which each effect ends; each is checked only while the matching
    /// ...On flag is true.
    /// </summary>
    float TimeForMagnet;
    float TimeForFlyItem;
    float TimeForFishWei;
    float TimeForRocket;
    /// <summary>
    /// Each effect uses a pair of flags: the plain flag means picked up and waiting for the next
    /// Do* call, and the ...On flag means the effect is running.
    /// </summary>
    bool Magnet;
    bool MagnetOn;
    bool FlyItems;
    bool FlyItemOn;
    public bool FishWeis;
    bool FishWeiOn;
    bool Rockets;
    bool RocketOn;

    void Update() {
        // Shield() only raises this request, so the shield opens here at the start of the
        // following Update rather than inside the trigger callback.
        if (下一帧打开盾) {
            Open_Item_Shield();
            下一帧打开盾 = false;
        }

        DoMagnet();//磁铁
        DoFlyItems();//飞行器
        DoRockets();//火箭
        DoFishWeis();//磁加速
        // This runs after the Do* calls, so an effect that expires this frame subtracts its speed
        // before AddSpeed is forced to 0.
        if (Rolecontrol.GameOverOrPreOver != false) {//死亡关闭所有效果
            ShieldP.SetActive(false);
            Rolecontrol.AddSpeed = 0;
            MagnetCollider.SetActive(false);
            FishWeiP.SetActive(false);
            FlyItemsP.SetActive(false);
            Rocket.SetActive(false);
            // Clearing MagnetOn, FlyItemOn, FishWeiOn and RocketOn here means the timers never fire
            // afterwards, so nothing is subtracted from the zeroed AddSpeed.
            Rockets = FishWeiOn = MagnetOn = FlyItemOn = RocketOn = false;
        }
    }
    //道具调用接口
    private void OnTriggerEnter(Collider other) {//拍到道具

        switch (other.tag) {
            case "Coins":
                SceneUI.SceneCoin += 1;
                Rolecontrol.当局吃到的金币数量 += 1;
                SceneUI.CoinSound = true;
                // Only coins hide the touched object here; the other pickups leave it active.
                other.gameObject.SetActive(false);
                break;
            case "BigCoins":
                BigCoins();
                break;
            case "Box":
                RandomBox();
                break;
            case "LH":
                Database.LH += 1;
                SceneUI.SmallVictorySound = true;
                break;
            case "Magnet":
                Magnet = true;
                break;
            case "QZ":
                Database.QZ += 1;
                SceneUI.SmallVictorySound = true;
                break;
            case "Shield":
                this.Shield();
                break;
            case "FlyItem":
                FlyItems = true;
                break;
            case "FishWei":
                FishWeis = true;
                break;
            // Stone and both terrain tags only raise the stone sound flag; they do not end the
            // run.
            case "Stone":
                Stone();
                break;
            case "Terrains":
                Stone();
                break;
            case "TerrainsStone":
                Stone();
                break;
            case "Land":
                Rolecontrol.DoGamePreOver();//死亡物体，触发死亡
                Rolecontrol.GameStar = false;
                break;
            case "Boat":
                {
                    // While flying, a second boat or black water costs nothing and does not kill.
                    if (Rolecontrol.InSky)// 已经在飞行了，碰到第二个飞船，便直接通过
                    { }
                    else {
                        if (SceneUI.Rocket > 0)
                        {//火箭飞行
                            // Uses up one stored rocket and saves the new count under the "Rocket"
                            // key in PlayerPrefs.
                            SceneUI.Rocket--;
                            PlayerPrefs.SetInt("Rocket", SceneUI.Rocket);
                            Rolecontrol.InSky = true;
                            // DoRockets takes this +10 back when the 10-second rocket timer ends.
                            Rolecontrol.AddSpeed += 10;
                            Rocket.SetActive(true);
                            Rockets = true;
                        }
                        else
                        {
                            Rolecontrol.DoGamePreOver();//死亡物体，触发死亡
                            Rolecontrol.GameStar = false;
                        }
                    }
                }
                break;
            case "BlackWater":
                // Same rocket-or-death rule as the Boat case.
                if (!Rolecontrol.InSky)// 已经在飞行了，碰到第二个飞船，便直接通过
                {
                    if (SceneUI.Rocket > 0)
                    {//火箭飞行
                        SceneUI.Rocket--;
                        PlayerPrefs.SetInt("Rocket", SceneUI.Rocket);
                        Rolecontrol.InSky = true;
                        Rolecontrol.AddSpeed += 10;
                        Rocket.SetActive(true);
                        Rockets = true;
                    }
                    else
                    {
                        Rolecontrol.DoGamePreOver();//死亡物体，触发死亡
                        Rolecontrol.GameStar = false;
                    }


                }
                break;
        }

    }

    /// <summary>
    /// Opens an effect directly by its display name, skipping the already-running check that the
    /// Do* methods make; unknown names do nothing.
    /// </summary>
    public void 调用道具效果(string name) {
        if (name == "磁铁") {
            Open_Item_Magnet();
        }
        else if (name == "螺旋桨") {
            Open_Item_FlyItem();
        }
        else if (name == "盾牌") {
            Open_Item_Shield();
        }
        else if (name == "尾巴") {
            Open_Item_FishWei();
        }
    }

    /// <summary>
    /// The shield has no timer, so its state is read from whether ShieldP is active; unknown names
    /// return false.
    /// </summary>
    public bool 道具是否生效中(string name) {
        if (name == "磁铁") {
            return MagnetOn;
        }
        else if (name == "螺旋桨") {
            return FlyItemOn;
        }
        else if (name == "盾牌") {
            return ShieldP.activeSelf;
        }
        else if (name == "尾巴") {
            return FishWeiOn;
        }
        return false;
    }


    void DoMagnet() {
        if (Magnet) {
            // A pickup while the magnet is running is banked as one item, and the running timer is
            // not extended.
            if (MagnetOn) {
                Rolecontrol.AddGameIngItemNum("磁铁", 1);
                Magnet = false;
                播放吃到道具音效("磁铁");
            }
            else {
                Open_Item_Magnet();
            }
        }

        // Expiry runs only while MagnetOn is true, so a stale TimeForMagnet has no effect.
        if (Time.time > TimeForMagnet && MagnetOn) {
            MagnetCollider.SetActive(false);
            MagnetOn = false;
            print("磁铁关");
        }
    }

    public void Open_Item_Magnet() {
        // For example, at Time.time 50 with MagnetTimeAdd 5, the magnet ends once Time.time passes
        // 65.
        TimeForMagnet = Time.time + 10 + SceneUI.MagnetTimeAdd;
        MagnetCollider.SetActive(true);

        SceneUI.MagnetSound = true;
        Magnet = false; MagnetOn = true;
        print("磁铁开");
    }

    void DoRockets() {//火箭
        if (Rockets) {
            // The Boat and BlackWater cases set Rockets; the rocket always lasts a fixed 10
            // seconds, with no SceneUI bonus.
            TimeForRocket = Time.time + 10;
            Rockets = false;
            RocketOn = true;
            SceneUI.SmallVictorySound = true;
            print("火箭开");
        }

        if (Time.time > TimeForRocket && RocketOn) {
            Rocket.SetActive(false);
            // Sets BackLand when the rocket ends, as the flight expiry also does.
            Rolecontrol.BackLand = true;
            Rolecontrol.AddSpeed -= 10;
            RocketOn = false;
            print("火箭关");
        }
    }

    /// <summary>
    /// The name argument is ignored; every banked pickup raises the same sound flag.
    /// </summary>
    void 播放吃到道具音效(string name) {
        SceneUI.SmallVictorySound = true;
    }


    //飞行器
    void DoFlyItems() {
        if(FlyItems) {
            if(FlyItemOn) {
                Rolecontrol.AddGameIngItemNum("螺旋桨", 1);
                FlyItems = false;
                播放吃到道具音效("螺旋桨");
            }else {
                Open_Item_FlyItem();
            }
        }

        if(Time.time > TimeForFlyItem && FlyItemOn){
            FlyItemsP.SetActive(false);
            Rolecontrol.BackLand = true;
            // Undoes the +5 added in Open_Item_FlyItem.
            Rolecontrol.AddSpeed -= 5;//减去加速度
            FlyItemOn = false;
            print("飞行器关");
        }
    }

    public void Open_Item_FlyItem() {
        // Reopening while active only resets the end time; it still adds 5 speed, so callers
        // should check FlyItemOn first.
        TimeForFlyItem = Time.time + 10 + SceneUI.FlyItemTimeAdd;
        FlyItemsP.SetActive(true);
        Rolecontrol.AddSpeed += 5;//加上加速度
        // Marks the player as flying, which makes the Boat and BlackWater cases let the player
        // pass.
        Rolecontrol.InSky = true;
        SceneUI.SmallVictorySound = true;
        FlyItems = false; FlyItemOn = true;
        print("飞行器开");
    }


    //磁加速
    void DoFishWeis() {
        if (FishWeis) {
            if (FishWeiOn) {
                Rolecontrol.AddGameIngItemNum("尾巴", 1);
                FishWeis = false;
                播放吃到道具音效("螺旋桨");
            }
            else {
                Open_Item_FishWei();
            }
        }

        if (Time.time > TimeForFishWei && FishWeiOn) {
            FishWeiP.SetActive(false);
            Rolecontrol.AddSpeed -= 5;//减去加速度
            FishWeiOn = false;
            print("磁加速关");
        }
    }

    public void Open_Item_FishWei() {
        // The end time is always pushed out, but the +5 speed and FishWeiOn are set only when
        // FishWeiP is inactive. For example, opened at 5 (ends at 15) and called again at 12, the
        // end moves to 22 while AddSpeed keeps only the first 5.
        TimeForFishWei = Time.time + 10 + SceneUI.FishWeiTimeAdd;
        SceneUI.SmallVictorySound = true;
        if (!FishWeiP.activeSelf) {//没有的话加速
            FishWeiP.SetActive(true);
            Rolecontrol.AddSpeed += 5;//加上加速度
            FishWeiOn = true;
            print("加速开");
        }
        FishWeis = false;
    }

    //随机道具
    void RandomBox() {
        // Random.Range with int bounds excludes the max, so Num is 0 to 4, each with one chance in
        // five.
        int Num = Random.Range(0, 5);
        if (Num == 0) {
            BigCoins();
        }
        if (Num == 1) {
            Magnet = true;
        }
        if (Num == 2) {
            this.Shield();
        }
        if (Num == 3) {
            FlyItems = true;
        }
        if (Num == 4) {
            FishWeis = true;
        }

    }
    void BigCoins() {
        // Adds 10 to 99 coins, because the int max is exclusive.
        int Coin = Random.Range(10, 100);
        SceneUI.SceneCoin += Coin;
        SceneUI.BigCoinsSound = true;
    }

    bool 下一帧打开盾;

    void Shield() {
        // An active shield banks the pickup as an item; otherwise the shield opens on the next
        // Update.
        if (ShieldP.activeSelf) {
            Rolecontrol.AddGameIngItemNum("盾牌", 1);
            播放吃到道具音效("盾牌");
        }
        else
        {
            下一帧打开盾 = true;
        }
    }

    /// <summary>
    /// No timer is set; in this class the shield is hidden again only by the game-over branch of
    /// Update.
    /// </summary>
    void Open_Item_Shield() {
        ShieldP.SetActive(true);
        SceneUI.SmallVictorySound = true;
    }


    void Stone() {
        SceneUI.StoneSound = true;
    }

}
