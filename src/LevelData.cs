using UnityEngine;

/// <summary>
/// One game mode's levels and the prefabs they place; signs, cars and skills are indexed by the
/// enums of LevelDataObject.
/// </summary>
[CreateAssetMenu(fileName = "LevelData", menuName = "LevelData")]
public class LevelData : ScriptableObject {

    public LevelDataObject[] LevelDataObject;
    public GameObject finishObject, cone;
    public GameObject[] signs, cars, skills;
}
