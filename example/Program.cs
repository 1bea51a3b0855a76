// The start: plays a level of a mode, or opens the garage and applies the actions, as a player would.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    const string Usage = "usage: example <TrafficSign|Parking|DrivingSkill> <level 1-3> | example garage [next|previous|buy|yes|no]...";

    public static void Main(string[] args) {
        // With garage first, every later argument is applied in order as a garage action, so
        // "garage next buy yes" runs NextCar, BuyCar, then BuyYes.
        if (args.Length > 0 && args[0] == "garage") {
            Garage(args.Skip(1).ToArray());
            return;
        }
        // Enum.TryParse also accepts a number such as 5, so IsDefined keeps only the three modes;
        // the level must lie in 1 to Scenes.Levels.
        if (args.Length != 2 || !Enum.TryParse(args[0], out MainMenu.GameType mode) || !Enum.IsDefined(mode)
            || !int.TryParse(args[1], out int level) || level < 1 || level > Scenes.Levels) {
            Console.WriteLine(Usage);
            return;
        }
        Scenes.Game(mode, level);
        Scenes.Drive();
        GameManager game = GameManager.instance;
        // Menus 0, 1 and 2 are the failed, complete and skill-complete panels in the order
        // Scenes.Game builds them; each one that is active is printed.
        if (game.menus[0].activeSelf)
            Console.WriteLine($"Level failed: {game.gameOverText.text}");
        if (game.menus[1].activeSelf)
            Console.WriteLine($"Level complete: level bonus {game.levelBonusText.text}, time bonus {game.timeBonusText.text}, total {game.totalText.text}");
        if (game.menus[2].activeSelf)
            Console.WriteLine($"Skill complete: level bonus {game.levelBonusText2.text}, greens {game.greenText.text}, reds {game.redText.text}, total {game.totalText2.text}");
        // The main menu reads back what the level saved.
        Host.LoadScene();
        // Adding MainMenu to a live object runs its OnEnable, which loads the settings file; the
        // LoadScene after the print destroys it, and its OnDisable saves the values back.
        new GameObject("MainMenu").AddComponent<MainMenu>();
        Console.WriteLine($"Saved: coins {GarageManager.playerCoin}, traffic sign lock {MainMenu.lockTrafficSign}, parking lock {MainMenu.lockParking}, driving skill lock {MainMenu.lockDrivingSkill}");
        Host.LoadScene();
    }

    static void Garage(string[] actions) {
        GarageManager garage = Scenes.Garage();
        // One frame runs Start on the new garage components before the first report reads the
        // panels and texts.
        Host.Step();
        Show(garage, "garage");
        foreach (string action in actions) {
            switch (action) {
                case "next": garage.NextCar(); break;
                case "previous": garage.PreviousCar(); break;
                case "buy": garage.BuyCar(); break;
                case "yes": garage.BuyYes(); break;
                case "no": garage.BuyNo(); break;
                // An unknown action returns before the final LoadScene, so the garage scene stays
                // loaded and MainMenu's OnDisable does not save.
                default: Console.WriteLine(Usage); return;
            }
            Host.Step();
            Show(garage, action);
        }
        Console.WriteLine($"Parking mode {(garage.parkingModeLock == null ? "open" : "locked")}, driving skill mode {(garage.drivingSkillModeLock == null ? "open" : "locked")}");
        // Leaving the garage writes the settings and the car data.
        Host.LoadScene();
    }

    static void Show(GarageManager garage, string action) {
        string car = garage.carData.carDataSlots[garage.carIndex].carName;
        string state = garage.lockedCarsPanel.activeSelf ? $"locked, price {garage.carPriceText.text}" : "unlocked";
        Console.WriteLine($"{action}: {car} {state}, coins {garage.playerCoinText.text}");
    }
}
