/// <summary>
/// The settings file written by GameManager and MainMenu.
/// </summary>
[System.Serializable]
public class SettingsData {
    public int playerCoin, controlIndex, currentCar, lockTrafficSign, lockParking, lockDrivingSkill;
    public bool soundSetting, isRemovedAds;
}
