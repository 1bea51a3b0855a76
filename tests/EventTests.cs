/*
 * Drives level scenes through their gameplay events and checks what appears on screen. Crashes and
 * broken rules open the first menu with a message, a real stop clears the stop-sign triggers, a
 * rewarded video doubles the payout, tilt steers the wheel, and trigger and animation scripts act
 * on the player or over time. Each test loads a level with Scenes.Game, advances frames or fires
 * trigger entries and hits, then reads GameManager's menus and texts.
 */
using UnityEngine;
using Xunit;
using static MainMenu.GameType;

public class EventTests : SceneTest {
    [Fact]
    public void HittingATrafficCarCrashes() {
        Scenes.Game(TrafficSign, 1);
        Scenes.Frames(1);
        // Hitting the finish-tagged object first shows that not every hit is a crash: menu 0 stays
        // closed until the traffic car is hit.
        Scenes.Hit(GameObject.FindGameObjectWithTag("finish"));
        Scenes.Frames(1);
        Assert.False(Game.menus[0].activeSelf);
        Scenes.Hit(GameObject.FindGameObjectWithTag("TrafficCar"));
        Scenes.Frames(1);
        Assert.True(Game.menus[0].activeSelf);
        Assert.Equal("Crashed !", Game.gameOverText.text);
    }

    [Fact]
    public void DrivingThroughTheStopSignBreaksTheRules() {
        Scenes.Game(TrafficSign, 1);
        // The car moves at 10 along z when it enters the stop zone and keeps moving for the eight
        // frames, so reaching LevelFail counts as running the sign.
        Scenes.Car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Scenes.Frames(1);
        Scenes.Enter(Find<CheckStop>());
        Scenes.Frames(8);
        Scenes.Enter(Find<LevelFail>());
        Scenes.Frames(1);
        Assert.True(Game.menus[0].activeSelf);
        Assert.Equal("Follow traffic rules !", Game.gameOverText.text);
    }

    [Fact]
    public void StoppingAtTheStopSignRemovesItsMarkerAndTheLevelFinishes() {
        Scenes.Game(TrafficSign, 1);
        Rigidbody car = Scenes.Car.GetComponent<Rigidbody>();
        car.velocity = new Vector3(0, 0, 10);
        Scenes.Frames(1);
        CheckStop zone = Find<CheckStop>();
        LevelFail fail = Find<LevelFail>();
        Scenes.Enter(zone);
        Scenes.Frames(8);
        Assert.False(zone == null);
        // After eight frames in the zone both objects still exist; at a speed of 0.03 the car
        // counts as stopped within one frame, and Unity's == null then reports the zone and the
        // fail trigger as destroyed.
        car.velocity = new Vector3(0, 0, 0.03f);
        Scenes.Frames(1);
        Assert.True(zone == null && fail == null);
        Scenes.Drive();
        Assert.True(Game.menus[1].activeSelf);
    }

    [Fact]
    public void RewardedVideoDoublesTheTotalAndAddsItToTheCoins() {
        Scenes.Game(Parking, 1);
        Scenes.Drive();
        GameObject button = Find<RewardedAd>().gameObject;
        // Parking level 1 pays 1000 + 97 = 1097, and the video doubles it to 2194; the saved coins
        // also end at 2194.
        Game.ShowRewardedVideo(button);
        Assert.False(button.activeSelf);
        Assert.Equal("2194", Game.totalText.text);
        Assert.Equal(2194, Saved().coins);
    }

    [Fact]
    public void RewardedButtonHidesOfflineOrWithAdsRemoved() {
        Scenes.Game(Parking, 1);
        Scenes.Frames(1);
        Assert.True(Find<RewardedAd>().gameObject.activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        Scenes.Game(Parking, 1);
        Scenes.Frames(1);
        // Offline, no RewardedAd component is left in the scene at all, so the button is not
        // merely hidden.
        Assert.Empty(Object.FindObjectsOfType<RewardedAd>());
        Host.LoadScene();
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        MainMenu.isRemovedAds = true;
        Scenes.Game(Parking, 1);
        Scenes.Frames(1);
        Assert.Empty(Object.FindObjectsOfType<RewardedAd>());
    }

    [Fact]
    public void TiltSteersThroughALowPassFilter() {
        Scenes.Game(Parking, 1);
        Scenes.Frames(1);
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Scenes.Frames(1);
        // A 0.1 tilt sets a target wheel angle of -50. After one frame the filtered angle has
        // covered a thirtieth of the way, -50/30, and after 600 more frames it has settled on -50
        // to three decimals.
        Assert.Equal(-50f / 30, Steering.wheelAngle, 3);
        Scenes.Frames(600);
        Assert.Equal(-50f, Steering.wheelAngle, 3);
    }

    [Fact]
    public void ActivateTriggerSwitchesItsTargetOnForThePlayerOnly() {
        Scenes.Game(Parking, 1);
        Scenes.Frames(1);
        ActivateTrigger zone = Find<ActivateTrigger>();
        // SendMessage makes a collider on a non-player object named Ball enter the zone, and the
        // target must stay off.
        zone.gameObject.SendMessage("OnTriggerEnter", new GameObject("Ball").AddComponent<Collider>());
        Assert.False(zone.trigger.activeSelf);
        // Entering a trigger with no target assigned must not throw, because the test goes on to
        // use the real zone.
        Scenes.Enter(new GameObject("Unassigned").AddComponent<ActivateTrigger>());
        Scenes.Enter(zone);
        Assert.True(zone.trigger.activeSelf);
    }

    [Fact]
    public void PickupsTurnAndTheButtonPulsesInLoops() {
        Scenes.Game(DrivingSkill, 1);
        Transform pickup = Find<TriggerGreenSkill>().transform;
        Transform button = Find<UIAnim>().transform;
        // After the start frame plus 16 frames the pickup has turned 22.5 degrees. The 336 frames
        // in all give 472.5, which reads back as 112.5 once the angle wraps past 360.
        Scenes.Frames(1 + 16);
        Assert.Equal(22.5f, pickup.eulerAngles.y, 3);
        Assert.Equal(1.025f, button.localScale.x, 3);
        Scenes.Frames(5 * 64);
        Assert.Equal(112.5f, pickup.eulerAngles.y, 3);
        Assert.Equal(1.075f, button.localScale.x, 3);
    }
}
