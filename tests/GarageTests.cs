/*
 * Checks the garage scene. It covers browsing cars with wrap-around, buying a car with coins
 * earned in a level and keeping it across reloads, mode locks that open with level progress,
 * loading and recovering the car save file, and the speed of the showroom turntable. Most tests
 * open the garage with Scenes.Garage and call Host.Step, then press its buttons and read its
 * panels and texts.
 */
using UnityEngine;
using Xunit;
using static MainMenu.GameType;

public class GarageTests : SceneTest {
    [Fact]
    public void BrowsingWrapsBothWaysAndViewingAnUnlockedCarSelectsIt() {
        GarageManager garage = Scenes.Garage();
        // Car 2 is unlocked before stepping, so browsing finds index 1 locked and index 2
        // selectable.
        garage.carData.carDataSlots[2].isCarUnlocked = true;
        Host.Step();
        garage.NextCar();
        Assert.True(garage.lockedCarsPanel.activeSelf);
        Assert.Equal("1 000", garage.carPriceText.text);
        // From index 1, two more steps go to 2 and then wrap to 0. PreviousCar from 0 wraps back
        // to 2, which is unlocked and so becomes the selected car.
        garage.NextCar();
        garage.NextCar();
        Assert.Equal(0, garage.carIndex);
        garage.PreviousCar();
        Assert.True(garage.cars[2].activeSelf && !garage.cars[0].activeSelf && !garage.lockedCarsPanel.activeSelf);
        Assert.Equal(2, GarageManager.unlockedCarIndex);
    }

    [Fact]
    public void CoinsWonInALevelBuyACarThatStaysBought() {
        Scenes.Game(Parking, 1);
        Scenes.Drive();
        GarageManager garage = Scenes.Garage();
        Host.Step();
        // The Parking level 1 payout of 1097 coins carries into the garage.
        Assert.Equal("1097", garage.playerCoinText.text);
        garage.NextCar();
        garage.BuyCar();
        Assert.True(garage.buyCarPanel.activeSelf);
        // Car 1 costs 1000, so confirming the open buy panel leaves 1097 - 1000 = 97 coins and
        // unlocks the car.
        garage.BuyYes();
        Assert.False(garage.buyCarPanel.activeSelf || garage.lockedCarsPanel.activeSelf);
        garage.NextCar();
        // Confirming on car 2 without opening its panel buys nothing: the car stays locked and
        // both coin texts keep 97.
        garage.BuyYes();
        Assert.True(garage.lockedCarsPanel.activeSelf);
        Assert.Equal(("97", "97"), (garage.playerCoinText.text, garage.playerCointText2.text));

        // A new garage shows 97 coins and starts on the unlocked car 1, so both the purchase and
        // the selection were saved; the next level then spawns car1.
        garage = Scenes.Garage();
        Host.Step();
        Assert.Equal(("97", 1), (garage.playerCoinText.text, garage.carIndex));
        Assert.False(garage.lockedCarsPanel.activeSelf);
        Scenes.Game(Parking, 1);
        Scenes.Frames(1);
        Assert.Equal("car1", Scenes.Car.name);
    }

    [Fact]
    public void ModeLocksGoAtTenLevels() {
        // Parking mode opens once the traffic-sign lock reaches 10, while a parking lock of 9
        // keeps driving-skill mode locked. Unity's == null reports the lock object as destroyed.
        MainMenu.lockTrafficSign = 10;
        MainMenu.lockParking = 9;
        GarageManager garage = Scenes.Garage();
        Host.Step();
        Assert.True(garage.parkingModeLock == null);
        Assert.False(garage.drivingSkillModeLock == null);
    }

    [Fact]
    public void CarDataLoadKeepsSlotsTheFileDoesNotHold() {
        CarData saved = ScriptableObject.CreateInstance<CarData>();
        saved.carDataSlots = new[] { new CarDataSlots { carName = "a", carPrice = 1, isCarUnlocked = true } };
        saved.Save();
        CarData loaded = ScriptableObject.CreateInstance<CarData>();
        loaded.carDataSlots = new[] { new CarDataSlots(), new CarDataSlots { carName = "b", carPrice = 2 } };
        // The file holds one slot and the asset holds two: slot 0 takes the saved values and slot
        // 1 keeps its own.
        loaded.Load();
        Assert.Equal(("a", 1, true), (loaded.carDataSlots[0].carName, loaded.carDataSlots[0].carPrice, loaded.carDataSlots[0].isCarUnlocked));
        Assert.Equal(("b", 2), (loaded.carDataSlots[1].carName, loaded.carDataSlots[1].carPrice));
    }

    [Fact]
    public void CorruptCarFileIsRefusedAndThenReplaced() {
        // Writes a single '<' into the car save file so it cannot be read. The next garage still
        // sees car 2 unlocked, so the garage keeps its own data and saves over the broken file.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/" + "/6361722064617461" + ".sv", "<");
        Scenes.Garage().carData.carDataSlots[2].isCarUnlocked = true;
        Host.Step();
        Assert.True(Scenes.Garage().carData.carDataSlots[2].isCarUnlocked);
    }

    [Fact]
    public void ShowroomTurnsItsSpeedInDegreesASecond() {
        GarageManager garage = Scenes.Garage();
        // After 64 frames the turntable under car 0 has turned 5 degrees.
        Scenes.Frames(64);
        Assert.Equal(5, garage.cars[0].transform.parent.eulerAngles.y, 3);
    }
}
