/*
 * Drives timed and two-way levels through simulated frames and checks what the car controllers
 * show and do. Each test loads a level, gets its controller, then alternates between advancing
 * time and asserting on timer text, panels, spawner delays, lane positions and the ad video
 * request count. The crash cases record the score first and then check that a further second of
 * running does not change it.
 */
using System.Linq;
using admob;
using UnityEngine;
using Xunit;

public class TimedAndTwoWayTests : EngineTest
{
    [Fact]
    public void TimedRunEndsWhenTheCountdownPassesZero()
    {
        GameObject car = Level("Snow 1");
        MyCarController1 driver = car.GetComponent<MyCarController1>();
        Engine.Frame(0.02f);
        Find<CarSpawn>().enabled = false;
        Assert.Equal("60 sec", driver.timerText.text);
        driver.Congratulation.SetActive(true);
        // Pausing sets the time scale to 0, so the five seconds that follow must leave the
        // countdown at "60 sec".
        driver.PauseBtm();
        Assert.True(driver.pausePanel.activeSelf && Time.timeScale == 0);
        Assert.False(driver.Carsound.isPlaying);
        Assert.Equal(1, Admob.Instance().videoRequests);
        Run(5);
        Assert.Equal("60 sec", driver.timerText.text);
        driver.Resume();

        Run(30);
        Assert.Equal("30 sec", driver.timerText.text);
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("tile").Length);
        Vector3 offset = GameObject.Find("Camera").transform.position - car.transform.position;
        Assert.Equal((0f, 5f, -10f), (offset.x, offset.y, offset.z));
        // Together with the earlier 30 seconds, 31.25 more takes the 60-second countdown 1.25
        // seconds past zero. The timer must then show "0 sec", with both the car and the
        // congratulation panel hidden.
        Run(31.25f);
        Assert.False(car.activeSelf || driver.Congratulation.activeSelf);
        Assert.True(driver.anim1.GetBool("IsDisplayed"));
        Assert.Equal("0 sec", driver.timerText.text);
    }

    [Fact]
    public void TimedCrashHidesTheFinishAndBoostShortensTheSpawnDelay()
    {
        GameObject car = Level("City 1");
        MyCarController1 driver = car.GetComponent<MyCarController1>();
        driver.OnBtnPressed();
        Engine.Frame(1);
        Engine.Frame(20);
        // Holding the button before these frames is expected to shorten the spawner delay to 0.7.
        Assert.Equal(0.7f, Find<CarSpawn>().delaytimer);
        driver.Congratulation.SetActive(true);
        // An Enemy box placed on the car forces a crash, which must hide the finish panel and show
        // the broken panel.
        Box("Enemy", car.transform.position);
        Engine.Frame(0.02f);
        Assert.False(driver.Congratulation.activeSelf);
        Assert.True(driver.brokenPanel.activeSelf);
        string score = driver.scoreText.text;
        Run(1);
        Assert.Equal(score, driver.scoreText.text);
    }

    [Fact]
    public void TwoWayLanesArePacedByTheControllerBands()
    {
        GameObject car = Level("Hill 2way");
        MyCarController2 driver = car.GetComponent<MyCarController2>();
        CarSpawn1 left = Find<CarSpawn1>();
        CarSpawn2 right = Find<CarSpawn2>();
        Engine.Frame(0.02f);
        Assert.True(right.enabled);
        // The left and right spawners start at delays of 5 and 3; holding the button drops them to
        // 2 and 1.
        Assert.Equal((5f, 3f), (left.delaytimer, right.delaytimer));
        driver.OnBtnPressed();
        Engine.Frame(0.02f);
        Assert.Equal((2f, 1f), (left.delaytimer, right.delaytimer));
        driver.OnBtnRelease();

        // Pinning the car at the origin for 28 frames of 0.25 s (7 s) lets both spawners place
        // enemies. The enemies must lie only in the left band (-6.2 to -1.5) or the right band
        // (1.3 to 6.2).
        for (int i = 0; i < 28; i++)
        {
            car.transform.position = new Vector3(0, 0, 0);
            Engine.Frame(0.25f);
        }
        float[] lanes = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.transform.position.x).ToArray();
        Assert.Contains(lanes, x => x >= -6.2f && x <= -1.5f);
        Assert.Contains(lanes, x => x >= 1.3f && x <= 6.2f);
        Assert.All(lanes, x => Assert.True(x <= -1.5f || x >= 1.3f));
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("tile").Length);

        // Strong tilt in either direction is expected to clamp the car's x at 6.2 or -6.2.
        Input.acceleration = new Vector3(10, 0, 0);
        Engine.Frame(0.02f);
        Near(6.2f, car.transform.position.x);
        Input.acceleration = new Vector3(-10, 0, 0);
        Engine.Frame(0.02f);
        Near(-6.2f, car.transform.position.x);

        int videos = Admob.Instance().videoRequests;
        // Stretching the box 20 units along z makes the hit certain. It must deactivate the car,
        // freeze the score and add exactly one video request.
        Box("Enemy", car.transform.position).GetComponent<Collider>().size = new Vector3(1, 1, 20);
        Engine.Frame(0.25f);
        string score = driver.scoreText.text;
        Run(1);
        Assert.False(car.activeSelf);
        Assert.Equal((score, videos + 1), (driver.scoreText.text, Admob.Instance().videoRequests));
    }
}
