/*
 * Builds a level's scene from serialized layout data. Awake picks the layout set for MainMenu's
 * game type and spawns that level's finish marker, the garage-chosen player car, signs, parked
 * cars, cones and skill objects. Start then shows the optional info panel and gives GameManager
 * the number of green skill objects, which is its target for ending a skill level.
 */
using UnityEngine;
[System.Serializable]
public class LevelDataObject {
    public string name = "level";
    /// <summary>
    /// Each enum member's numeric value indexes the matching prefab array of LevelData, so member
    /// order must match prefab order.
    /// </summary>
    public enum TrafficSignType { stopSign, trafficLightSign, pedestrianCrossingSign, crossRoadSign, queuesLikelySign, twoWayTrafficSign, roadClosedBothDirectionSign, speedLimit60Sign, directionRightSign, dangerSign };
    public enum LevelCarType { AudiRed, AudiGrey, HondaBlue, HondaWhite, RangeGrey, RangeBlue, FordBlack, FordWhite, GolfGrey, GolfBlue };
    public enum SkillObjectType { Red, Green };
    public bool isLevelInfo = false;
    public Sprite signSprite;
    public string levelInfoText = "";
    public Vector3 carPos;
    /// <summary>
    /// Rotations are yaw in degrees, applied about the Y axis when spawned.
    /// </summary>
    public float carRot;
    public Vector3 finishPos;
    public float finishRot;
    public Vector3[] conePos;
    [Header("Traffic Signs")]
    public TrafficSignType[] trafficSignType;
    public Vector3[] signPos;
    public float[] signRot;
    [Header("Level Cars")]
    public LevelCarType[] levelCarType;
    public Vector3[] levelCarPos;
    public float[] levelCarRot;
    [Header("Skill Object")]
    public SkillObjectType[] skillObjectType;
    public Vector3[] skillPos;
}
public class InstantiateCar : MonoBehaviour {
    public EVP.VehicleController[] cars;
    public EVP.VehicleController currentCar;
    public LevelData[] levelDatas;
    private LevelData levelData;
    int levelIndex, skillMinCount;
    Vector3 carPos, finishPos;
    Quaternion carRot, finishRot;

    void Awake() {
        // MainMenu.levelIndex counts from 1 and the layout array from 0, so level 1 reads element
        // 0.
        levelIndex = MainMenu.levelIndex - 1;
        // Driving skill levels get no finish object; any unlisted game type is handled as traffic
        // sign.
        switch (MainMenu.gameType) {
            case MainMenu.GameType.TrafficSign:
                levelData = levelDatas[0];
                finishPos = levelData.LevelDataObject[levelIndex].finishPos;
                finishRot = Quaternion.Euler(0, levelData.LevelDataObject[levelIndex].finishRot, 0);
                Instantiate(levelData.finishObject, finishPos, finishRot);
                break;
            case MainMenu.GameType.Parking:
                levelData = levelDatas[1];
                finishPos = levelData.LevelDataObject[levelIndex].finishPos;
                finishRot = Quaternion.Euler(0, levelData.LevelDataObject[levelIndex].finishRot, 0);
                Instantiate(levelData.finishObject, finishPos, finishRot);
                break;
            case MainMenu.GameType.DrivingSkill:
                levelData = levelDatas[2];
                break;
            default:
                levelData = levelDatas[0];
                finishPos = levelData.LevelDataObject[levelIndex].finishPos;
                finishRot = Quaternion.Euler(0, levelData.LevelDataObject[levelIndex].finishRot, 0);
                Instantiate(levelData.finishObject, finishPos, finishRot);
                break;
        }

        carPos = levelData.LevelDataObject[levelIndex].carPos;
        carRot = Quaternion.Euler(0, levelData.LevelDataObject[levelIndex].carRot, 0);
        // GameManager reads currentCar in OnEnable to get its Rigidbody, so it must be set before
        // then.
        currentCar = Instantiate(cars[GarageManager.unlockedCarIndex], carPos, carRot);

        if (levelData.LevelDataObject[levelIndex].trafficSignType.Length > 0) {
            for (int i = 0; i < levelData.LevelDataObject[levelIndex].trafficSignType.Length; i++) {
                Instantiate(levelData.signs[(int)levelData.LevelDataObject[levelIndex].trafficSignType[i]], levelData.LevelDataObject[levelIndex].signPos[i],
                    Quaternion.Euler(0, levelData.LevelDataObject[levelIndex].signRot[i], 0));
            }
            Debug.Log("Traffic Sign array is not 0");
        }
        if (levelData.LevelDataObject[levelIndex].levelCarType.Length > 0) {
            for (int i = 0; i < levelData.LevelDataObject[levelIndex].levelCarType.Length; i++) {
                Instantiate(levelData.cars[(int)levelData.LevelDataObject[levelIndex].levelCarType[i]], levelData.LevelDataObject[levelIndex].levelCarPos[i],
                    Quaternion.Euler(0, levelData.LevelDataObject[levelIndex].levelCarRot[i], 0));
            }
            Debug.Log("Level Car array is not 0");
        }
        if (levelData.LevelDataObject[levelIndex].conePos.Length > 0) {
            for (int i = 0; i < levelData.LevelDataObject[levelIndex].conePos.Length; i++) {
                Instantiate(levelData.cone, levelData.LevelDataObject[levelIndex].conePos[i], Quaternion.identity);
            }
            Debug.Log("cone array is not 0");
        }
        if (levelData.LevelDataObject[levelIndex].skillObjectType.Length > 0) {
            for (int i = 0; i < levelData.LevelDataObject[levelIndex].skillObjectType.Length; i++) {
                Instantiate(levelData.skills[(int)levelData.LevelDataObject[levelIndex].skillObjectType[i]], levelData.LevelDataObject[levelIndex].skillPos[i], Quaternion.identity);
            }
            Debug.Log("skill array is not 0");
        }
    }

    /// <summary>
    /// Start runs after the scene's Awake and OnEnable calls, so GameManager.instance is set by
    /// now.
    /// </summary>
    private void Start() {
        if (levelData.LevelDataObject[levelIndex].isLevelInfo && MainMenu.showLevelInfo) {
            ControlButton.instance.signImage.sprite = levelData.LevelDataObject[levelIndex].signSprite;
            ControlButton.instance.levelInfoText.text = levelData.LevelDataObject[levelIndex].levelInfoText;
            ControlButton.instance.control.SetActive(false);
            ControlButton.instance.levelInfo.SetActive(true);
        }
        // For types {Green, Red, Green} the target is 2; with no skill objects, GameManager keeps
        // its own skillMinCount.
        if (levelData.LevelDataObject[levelIndex].skillObjectType.Length > 0) {
            for (int i = 0; i < levelData.LevelDataObject[levelIndex].skillObjectType.Length; i++) {
                if (levelData.LevelDataObject[levelIndex].skillObjectType[i] == LevelDataObject.SkillObjectType.Green) {
                    skillMinCount++;
                }
            }
            GameManager.instance.skillMinCount = skillMinCount;
        }
    }

    /// <summary>
    /// Clearing the static flag stops Start from showing the panel again while it stays false.
    /// </summary>
    public void InstructionOK() {
        if (levelData.LevelDataObject[levelIndex].isLevelInfo) {
            ControlButton.instance.control.SetActive(true);
            ControlButton.instance.levelInfo.SetActive(false);
            MainMenu.showLevelInfo = false;
        }
    }
}
