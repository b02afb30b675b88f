/*
 * Drives the menu's UiManager: its panels, Escape and the exit panel, quitting, pausing, the
 * game-over flag, location panels and the scene each button loads. Further checks cover volume
 * sliders saved to gamesetting.json, level locks read from saved flags, buying the city with coins
 * and resetting progress, the score button, music kept across loads and the banner script. Most
 * checks start from Scenes.Menu and read panels, Time.timeScale, SceneManager and PlayerPrefs
 * after calls or frames.
 */
using System;
using System.IO;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void PanelsAndExit()
    {
        UiManager ui = Scenes.Menu();
        bool quit = false;
        // The handler is removed again after Yes, because Application.quitting is static and would
        // otherwise outlive this test.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Engine.Frame(0.02f);

        ui.Play();
        Assert.True(ui.LocationPanel.activeSelf);
        ui.LocationBack();
        Assert.False(ui.LocationPanel.activeSelf);
        ui.Instruction();
        // Opening a panel also plays the button click.
        Assert.True(ui.InstPanel.activeSelf && ui.ButtonClick.isPlaying);
        ui.InstructionBack();
        Assert.False(ui.InstPanel.activeSelf);
        ui.Setting();
        Assert.True(ui.SettingPanel.activeSelf);
        ui.SettingBack();
        Assert.False(ui.SettingPanel.activeSelf);

        ui.Play();
        ui.Instruction();
        Input.SetKeyDown(KeyCode.Escape);
        Engine.Frame(0.02f);
        // One frame with Escape down closes the location and instruction panels and opens the exit
        // panel.
        Assert.False(ui.LocationPanel.activeSelf || ui.InstPanel.activeSelf);
        Assert.True(ui.ExitPanel.activeSelf);
        ui.No();
        Engine.Frame(0.02f);
        Assert.False(ui.ExitPanel.activeSelf);
        ui.Yes();
        Application.quitting -= onQuit;
        // Yes reaches Application.Quit, which raises quitting.
        Assert.True(quit);
        ui.Quit();
        Assert.True(ui.ExitPanel.activeSelf);
        Assert.Equal(1, Admob.Instance().videoRequests);

        ui.Pause();
        Assert.Equal(0, Time.timeScale);
        ui.UnPause();
        Assert.Equal(1, Time.timeScale);
        Animator animator = new GameObject("GameOver").AddComponent<Animator>();
        ui.EnableBoolAnimator(animator);
        Assert.True(animator.GetBool("IsDisplayed"));
        ui.DisableBoolAnimator(animator);
        Assert.False(animator.GetBool("IsDisplayed"));
    }

    [Fact]
    public void LocationPanelsAndSceneButtons()
    {
        UiManager ui = Scenes.Menu();
        Engine.Frame(0.02f);
        foreach ((Action show, Action hide, GameObject panel) in new[] { (ui.City, ui.Cityoff, ui.CityGameObj), (ui.Village, ui.Villageoff, ui.VillGameObj), ((Action)ui.Snow, (Action)ui.Snowoff, ui.SnowGameObj) })
        {
            Time.timeScale = 0;
            // Each panel is shown and hidden from a frozen time scale to check that both calls
            // reset it to 1.
            show();
            Assert.True(panel.activeSelf && Time.timeScale == 1);
            Time.timeScale = 0;
            hide();
            Assert.False(panel.activeSelf || Time.timeScale != 1);
        }

        // Menu loads without touching the time scale while Menu2 resets it, and CarChoose loads a
        // scene whose name is empty.
        var buttons = new (Action press, string scene, bool resetsTime)[]
        {
            (ui.MainCity, "City", true), (ui.MainCityTimer, "City 1", true), (ui.City2way, "City 2way", true),
            (ui.MainVillage, "Hill", true), (ui.MainVillageTimer, "Hill 1", true), (ui.Village2way, "Hill 2way", true),
            (ui.MainSnow, "Snow", true), (ui.MainSnowTimer, "Snow 1", true), (ui.Snow2way, "Snow 2way", true),
            (ui.Location, "Location", true), (ui.Menu, "Menu", false), (ui.Menu2, "Menu", true), (ui.CarChoose, "", false),
        };
        foreach ((Action press, string scene, bool resetsTime) in buttons)
        {
            // A banner and a pause are set before every press, so that each button's effect on
            // both can be seen.
            AdManager.Instance.ShowBanner();
            ui.Pause();
            press();
            // Each press must finish its load within the next frame.
            Assert.True(Engine.Frame(0.02f));
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.Equal(resetsTime ? 1 : 0, Time.timeScale);
            if (scene == "Menu")
                Assert.Empty(Admob.Instance().banners);
        }
        // After the last press, CarChoose, the active scene is the chooser by index.
        Assert.Equal(Scenes.CarChooser, SceneManager.GetActiveScene().buildIndex);

        ui.Location();
        Scenes.Play(1, 0.02f);
        UiManager location = Find<UiManager>();
        // In the Location scene the manager sits on Canvas, and its buttons load levels as in the
        // menu.
        Assert.Equal(("Location", "Canvas"), (SceneManager.GetActiveScene().name, location.name));
        location.MainVillage();
        Engine.Frame(0.02f);
        Assert.Equal("Hill", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void VolumeSettingsApplySaveAndLoad()
    {
        SettingManager settings = Scenes.Menu().SettingPanel.GetComponent<SettingManager>();
        Engine.Frame(0.02f);
        settings.musicVolumeSlider.value = 0.7f;
        settings.gameObject.SetActive(true);
        // With no saved file, enabling the panel keeps the value set before it and writes nothing.
        Assert.Equal(0.7f, settings.musicVolumeSlider.value);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "gamesetting.json")));

        settings.musicVolumeSlider.value = 0.2f;
        settings.musicVolumeSlider1.value = 0.3f;
        settings.musicVolumeSlider2.value = 0.4f;
        // The sliders set the music, main and car volumes at once, before anything is applied.
        Assert.Equal((0.2f, 0.3f, 0.4f), (settings.musicAudio.volume, settings.mainAudio.volume, settings.carAudio.volume));
        // Apply is what writes gamesetting.json.
        settings.applyBtn.onClick.Invoke();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gamesetting.json")));

        SceneManager.LoadScene("Menu");
        Engine.Frame(0.02f);
        UiManager ui = Scenes.Menu();
        Engine.Frame(0.02f);
        ui.Setting();
        SettingManager loaded = ui.SettingPanel.GetComponent<SettingManager>();
        // A fresh menu reads the file back into the sliders and the three volumes once Setting
        // opens.
        Assert.Equal((0.2f, 0.3f, 0.4f), (loaded.musicVolumeSlider.value, loaded.musicVolumeSlider1.value, loaded.musicVolumeSlider2.value));
        Assert.Equal((0.2f, 0.3f, 0.4f), (loaded.musicAudio.volume, loaded.mainAudio.volume, loaded.carAudio.volume));
    }

    [Fact]
    public void LevelLocksFollowTheSavedFlags()
    {
        Buy buy = Scenes.Fill(new GameObject("Shop").AddComponent<Buy>());
        Engine.Frame(0.02f);
        Assert.True(buy.snowlockedLevel.activeSelf && buy.citylockedLevel.activeSelf);
        PlayerPrefs.SetInt("Level1", 1);
        PlayerPrefs.SetInt("Level2", 2);
        Engine.Frame(0.02f);
        Assert.False(buy.snowlockedLevel.activeSelf);
        // A Level1 of 1 opens snow, but a Level2 of 2 keeps the city locked, so the city needs
        // exactly 1.
        Assert.True(buy.citylockedLevel.activeSelf);
    }

    [Fact]
    public void CityCheckBuysTheCityAndResetClearsProgress()
    {
        PlayerPrefs.SetInt("Coinscount", 4999);
        Scenes.Menu();
        Engine.Frame(0.02f);
        MoveDel shop = Find<MoveDel>();
        Assert.Equal("4999", shop.countText.text);
        shop.CityCheck();
        // 4999 coins buy nothing: no sound plays, Level2 stays unset and the coins stay.
        Assert.False(shop.CashCollect.isPlaying || PlayerPrefs.HasKey("Level2"));
        Assert.Equal(4999, PlayerPrefs.GetInt("Coinscount"));

        shop.coin = 10200;
        shop.CityCheck();
        Assert.True(shop.CashCollect.isPlaying);
        // The shop pays from its own coin field: 10200 less the 5000 price leaves 5200, saved and
        // shown, with Level2 set to 1.
        Assert.Equal((5200, 1, "5200"), (PlayerPrefs.GetInt("Coinscount"), PlayerPrefs.GetInt("Level2"), shop.countText.text));
        Engine.Frame(0.02f);
        // The Buy lock reads the new flag on the next frame.
        Assert.False(Find<Buy>().citylockedLevel.activeSelf);

        PlayerPrefs.SetInt("Level1", 1);
        PlayerPrefs.SetFloat("HighScore", 50);
        shop.Reset();
        // Reset deletes the wallet, both level flags and the best score, and shows 0.
        Assert.DoesNotContain(new[] { "Coinscount", "Level1", "Level2", "HighScore" }, PlayerPrefs.HasKey);
        Assert.Equal("0", shop.countText.text);
        // The coins are gone in the shop too: the city can't be bought again with them.
        shop.CityCheck();
        Assert.False(PlayerPrefs.HasKey("Level2") || PlayerPrefs.HasKey("Coinscount"));
    }

    [Fact]
    public void ScoreRisesFiveASecondAndTheButtonSwapsSprites()
    {
        GameObject button = new GameObject("Score");
        button.AddComponent<UnityEngine.UI.Image>();
        button.AddComponent<UnityEngine.UI.Button>();
        Score score = Scenes.Fill(button.AddComponent<Score>());
        Run(2);
        // Five points a second for two seconds show 10 on both labels.
        Assert.Equal(("10", "10"), (score.scoreText.text, score.scoreForGameOverText.text));
        score.Changebtm();
        // Changebtm swaps the button sprite to tex2 and then back to tex1.
        Assert.Same(score.tex2, score.myBtm.image.overrideSprite);
        score.Changebtm();
        Assert.Same(score.tex1, score.myBtm.image.overrideSprite);
    }

    [Fact]
    public void MusicIsKeptOnceAcrossLoadsAndStoppedInLevels()
    {
        GameObject Music(string tag)
        {
            GameObject music = new GameObject("Music") { tag = tag };
            // Objects tagged music get DontDestroy, and those tagged musicc get DontDestroy1.
            if (tag == "music")
                music.AddComponent<DontDestroy>();
            else
                music.AddComponent<DontDestroy1>();
            return music;
        }
        GameObject first = Music("music"), firstc = Music("musicc");
        Engine.Frame(0.02f);
        SceneManager.LoadScene("Menu");
        Engine.Frame(0.02f);
        Music("music");
        Music("musicc");
        Run(0.5f);
        // After the load and half a second only the first object of each tag remains; the copies
        // made in the new scene are gone.
        Assert.Equal(new[] { first }, GameObject.FindGameObjectsWithTag("music"));
        Assert.Equal(new[] { firstc }, GameObject.FindGameObjectsWithTag("musicc"));

        new GameObject("MusicStopper").AddComponent<Destroy>();
        Run(0.5f);
        // Destroy removes the kept music object but leaves the musicc one.
        Assert.Null(GameObject.FindGameObjectWithTag("music"));
        Assert.Same(firstc, GameObject.FindGameObjectWithTag("musicc"));
    }

    [Fact]
    public void BannerIsUpOnceItStarts()
    {
        new GameObject("Banner").AddComponent<BannerAdScript>();
        Engine.Frame(0.02f);
        // One frame after BannerAdScript starts, the default banner is up.
        Assert.Contains("defaultBanner", Admob.Instance().banners);
    }
}
