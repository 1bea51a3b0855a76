using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, as they do in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh save folder, at the game's first start, and leaves its scene.
/// </summary>
public abstract class SceneTest : IDisposable {
    protected SceneTest() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        MainMenu.lockTrafficSign = MainMenu.lockParking = MainMenu.lockDrivingSkill = 0;
        MainMenu.isRemovedAds = false;
        MainMenu.showLevelInfo = true;
        GarageManager.playerCoin = GarageManager.unlockedCarIndex = 0;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.acceleration = Vector3.zero;
    }

    public void Dispose() {
        Host.LoadScene();
    }

    protected static GameManager Game => GameManager.instance;

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>()[0];

    /// <summary>
    /// Leaves the scene and reads the settings file back as the main menu does.
    /// </summary>
    protected static (int coins, int trafficSign, int parking, int drivingSkill) Saved() {
        Host.LoadScene();
        new GameObject("MainMenu").AddComponent<MainMenu>();
        Host.LoadScene();
        return (GarageManager.playerCoin, MainMenu.lockTrafficSign, MainMenu.lockParking, MainMenu.lockDrivingSkill);
    }
}
