// The start: does the engine's part and plays the game on the engine stand-in. It builds each
// scene the game loads (Scenes.cs), presses the buttons a player would by calling the methods the
// scene's buttons call, steers by tilt, and prints what the screen would show.
// dotnet run --project example [-- "Snow 1"]
using System;
using System.Collections.Generic;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Thirty frames a second, so 60 s of play is 1800 frames and the 70 s limit is 2100.
    /// </summary>
    const float Step = 1 / 30f;

    // Each level with the location panel's button and the button that loads it.
    static readonly Dictionary<string, (Action<UiManager> panel, Action<UiManager> load)> levels = new Dictionary<string, (Action<UiManager>, Action<UiManager>)>
    {
        ["City"] = (ui => ui.City(), ui => ui.MainCity()),
        ["City 1"] = (ui => ui.City(), ui => ui.MainCityTimer()),
        ["City 2way"] = (ui => ui.City(), ui => ui.City2way()),
        ["Hill"] = (ui => ui.Village(), ui => ui.MainVillage()),
        ["Hill 1"] = (ui => ui.Village(), ui => ui.MainVillageTimer()),
        ["Hill 2way"] = (ui => ui.Village(), ui => ui.Village2way()),
        ["Snow"] = (ui => ui.Snow(), ui => ui.MainSnow()),
        ["Snow 1"] = (ui => ui.Snow(), ui => ui.MainSnowTimer()),
        ["Snow 2way"] = (ui => ui.Snow(), ui => ui.Snow2way()),
    };

    static void Frames(int count) => Scenes.Play(count, Step);

    /// <summary>
    /// Reads a public Text field by name, since the controller is typed only as MonoBehaviour. A
    /// missing field or a non-Text value gives null, which prints as nothing.
    /// </summary>
    static string Shown(object component, string field) => (component.GetType().GetField(field)?.GetValue(component) as Text)?.text;

    public static int Main(string[] args)
    {
        string level = args.Length > 0 ? args[0] : "City";
        if (!levels.ContainsKey(level))
        {
            Console.Error.WriteLine("unknown level " + level + "; one of: " + string.Join(", ", levels.Keys));
            return 2;
        }
        // Read before the run, so the last line can show how the saved best score and coins
        // changed.
        float highBefore = PlayerPrefs.GetFloat("HighScore");
        int coinsBefore = PlayerPrefs.GetInt("Coinscount");

        SceneManager.LoadScene("Menu");
        // Two frames: the first builds the loaded scene and the second wakes its objects.
        Frames(2);
        UiManager ui = UnityEngine.Object.FindObjectOfType<UiManager>();
        Console.WriteLine("menu: coins " + UnityEngine.Object.FindObjectOfType<MoveDel>().countText.text);

        ui.CarChoose();
        Frames(2);
        test chooser = UnityEngine.Object.FindObjectOfType<test>();
        chooser.Car2();
        Console.WriteLine("car chooser: car2 shown " + chooser.car2.activeSelf + ", car1 " + chooser.car1.activeSelf + ", car3 " + chooser.car3.activeSelf);
        UnityEngine.Object.FindObjectOfType<UiManager>().Menu();
        Frames(2);

        // Looked up again, because going back to the menu built a new Canvas with its own
        // UiManager.
        ui = UnityEngine.Object.FindObjectOfType<UiManager>();
        ui.Play();
        Console.WriteLine("menu: Play, location panel shown " + ui.LocationPanel.activeSelf);
        // The location panel's button is pressed before the level button, in the order a player
        // would press them.
        levels[level].panel(ui);
        levels[level].load(ui);
        Frames(3);

        MoveDel wallet = UnityEngine.Object.FindObjectOfType<MoveDel>();
        GameObject car = wallet.gameObject;
        MonoBehaviour controller = car.GetComponent<MyCarController>() ?? (MonoBehaviour)car.GetComponent<MyCarController1>() ?? car.GetComponent<MyCarController2>();
        DataImplementer models = UnityEngine.Object.FindObjectOfType<DataImplementer>();
        // Level leaves car1 shown, and DataImplementer shows exactly one model for 1, 2 or 3, so
        // First always finds one.
        string drove = new[] { models.car1, models.car2, models.car3 }.First(m => m.activeSelf).name;
        Console.WriteLine(level + ": driving " + drove + " with " + controller.GetType().Name);
        GameObject broken = (GameObject)controller.GetType().GetField("brokenPanel").GetValue(controller);
        coinsCOunt runCoins = car.GetComponent<coinsCOunt>();

        float played = 0;
        bool crashed = false;
        // Ends when the crash deactivates the car, or after 60 s. MyCarController1 gets up to 70
        // s.
        while (car.activeSelf && played < 70 && (played < 60 || controller is MyCarController1))
        {
            // Tilt swings between -0.06 and 0.06 once every 4.8 s (2π / 1.3). At MyCarController's
            // 75 units a second per unit of tilt, that is at most 4.5 units a second sideways.
            Input.acceleration = new Vector3(0.06f * MathF.Sin(played * 1.3f), 0, 0);
            // The whole second before this frame. A status line prints when played crosses into
            // the next second, so there is one line a second.
            int second = (int)played;
            Frames(1);
            played += Step;
            // The broken panel stays up for a second, so the flag keeps the crash from printing on
            // every frame of it.
            if (broken.activeSelf && !crashed)
            {
                crashed = true;
                Console.WriteLine("crash into traffic at " + played.ToString("0.0") + " s");
            }
            if ((int)played > second)
                Console.WriteLine((int)played + " s: " + Shown(controller, "myspeedText") + ", score " + Shown(controller, "scoreText") + ", high score " + Shown(controller, "highscoretext")
                    + ", coins " + wallet.coin + " (this run " + runCoins.countText.text + ")" + (controller is MyCarController1 ? ", timer " + Shown(controller, "timerText") : ""));
        }
        Animator gameOver = (Animator)controller.GetType().GetField("anim1").GetValue(controller);
        // A car still active when the loop ends used up the play time. A car that is inactive
        // without a crash means the timer ended.
        Console.WriteLine((crashed ? "crashed" : car.activeSelf ? "60 s played" : "timer ended") + "; game over shown " + gameOver.GetBool("IsDisplayed") + ", car active " + car.activeSelf);

        UnityEngine.Object.FindObjectOfType<UiManager>().Menu();
        Frames(2);
        Console.WriteLine("menu: coins " + UnityEngine.Object.FindObjectOfType<MoveDel>().countText.text);
        Console.WriteLine("high score " + (int)highBefore + " -> " + (int)PlayerPrefs.GetFloat("HighScore") + ", coins " + coinsBefore + " -> " + PlayerPrefs.GetInt("Coinscount")
            + ", drove " + drove + ", banners up " + Admob.Instance().banners.Count + ", video ads asked for " + Admob.Instance().videoRequests);
        return 0;
    }
}
