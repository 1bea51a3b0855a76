/*
 * Holds the game's shared settings in static fields and moves them to and from one binary settings
 * file under persistentDataPath: enabling a MainMenu loads the file into the statics, and
 * disabling it writes them back. GarageManager's coins and chosen car travel in the same file, so
 * a MainMenu alive across a scene carries the garage's changes into the next load.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public enum GameType { TrafficSign, Parking, DrivingSkill };
    public static GameType gameType;
    // 1-based, set by the level menu.
    public static int levelIndex;
    public static int lockTrafficSign, lockParking, lockDrivingSkill, controlIndex;
    public static bool soundSetting, isRemovedAds;
    public static bool showLevelInfo = true;

    /// <summary>
    /// Reads the settings GameManager saved, so coins and progress reach the menus and the garage.
    /// </summary>
    void OnEnable() {
        Load();
    }

    /// <summary>
    /// Writes back what the menus changed, the garage's coins and chosen car among them.
    /// </summary>
    void OnDisable() {
        Save();
    }

    private void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing file, so each save rewrites all eight fields from the
        // statics.
        FileStream file = File.Create(Application.persistentDataPath + "//73657474696e6773.sv");
        SettingsData data = new SettingsData();
        data.playerCoin = GarageManager.playerCoin;
        data.controlIndex = controlIndex;
        data.currentCar = GarageManager.unlockedCarIndex;
        data.soundSetting = soundSetting;
        data.isRemovedAds = isRemovedAds;
        data.lockTrafficSign = lockTrafficSign;
        data.lockParking = lockParking;
        data.lockDrivingSkill = lockDrivingSkill;
        bf.Serialize(file, data);
        file.Close();
    }

    private void Load() {
        try {
            if (File.Exists(Application.persistentDataPath + "//73657474696e6773.sv")) {
                BinaryFormatter bf = new BinaryFormatter();
                // Deserialize resolves the stored type through GameManager's binder.
                bf.Binder = new GameManager.SettingsDataBinder();
                using FileStream file = File.Open(Application.persistentDataPath + "//73657474696e6773.sv", FileMode.Open);
                // Any failure comes in the open, Deserialize or cast, before the first assignment,
                // so the statics keep their earlier values; a missing file does the same.
                SettingsData data = (SettingsData)bf.Deserialize(file);
                soundSetting = data.soundSetting;
                controlIndex = data.controlIndex;
                GarageManager.unlockedCarIndex = data.currentCar;
                GarageManager.playerCoin = data.playerCoin;
                isRemovedAds = data.isRemovedAds;
                lockParking = data.lockParking;
                lockTrafficSign = data.lockTrafficSign;
                lockDrivingSkill = data.lockDrivingSkill;
            }
        }
        catch (Exception) {
            //no data
        }
    }
}
