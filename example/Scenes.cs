// The engine's part: builds the game and garage scenes in code, as their scene files and the inspector would, and
// moves the car as physics would. Objects are built inactive, their fields set, then activated.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Each mode's LevelData repeats one layout this many times, and Program accepts levels 1 to
    /// this value.
    /// </summary>
    public const int Levels = 3;
    /// <summary>
    /// Shared by the game's car prefabs and the garage's showroom cars and slots, so index i names
    /// the same car in both scenes.
    /// </summary>
    static readonly string[] CarNames = { "car0", "car1", "car2" };

    /// <summary>
    /// Reaches the car that InstantiateCar placed through GameManager's static instance, so it
    /// serves only once Game has built and activated the scene.
    /// </summary>
    public static GameObject Car => GameManager.instance.instantiateCar.currentCar.gameObject;

    /// <summary>
    /// The game scene, entered from the level menu with the mode and the 1-based level.
    /// </summary>
    public static void Game(MainMenu.GameType mode, int level) {
        // Destroys the previous scene's root objects, and with them their children, and resets
        // timeSinceLevelLoad before anything new is built.
        Host.LoadScene();
        MainMenu.gameType = mode;
        MainMenu.levelIndex = level;

        GameObject stopSign = Prefab("StopSign", "Untagged");
        Child<CheckStop>("CheckStop", stopSign);
        Child<LevelFail>("LevelFail", stopSign);
        GameObject finish = Prefab("Finish", "finish");
        Child<TriggerArrow>("TriggerArrow", finish);
        Child<TriggerFront>("TriggerFront", finish);
        Child<TriggerBack>("TriggerBack", finish);
        GameObject green = Prefab("Green", "Untagged");
        green.AddComponent<TriggerGreenSkill>();
        green.AddComponent<Rotate>();
        GameObject red = Prefab("Red", "Untagged");
        red.AddComponent<TriggerRedSkill>();
        red.AddComponent<Rotate>();

        // The sign layout puts one stop sign at z 30, halfway to a finish at z 60; the parking
        // finish sits off to the side at x 10, and the skill layout adds three pickups, the middle
        // one red.
        LevelDataObject signLevel = Level(new Vector3(0, 0, 60));
        signLevel.isLevelInfo = true;
        signLevel.signSprite = new Sprite { name = "StopSign" };
        signLevel.levelInfoText = "Stop at the stop sign";
        signLevel.trafficSignType = new[] { LevelDataObject.TrafficSignType.stopSign };
        signLevel.signPos = new[] { new Vector3(0, 0, 30) };
        signLevel.signRot = new[] { 0f };
        LevelDataObject parkingLevel = Level(new Vector3(10, 0, 20));
        LevelDataObject skillLevel = Level(Vector3.zero);
        skillLevel.skillObjectType = new[] { LevelDataObject.SkillObjectType.Green, LevelDataObject.SkillObjectType.Red, LevelDataObject.SkillObjectType.Green };
        skillLevel.skillPos = new[] { new Vector3(0, 0, 10), new Vector3(3, 0, 15), new Vector3(0, 0, 20) };

        GameObject control = new GameObject("Control");
        GameObject levelInfo = new GameObject("LevelInfo");
        levelInfo.SetActive(false);
        ControlButton controlButton = Inactive<ControlButton>("ControlButton");
        controlButton.control = control;
        controlButton.levelInfo = levelInfo;
        controlButton.signImage = new GameObject("SignImage").AddComponent<Image>();
        controlButton.levelInfoText = Text("LevelInfoText");
        controlButton.gameObject.SetActive(true);

        InstantiateCar instantiateCar = Inactive<InstantiateCar>("InstantiateCar");
        instantiateCar.cars = CarNames.Select(CarPrefab).ToArray();
        // Listed in the order of MainMenu.GameType: TrafficSign, Parking, DrivingSkill.
        instantiateCar.levelDatas = new[] { signLevel, parkingLevel, skillLevel }.Select(layout => {
            LevelData data = ScriptableObject.CreateInstance<LevelData>();
            // Repeat gives every level of a mode the same layout.
            data.LevelDataObject = Enumerable.Repeat(layout, Levels).ToArray();
            data.finishObject = finish;
            // The cone and traffic-car prefabs are made anew for each mode, while the stop sign,
            // finish and pickup prefabs are shared by all three.
            data.cone = Prefab("Cone", "engel");
            data.signs = new[] { stopSign };
            data.cars = new[] { Prefab("TrafficCar", "TrafficCar") };
            data.skills = new[] { red, green };
            return data;
        }).ToArray();
        instantiateCar.gameObject.SetActive(true);

        GameManager gameManager = Inactive<GameManager>("GameManager");
        gameManager.instantiateCar = instantiateCar;
        gameManager.menus = new[] { new GameObject("LevelFailed"), new GameObject("LevelComplete"), new GameObject("SkillComplete") };
        // All three menus start hidden; Program reads which one became active to report how the
        // level ended.
        foreach (GameObject menu in gameManager.menus) menu.SetActive(false);
        gameManager.gameOverText = Text("GameOver");
        gameManager.levelBonusText = Text("LevelBonus");
        gameManager.timeBonusText = Text("TimeBonus");
        gameManager.totalText = Text("Total");
        gameManager.levelBonusText2 = Text("LevelBonus2");
        gameManager.greenText = Text("Green");
        gameManager.redText = Text("Red");
        gameManager.totalText2 = Text("Total2");
        gameManager.gameObject.SetActive(true);

        new GameObject("Arrow").AddComponent<Arrow>();
        GameObject rewardedAd = new GameObject("RewardedAd");
        rewardedAd.AddComponent<RectTransform>();
        rewardedAd.AddComponent<RewardedAd>();
        rewardedAd.AddComponent<UIAnim>();
        GameObject traffic = new GameObject("Traffic");
        traffic.SetActive(false);
        new GameObject("ActivateTrigger").AddComponent<ActivateTrigger>().trigger = traffic;
    }

    /// <summary>
    /// Base for every layout: two cones either side of the road at z 10, one traffic car at (6, 0,
    /// 25) turned 180 degrees, and empty sign and skill arrays so those lists are never null.
    /// </summary>
    static LevelDataObject Level(Vector3 finishPos) {
        return new LevelDataObject {
            finishPos = finishPos,
            conePos = new[] { new Vector3(-3, 0, 10), new Vector3(3, 0, 10) },
            trafficSignType = new LevelDataObject.TrafficSignType[0],
            levelCarType = new[] { LevelDataObject.LevelCarType.AudiRed },
            levelCarPos = new[] { new Vector3(6, 0, 25) },
            levelCarRot = new[] { 180f },
            skillObjectType = new LevelDataObject.SkillObjectType[0],
        };
    }

    /// <summary>
    /// Drive sets velocity on the Rigidbody, and Enter passes the Collider to triggers; the
    /// VehicleController is returned because InstantiateCar.cars holds that type.
    /// </summary>
    static EVP.VehicleController CarPrefab(string name) {
        GameObject car = Prefab(name, "Player");
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<CarCollision>();
        car.AddComponent<Tilt>();
        return car.AddComponent<EVP.VehicleController>();
    }

    /// <summary>
    /// Drives the level as physics would: stopping at each stop sign, over every green pickup, through the
    /// arrow trigger into both finish triggers, then to a stop. What a stop removes is not entered.
    /// </summary>
    public static void Drive() {
        Rigidbody car = Car.GetComponent<Rigidbody>();
        // This is 10 units per second along z, and each Frames(64) is one second at the default
        // step of 1/64 s.
        car.velocity = new Vector3(0, 0, 10);
        Frames(64);
        // FindObjectsOfType sees only active objects, so zones inside the inactive prefab are
        // skipped and only zones on active objects are entered.
        foreach (CheckStop zone in Object.FindObjectsOfType<CheckStop>()) {
            Enter(zone);
            // The car waits a full second at rest inside each stop zone before driving on.
            car.velocity = Vector3.zero;
            Frames(64);
            car.velocity = new Vector3(0, 0, 10);
        }
        foreach (LevelFail zone in Object.FindObjectsOfType<LevelFail>()) Enter(zone);
        // Only green pickups are entered, so red ones are driven past; a second passes before each
        // green one.
        foreach (TriggerGreenSkill pickup in Object.FindObjectsOfType<TriggerGreenSkill>()) {
            Frames(64);
            Enter(pickup);
        }
        Frames(64);
        // The arrow, front and back triggers are entered in that order within one frame, with no
        // step between them.
        foreach (Component zone in Object.FindObjectsOfType<TriggerArrow>().Concat<Component>(Object.FindObjectsOfType<TriggerFront>()).Concat(Object.FindObjectsOfType<TriggerBack>())) Enter(zone);
        car.velocity = Vector3.zero;
        Frames(64);
    }

    public static void Enter(Component zone) {
        // Calls OnTriggerEnter(Collider) on each active behaviour of the zone's object with the
        // car's Collider, as the physics engine does on overlap.
        zone.gameObject.SendMessage("OnTriggerEnter", Car.GetComponent<Collider>());
    }

    public static void Hit(GameObject obstacle) {
        Car.SendMessage("OnCollisionEnter", new Collision(obstacle));
    }

    public static void Frames(int count) {
        for (int i = 0; i < count; i++) Host.Step();
    }

    /// <summary>
    /// The garage scene: the main menu, three cars in a turning showroom, the first one unlocked.
    /// </summary>
    public static GarageManager Garage() {
        Host.LoadScene();
        // MainMenu is active from the start, so its OnEnable loads the saved coins and locks
        // before GarageManager wakes at SetActive(true) below.
        new GameObject("MainMenu").AddComponent<MainMenu>();
        GameObject showroom = new GameObject("Showroom");
        GarageManager garage = Inactive<GarageManager>("GarageManager");
        garage.gameObject.AddComponent<AudioSource>();
        garage.cars = CarNames.Select(name => {
            GameObject car = new GameObject(name);
            // Parented to the showroom, so GarageRotator turning the showroom turns every car with
            // it.
            car.transform.parent = showroom.transform;
            return car;
        }).ToArray();
        garage.carData = ScriptableObject.CreateInstance<CarData>();
        garage.carData.carDataSlots = new[] {
            new CarDataSlots { carName = CarNames[0], isCarUnlocked = true },
            new CarDataSlots { carName = CarNames[1], carPrice = 1000 },
            new CarDataSlots { carName = CarNames[2], carPrice = 15000 },
        };
        garage.lockedCarsPanel = new GameObject("LockedCarsPanel");
        garage.buyCarPanel = new GameObject("BuyCarPanel");
        garage.buyCarPanel.SetActive(false);
        // The mode locks start as live objects; Program reports a mode open once its lock field
        // compares equal to null.
        garage.parkingModeLock = new GameObject("ParkingModeLock");
        garage.drivingSkillModeLock = new GameObject("DrivingSkillModeLock");
        garage.carPriceText = Text("CarPrice");
        garage.playerCoinText = Text("PlayerCoin");
        garage.playerCointText2 = Text("PlayerCoin2");
        garage.buttonClick = new AudioClip { name = "Click" };
        garage.gameObject.SetActive(true);
        new GameObject("GarageRotator").AddComponent<GarageRotator>().objectToRotate = showroom.transform;
        return garage;
    }

    // A prefab is an inactive root that Instantiate clones.
    static GameObject Prefab(string name, string tag) {
        // Inactive, so no component on it or its children wakes; Instantiate activates its clone
        // instead.
        GameObject prefab = new GameObject(name) { tag = tag };
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// The child itself is active, but under an inactive prefab it stays asleep until a clone is
    /// placed.
    /// </summary>
    static void Child<T>(string name, GameObject parent) where T : Component, new() {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.AddComponent<T>();
    }

    /// <summary>
    /// Adding to an inactive object holds back Awake and OnEnable until the caller has filled the
    /// fields and calls SetActive(true).
    /// </summary>
    static T Inactive<T>(string name) where T : Component, new() {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static Text Text(string name) => new GameObject(name).AddComponent<Text>();
}
