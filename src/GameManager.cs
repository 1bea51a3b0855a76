using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class GameManager : MonoBehaviour {
    public static GameManager instance;
    public GameObject[] menus;
    public InstantiateCar instantiateCar;
    public Text gameOverText, levelBonusText, timeBonusText, totalText, levelBonusText2, greenText, redText, totalText2;
    private delegate void LevelFinishType();
    private LevelFinishType levelFinishType;
    [HideInInspector]
    public Rigidbody carRigidbody;
    private int playerCoin;
    [HideInInspector]
    public bool isLevelFinished;
    private float timeSinceLevelLoad;
    private int timeBonus, levelBonus, collectedRed, collectedGreen, totalCoin;
    public static bool isCarHit, isLevelFailed;
    public static int redObjects, greenObjects;
    public int skillMinCount;
    private int currentLevelData;
    private bool showOnce;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private int randomNumber;
    private bool rewardBasedEventHandlersSet;

    void OnEnable() {
        if (instance == null) {
            instance = this;
        }
        isLevelFailed = false;
        isLevelFinished = false;
        carRigidbody = instantiateCar.currentCar.GetComponent<Rigidbody>();
        showOnce = true;
        isCarHit = false;

        if (MainMenu.gameType == MainMenu.GameType.TrafficSign) {
            levelFinishType += LevelFinishTrafficSign;
        }
        else if (MainMenu.gameType == MainMenu.GameType.Parking) {
            levelFinishType += LevelFinishPark;
        }
        else {
            levelFinishType += LevelFinishSkill;
        }
        Load();
    }

    private void OnDisable() {
        if (MainMenu.gameType == MainMenu.GameType.TrafficSign) {
            levelFinishType -= LevelFinishTrafficSign;
        }
        else if (MainMenu.gameType == MainMenu.GameType.Parking) {
            levelFinishType -= LevelFinishPark;
        }
        else {
            levelFinishType -= LevelFinishSkill;
        }
        if (!MainMenu.isRemovedAds)
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    void OnDestroy() {
        if (interstitial != null)
            interstitial.Destroy();
    }

    void Start() {
        redObjects = 0;
        greenObjects = 0;
        if (!MainMenu.isRemovedAds) {
            randomNumber = UnityEngine.Random.Range(0, 4);
            if (randomNumber == 2)
                RequestInterstitial();
            RequestRewardBasedVideo();
            if (!rewardBasedEventHandlersSet) {
                rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
                rewardBasedEventHandlersSet = true;
            }
        }
    }

    void Update() {
        if (showOnce) {
            levelFinishType();
            GameOver();
        }
    }

    void LevelFinishTrafficSign() {
        if (carRigidbody.velocity.magnitude < 0.01f && TriggerFront.isColliding && TriggerBack.isColliding) {
            menus[1].SetActive(true);
            ControlButton.instance.Reset();
            showOnce = false;
            isLevelFinished = true;
            if (MainMenu.levelIndex > MainMenu.lockTrafficSign)
                levelBonus = 1000;
            else
                levelBonus = 0;
            if (Time.timeSinceLevelLoad < 100)
                timeBonus = (int)(100 - Time.timeSinceLevelLoad);
            else
                timeBonus = 0;
            totalCoin = levelBonus + timeBonus;
            if (MainMenu.isRemovedAds)
                totalCoin *= 2;
            playerCoin += totalCoin;
            levelBonusText.text = levelBonus.ToString();
            timeBonusText.text = timeBonus.ToString();
            totalText.text = totalCoin.ToString();
            Save();
        }
    }

    void LevelFinishPark() {
        if (carRigidbody.velocity.magnitude < 0.01f && TriggerFront.isColliding && TriggerBack.isColliding) {
            menus[1].SetActive(true);
            ControlButton.instance.Reset();
            showOnce = false;
            isLevelFinished = true;
            if (MainMenu.levelIndex > MainMenu.lockParking)
                levelBonus = 1000;
            else
                levelBonus = 0;
            if (Time.timeSinceLevelLoad < 100)
                timeBonus = (int)(100 - Time.timeSinceLevelLoad);
            else
                timeBonus = 0;
            totalCoin = levelBonus + timeBonus;
            if (MainMenu.isRemovedAds)
                totalCoin *= 2;
            playerCoin += totalCoin;
            levelBonusText.text = levelBonus.ToString();
            timeBonusText.text = timeBonus.ToString();
            totalText.text = totalCoin.ToString();
            Save();
        }
    }

    void LevelFinishSkill() {
        if (greenObjects == skillMinCount)

        {
            menus[2].SetActive(true);
            ControlButton.instance.Reset();
            showOnce = false;
            isLevelFinished = true;
            if (MainMenu.levelIndex > MainMenu.lockDrivingSkill)
                levelBonus = 1000;
            else
                levelBonus = 0;
            totalCoin = levelBonus + (greenObjects - redObjects) * 10;
            if (MainMenu.isRemovedAds)
                totalCoin *= 2;
            playerCoin += totalCoin;
            levelBonusText2.text = levelBonus.ToString();
            greenText.text = greenObjects.ToString();
            redText.text = "-" + redObjects;
            totalText2.text = totalCoin.ToString();
            Save();
        }
    }

    void GameOver() {
        if (isCarHit || isLevelFailed) {
            menus[0].SetActive(true);
            ControlButton.instance.Reset();
            showOnce = false;
            if (isCarHit)
                gameOverText.text = "Crashed !";
            else
                gameOverText.text = "Follow traffic rules !";
            if (!MainMenu.isRemovedAds)
                if (interstitial != null && interstitial.IsLoaded() && randomNumber == 2)
                    interstitial.Show();
        }
    }

    public void ShowRewardedVideo(GameObject thisObject) {
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
            thisObject.SetActive(false);
        }
    }

    void RequestInterstitial() {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
#endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    void RequestRewardBasedVideo() {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";
#else
        string adUnitId = "YOUR_IOS_REWARDED_AD_UNIT_ID";
#endif

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        totalText.text = (totalCoin * 2).ToString();
        totalText2.text = (totalCoin * 2).ToString();
        playerCoin += totalCoin;
        Save();
    }

    private void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "//73657474696e6773.sv");
        SettingsData data = new SettingsData();
        data.playerCoin = playerCoin;
        data.controlIndex = MainMenu.controlIndex;
        data.currentCar = GarageManager.unlockedCarIndex;
        data.soundSetting = MainMenu.soundSetting;
        data.isRemovedAds = MainMenu.isRemovedAds;
        if (MainMenu.gameType == MainMenu.GameType.TrafficSign) {
            if (MainMenu.levelIndex > MainMenu.lockTrafficSign) {
                data.lockTrafficSign = MainMenu.levelIndex;
                data.lockParking = MainMenu.lockParking; data.lockDrivingSkill = MainMenu.lockDrivingSkill;
            }
            else {
                data.lockTrafficSign = MainMenu.lockTrafficSign;
                data.lockParking = MainMenu.lockParking; data.lockDrivingSkill = MainMenu.lockDrivingSkill;
            }
        }
        else if (MainMenu.gameType == MainMenu.GameType.Parking) {
            if (MainMenu.levelIndex > MainMenu.lockParking) {
                data.lockParking = MainMenu.levelIndex;
                data.lockTrafficSign = MainMenu.lockTrafficSign;
                data.lockDrivingSkill = MainMenu.lockDrivingSkill;
            }
            else {
                data.lockParking = MainMenu.lockParking;
                data.lockTrafficSign = MainMenu.lockTrafficSign;
                data.lockDrivingSkill = MainMenu.lockDrivingSkill;
            }
        }
        else {
            if (MainMenu.levelIndex > MainMenu.lockDrivingSkill) {
                data.lockDrivingSkill = MainMenu.levelIndex;
                data.lockTrafficSign = MainMenu.lockTrafficSign;
                data.lockParking = MainMenu.lockParking;
            }
            else {
                data.lockDrivingSkill = MainMenu.lockDrivingSkill;
                data.lockTrafficSign = MainMenu.lockTrafficSign;
                data.lockParking = MainMenu.lockParking;
            }
        }

        bf.Serialize(file, data);
        file.Close();
    }

    private void Load() {
        try {
            //if file is exist
            if (File.Exists(Application.persistentDataPath + "//73657474696e6773.sv")) {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SettingsDataBinder();
                using FileStream file = File.Open(Application.persistentDataPath + "//73657474696e6773.sv", FileMode.Open); //assing it to filestream
                SettingsData data = (SettingsData)bf.Deserialize(file); //deserialize it because its binary file
                file.Close();
                MainMenu.soundSetting = data.soundSetting;
                MainMenu.controlIndex = data.controlIndex;
                GarageManager.unlockedCarIndex = data.currentCar;
                playerCoin = data.playerCoin;
                MainMenu.isRemovedAds = data.isRemovedAds;
                MainMenu.lockParking = data.lockParking;
                MainMenu.lockTrafficSign = data.lockTrafficSign;
                MainMenu.lockDrivingSkill = data.lockDrivingSkill;
            }
        }
        catch (Exception) {
            //no data
        }
    }

    internal sealed class SettingsDataBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = typeof(SettingsData).Assembly.GetType(typeName);
            if (type == null)
                throw new SerializationException("Unexpected type in save file: " + typeName);
            return type;
        }
    }
}
