/*
 * Runs the City level set up by EngineTest.Level and checks the endless run: driving forward, the
 * score and saved high score, the crash and the game-over after it, score bands and boost, and
 * steering by tilt, axis, touch and on-screen buttons. It also checks the pause, sound, camera and
 * back buttons. The traffic spawner and the road are built by hand from templates under an
 * inactive parent, while the other checks use a full level with a DataHandler and an AdManager in
 * place.
 */
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndlessRunTests : EngineTest
{
    [Fact]
    public void RunDrivesScoresAndEndsInACrash()
    {
        // A saved best of 3 is below what two seconds score, so the run is expected to replace it.
        PlayerPrefs.SetFloat("HighScore", 3);
        GameObject car = Level("City");
        MyCarController driver = car.GetComponent<MyCarController>();
        Run(2);
        Near(50, car.transform.position.z);
        // The score label reads 9 and the best label 8 while the saved best is already 9.25, so
        // the best label is expected to lag behind the stored value.
        Assert.Equal(("6 km/hr", "9", "8"), (driver.myspeedText.text, driver.scoreText.text, driver.highscoretext.text));
        Near(9.25f, PlayerPrefs.GetFloat("HighScore"));
        // The banner is expected to be up while the run goes on.
        Assert.Contains("defaultBanner", Admob.Instance().banners);
        Vector3 offset = GameObject.Find("Camera").transform.position - car.transform.position;
        // The camera is expected to sit exactly 5 above and 10 behind the car.
        Assert.Equal((0f, 5f, -10f), (offset.x, offset.y, offset.z));

        // 6.25 ahead is within reach of the one quarter-second frame that follows, after which the
        // crash panel and crash sound are on and the engine sound is off.
        Box("Enemy", car.transform.position + Vector3.forward * 6.25f);
        Engine.Frame(0.25f);
        Assert.True(driver.brokenPanel.activeSelf && driver.carCrash.isPlaying);
        Assert.False(driver.Carsound.isPlaying);
        // During the crash wait the car neither drives nor scores, and a second hit counts for nothing.
        (string score, float best) = (driver.scoreText.text, PlayerPrefs.GetFloat("HighScore"));
        // A collider 20 long around the car keeps it touching an enemy through the whole second
        // that follows.
        Box("Enemy", car.transform.position).GetComponent<Collider>().size = new Vector3(1, 1, 20);
        Run(1);
        // Within that second the crash wait ends: the panel closes, the car is switched off and
        // the game-over animator shows.
        Assert.False(driver.brokenPanel.activeSelf || car.activeSelf);
        Assert.True(driver.anim1.GetBool("IsDisplayed"));
        // The game-over asks for one video and takes the banner down.
        Assert.Equal((1, score, best), (Admob.Instance().videoRequests, driver.scoreText.text, PlayerPrefs.GetFloat("HighScore")));
        Assert.Empty(Admob.Instance().banners);

        // Loading City and running a frame drops the old level before a fresh one is built.
        SceneManager.LoadScene("City");
        Engine.Frame(0.25f);
        driver = Level("City").GetComponent<MyCarController>();
        Engine.Frame(0.001f);
        // A new level's best label starts from the saved best, cut to a whole number.
        Assert.Equal(((int)PlayerPrefs.GetFloat("HighScore")).ToString(), driver.highscoretext.text);
    }

    [Fact]
    public void ScoreBandsWithAndWithoutBoost()
    {
        MyCarController driver = Level("City").GetComponent<MyCarController>();
        // Boosting for one second gives speed 40, pitch 0.5 and the smoke.
        driver.OnBtnPressed();
        Engine.Frame(1);
        Assert.Equal((40, 0.5f, true), (driver.speed, driver.Carsound.pitch, driver.Smoke.activeSelf));
        // The bands run one after another, so the frame that passes 200 also takes the next band.
        Engine.Frame(20);
        Engine.Frame(0.02f);
        Assert.Equal("370", driver.scoreText.text);
        Assert.Equal((50, 0.55f), (driver.speed, driver.Carsound.pitch));
        driver.OnBtnRelease();
        Engine.Frame(0.02f);
        // Releasing the boost takes 20 off the speed and 0.1 off the pitch, 50 to 30 and 0.55 to
        // 0.45, and hides the smoke.
        Assert.Equal((30, 0.45f, false), (driver.speed, driver.Carsound.pitch, driver.Smoke.activeSelf));
    }

    [Fact]
    public void SteeringByTiltAxisTouchAndButtons()
    {
        GameObject car = Level("City");
        MyCarController driver = car.GetComponent<MyCarController>();
        // Tilt steers by time, not by frame: ten short frames go as far as one long one.
        Input.acceleration = new Vector3(0.2f, 0, 0);
        Run(0.1f, 0.01f);
        // Ten 0.01 s frames move 1.5, and the single 0.1 s frame below moves 1.5 more: 15 units a
        // second at a tilt of 0.2.
        Near(1.5f, car.transform.position.x);
        Engine.Frame(0.1f);
        Near(3, car.transform.position.x);
        Input.acceleration = new Vector3(10, 0, 0);
        Engine.Frame(0.01f);
        // A tilt of 10 in a 0.01 s frame is expected to stop the car at x 5.2.
        Near(5.2f, car.transform.position.x);
        Input.acceleration = new Vector3(-10, 0, 0);
        Input.SetAxis("Horizontal", 1);
        Engine.Frame(0.1f);
        Near(-3.45f, car.transform.position.x);
        Input.acceleration = new Vector3(0, 0, 0);
        // Tilt and axis go back to rest so that they steer nothing during the touch and button
        // checks below.
        Input.SetAxis("Horizontal", 0);

        float z = car.transform.position.z;
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Frame(0.1f);
        // A held touch moves the car 6 in 0.1 s, 60 a second; once the touch ends it moves 2, 20 a
        // second.
        Near(z + 6, car.transform.position.z);
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
        Engine.Frame(0.1f);
        Near(z + 8, car.transform.position.z);
        Input.touches = new Touch[0];
        driver.Brake();
        // Braking drops the pitch to 0.4 at once, before any frame runs.
        Assert.Equal(0.4f, driver.Carsound.pitch);
        Engine.Frame(0.1f);
        Near(z + 10, car.transform.position.z);
        // After the brake the car still moves 2 in 0.1 s and the label reads 20 km/hr.
        Assert.Equal("20 km/hr", driver.myspeedText.text);

        driver.ControllerBtm();
        Engine.Frame(0.02f);
        // ControllerBtm swaps the tilt line and speed-up button for the button line and arrows on
        // the next frame.
        Assert.True(driver.BtnLine.activeSelf && driver.arrowBtm.activeSelf);
        Assert.False(driver.AccLine.activeSelf || driver.SpeedUpBtn.activeSelf);
        float x = car.transform.position.x;
        driver.OnButtonClick();
        Engine.Frame(0.2f);
        // Holding OnButtonClick moves x up by 3 in 0.2 s, and OnRightButtonClick then brings it
        // back by the same 3.
        Near(x + 3, car.transform.position.x);
        driver.OnButtonRelease();
        driver.OnRightButtonClick();
        Engine.Frame(0.2f);
        Near(x, car.transform.position.x);
        driver.OnRightButtonRelease();
        Engine.Frame(38);
        Engine.Frame(22);
        Engine.Frame(0.02f);
        // Sixty seconds of play, in two long frames and a short one, are expected to leave the
        // spawner's delaytimer at 0.85.
        Assert.Equal(0.85f, Find<CarSpawn>().delaytimer);

        // A second ControllerBtm switches back to tilt.
        driver.ControllerBtm();
        Engine.Frame(0.02f);
        Assert.True(driver.AccLine.activeSelf && driver.SpeedUpBtn.activeSelf);
        Assert.False(driver.BtnLine.activeSelf || driver.arrowBtm.activeSelf);
    }

    [Fact]
    public void SpawnerMakesOneCarPerDelayThatDrivesTowardThePlayer()
    {
        GameObject prefabs = new GameObject("Prefabs");
        // The template parent is off, so the six templates aren't found in the tag searches below.
        prefabs.SetActive(false);
        CarSpawn spawner = new GameObject("CarSpawn").AddComponent<CarSpawn>();
        spawner.transform.position = new Vector3(0, 1, 100);
        spawner.cars = Enumerable.Range(0, 6).Select(i => Box("Enemy", new Vector3(0, 0, 0))).ToArray();
        foreach (GameObject prefab in spawner.cars)
        {
            prefab.transform.SetParent(prefabs.transform);
            prefab.AddComponent<EnemyCarController>().speed = 10;
        }
        Run(0.75f);
        // No car appears in the first 0.75 s; the next quarter second brings exactly one, at the
        // spawner's height 1 and z 100.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Engine.Frame(0.25f);
        GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal((1f, 100f), (first.transform.position.y, first.transform.position.z));
        Run(9);
        GameObject[] traffic = GameObject.FindGameObjectsWithTag("Enemy");
        // Nine more seconds give nine more cars, ten in all, one a second.
        Assert.Equal(10, traffic.Length);
        // Every car is expected to start with x between -5.4 and 5.4.
        Assert.All(traffic, car => Assert.InRange(car.transform.position.x, -5.4f, 5.4f));
        // At speed 10 for nine seconds the first car goes from z 100 to 10, toward the player.
        Near(10, first.transform.position.z);
    }

    [Fact]
    public void RoadLaysFourTilesAndRecyclesTheOldest()
    {
        GameObject player = new GameObject("Car") { tag = "Player" };
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        tileManager road = new GameObject("Road").AddComponent<tileManager>();
        road.tilePrefab = Enumerable.Range(0, 3).Select(i => new GameObject("Tile " + i) { tag = "tile" }).ToArray();
        foreach (GameObject tile in road.tilePrefab)
            tile.transform.SetParent(prefabs.transform);
        GameObject[] Tiles() => GameObject.FindGameObjectsWithTag("tile").OrderBy(t => t.transform.position.z).ToArray();

        Engine.Frame(0.02f);
        // The first frame lays four tiles 150 apart from z 0, the first two from the first
        // template.
        Assert.Equal(new[] { 0f, 150, 300, 450 }, Tiles().Select(t => t.transform.position.z));
        Assert.Equal(new[] { "Tile 0", "Tile 0" }, Tiles().Take(2).Select(t => t.name));
        // At z 160 nothing changes; at 161 the tile at 0 is removed and a new one is laid at 600.
        player.transform.position = new Vector3(0, 0, 160);
        Engine.Frame(0.02f);
        Assert.Equal(4, Tiles().Length);
        player.transform.position = new Vector3(0, 0, 161);
        Engine.Frame(0.02f);
        Assert.Equal(new[] { 150f, 300, 450, 600 }, Tiles().Select(t => t.transform.position.z));
        // 311 is 161 past the tile at 150, and each step of 150 passes one more tile, so every
        // frame in this loop recycles one tile.
        for (int z = 311; z < 3000; z += 150)
        {
            player.transform.position = new Vector3(0, 0, z);
            Engine.Frame(0.02f);
        }
        string[] names = Tiles().Select(t => t.name).ToArray();
        // No two neighbouring tiles share a name, so over this run no template is laid twice in a
        // row.
        Assert.All(names.Skip(1).Zip(names), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void PauseSoundMusicCameraAndBackButtons()
    {
        MyCarController driver = Level("City").GetComponent<MyCarController>();
        // Camera 1 is switched on first so that CamChange below starts from a known state.
        driver.camera1.SetActive(true);
        Engine.Frame(0.02f);
        driver.PauseBtm();
        // PauseBtm shows the pause panel and freezes time; Resume undoes both.
        Assert.True(driver.pausePanel.activeSelf && Time.timeScale == 0);
        driver.Resume();
        Assert.False(driver.pausePanel.activeSelf || Time.timeScale != 1);
        driver.PauseBtm2();
        Assert.False(driver.Carsound.isPlaying);
        driver.UnPauseBtm();
        Assert.True(driver.Carsound.isPlaying);

        Assert.True(driver.CarsoundMain.isPlaying);
        driver.Music();
        // Music saves 0 under music, stops the main sound and shows tex2; a second press saves 1
        // and restores both.
        Assert.Equal((0, false), (PlayerPrefs.GetInt("music"), driver.CarsoundMain.isPlaying));
        Assert.Same(driver.tex2, driver.myBtm.image.overrideSprite);
        driver.Music();
        Assert.Equal((1, true), (PlayerPrefs.GetInt("music"), driver.CarsoundMain.isPlaying));
        Assert.Same(driver.tex1, driver.myBtm.image.overrideSprite);

        driver.MenuAudio.Play();
        // The menu audio is started by hand so that Musicoo has something to stop.
        driver.Musicoo();
        Assert.False(driver.MenuAudio.isPlaying);
        driver.Musicoo();
        Assert.True(driver.MenuAudio.isPlaying);
        driver.CamChange();
        // CamChange swaps which of the two cameras is on.
        Assert.Equal((false, true), (driver.camera1.activeSelf, driver.camera2.activeSelf));
        driver.CamChange();
        Assert.Equal((true, false), (driver.camera1.activeSelf, driver.camera2.activeSelf));

        // Time is frozen before Back to check that Back restores a scale of 1 as well as loading
        // City.
        Time.timeScale = 0;
        driver.Back();
        // Frame is expected to report a finished load in that very frame.
        Assert.True(Engine.Frame(0.02f));
        Assert.Equal(("City", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }
}
