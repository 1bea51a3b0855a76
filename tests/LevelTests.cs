/*
 * Plays levels to the end and checks the result menus, the bonuses and what gets saved. The tests
 * cover coins, per-mode level locks, the chosen car, the driving-skill pickup counts, the guide
 * arrow, the first-level info panel, replays, the time limit on the bonus, removed ads and a
 * settings file of the wrong type. Saved values are read back through a fresh main menu, not from
 * the scene's own statics.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using static MainMenu.GameType;

public class LevelTests : SceneTest {
    /// <summary>
    /// Finishing TrafficSign level 1 gives a time bonus of 96 and raises only the traffic-sign
    /// lock, to 1. Parking level 2 gives 97 and sets the parking lock to 2. Each total is 1000 plus
    /// the time bonus and is saved as the coins.
    /// </summary>
    [Theory]
    [InlineData(TrafficSign, 1, "96", 1, 0)]
    [InlineData(Parking, 2, "97", 0, 2)]
    public void FinishOpensTheMenuWithBonusesAndSavesCoinsAndLock(MainMenu.GameType mode, int level, string timeBonus, int trafficSignLock, int parkingLock) {
        // With car index 2 chosen, the level spawns the object named car2.
        GarageManager.unlockedCarIndex = 2;
        Scenes.Game(mode, level);
        Assert.Equal("car2", Scenes.Car.name);
        Scenes.Drive();
        Assert.True(Game.menus[1].activeSelf);
        Assert.Equal(("1000", timeBonus), (Game.levelBonusText.text, Game.timeBonusText.text));
        int total = 1000 + int.Parse(timeBonus);
        Assert.Equal(total.ToString(), Game.totalText.text);
        Assert.Equal((total, trafficSignLock, parkingLock, 0), Saved());
    }

    [Fact]
    public void SkillLevelCountsEachPickupOnceAndEndsOnTheLastGreen() {
        Scenes.Game(DrivingSkill, 1);
        Scenes.Frames(1);
        // In skill levels the guide arrow is hidden from the first frame.
        Assert.False(Arrow.instance.gameObject.activeSelf);
        TriggerRedSkill red = Find<TriggerRedSkill>();
        // The same red pickup entered twice counts only once, shown as -1. The green entered plus
        // the last green reached at the finish make 2. Level bonus 1000 with these counts comes to
        // 1010, which is saved with the driving-skill lock at 1.
        Scenes.Enter(red);
        Scenes.Enter(red);
        Scenes.Enter(Find<TriggerGreenSkill>());
        Scenes.Frames(1);
        Assert.False(Game.menus[2].activeSelf);
        Scenes.Drive();
        Assert.True(Game.menus[2].activeSelf);
        Assert.Equal(("1000", "2", "-1", "1010"), (Game.levelBonusText2.text, Game.greenText.text, Game.redText.text, Game.totalText2.text));
        Assert.Equal((1010, 0, 0, 1), Saved());
    }

    [Fact]
    public void ArrowTurnsToTheFinishAndGoesAtItsTrigger() {
        Scenes.Game(TrafficSign, 1);
        Arrow arrow = Arrow.instance;
        arrow.transform.position = new Vector3(60, 5, 0);
        Scenes.Frames(1);
        Assert.Equal(10, arrow.transform.eulerAngles.x, 3);
        Assert.Equal(315, arrow.transform.eulerAngles.y, 3);
        // A second Arrow destroys itself and leaves the first as the instance.
        Arrow second = new GameObject("Arrow").AddComponent<Arrow>();
        Assert.True(second == null && Arrow.instance == arrow);
        // Reaching the arrow's trigger destroys the arrow.
        Scenes.Enter(Find<TriggerArrow>());
        Assert.True(arrow == null);
    }

    [Fact]
    public void LevelInfoShowsUntilDismissedAndNotOnLaterLevels() {
        Scenes.Game(TrafficSign, 1);
        Scenes.Frames(1);
        ControlButton controls = ControlButton.instance;
        Assert.True(controls.levelInfo.activeSelf && !controls.control.activeSelf);
        Assert.Equal(("StopSign", "Stop at the stop sign"), (controls.signImage.sprite.name, controls.levelInfoText.text));
        // InstructionOK hides the info and shows the controls; on level 2 the info never appears.
        Game.instantiateCar.InstructionOK();
        Assert.True(!controls.levelInfo.activeSelf && controls.control.activeSelf);
        Scenes.Game(TrafficSign, 2);
        Scenes.Frames(1);
        Assert.False(ControlButton.instance.levelInfo.activeSelf);
    }

    [Fact]
    public void NextLevelLoadsProgressAndAReplayEarnsNoLevelBonus() {
        Scenes.Game(TrafficSign, 1);
        Scenes.Drive();
        // Replaying level 1 pays only the 96 time bonus. Level 2 then pays 1000 + 96, so the coins
        // come to 1096 + 96 + 1096 = 2288 and the traffic-sign lock is 2.
        Scenes.Game(TrafficSign, 1);
        Scenes.Drive();
        Assert.Equal(("0", "96"), (Game.levelBonusText.text, Game.totalText.text));
        Scenes.Game(TrafficSign, 2);
        Scenes.Drive();
        Assert.Equal("1000", Game.levelBonusText.text);
        Assert.Equal((1096 + 96 + 1096, 2, 0, 0), Saved());
    }

    [Fact]
    public void TimeBonusEndsAtOneHundredSeconds() {
        Scenes.Game(Parking, 1);
        // After 100 * 64 frames the time bonus has run down to 0, so the total is only the 1000
        // level bonus.
        Scenes.Frames(100 * 64);
        Scenes.Drive();
        Assert.Equal(("0", "1000"), (Game.timeBonusText.text, Game.totalText.text));
    }

    [Fact]
    public void RemovedAdsDoubleTheTotal() {
        // With ads removed, the Parking total of 1097 is doubled to 2194 without any video.
        MainMenu.isRemovedAds = true;
        Scenes.Game(Parking, 1);
        Scenes.Drive();
        Assert.Equal("2194", Game.totalText.text);
    }

    [Fact]
    public void SettingsFileOfAnotherTypeIsRefusedAndThenReplaced() {
        // The settings file holds a serialized List<int> rather than the expected data. Its 5000
        // must not reach the coins, and after the level the file holds a new save of 1097 coins
        // with the parking lock at 1.
        using (FileStream file = File.Create(Application.persistentDataPath + "//73657474696e6773.sv"))
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int> { 5000 });
        Scenes.Game(Parking, 1);
        Scenes.Drive();
        Assert.Equal((1097, 0, 1, 0), Saved());
    }
}
