/*
 * Checks objects placed in a level, each built by hand from Box objects and Scenes.Fill: coins
 * counted into a saved wallet and a per-run count, the finish bonus, a coin turning about z, the
 * alu object that asks for a banner, and the cleaner that removes traffic. Each check moves
 * objects or time with Engine.Frame and then reads labels, saved preferences and tags.
 */
using admob;
using UnityEngine;
using Xunit;

public class LevelObjectTests : EngineTest
{
    [Fact]
    public void CoinsAreCountedSavedAndTheFinishAddsABonus()
    {
        PlayerPrefs.SetInt("Coinscount", 30);
        GameObject car = Box("Player", new Vector3(0, 0, 0));
        MoveDel wallet = Scenes.Fill(car.AddComponent<MoveDel>());
        coinsCOunt run = Scenes.Fill(car.AddComponent<coinsCOunt>());
        Engine.Frame(0.02f);
        // Both wallet labels show the saved 30, and the run count starts at 0.
        Assert.Equal(("30", "30", "0"), (wallet.countText.text, wallet.countText2.text, run.countText.text));

        GameObject coin = Box("coin", new Vector3(0, 0, 0.5f));
        Engine.Frame(0.02f);
        Assert.False(coin.activeSelf);
        Assert.True(wallet.coinpickup.isPlaying);
        // One coin adds 10 to the saved wallet and to the run count, and switches the coin off.
        Assert.Equal((40, "40", "40"), (PlayerPrefs.GetInt("Coinscount"), wallet.countText.text, wallet.countText2.text));
        Assert.Equal(("10", "10", "10"), (run.countText.text, run.countText2.text, run.countText3.text));

        GameObject finish = Box("torratix", new Vector3(0, 0, 0));
        Engine.Frame(0.02f);
        // A finish that overlaps the car from the start pays nothing; moved clear to z 5, it shows
        // Congratulation and adds 100, taking 40 to 140 and leaving the run count at 10.
        Assert.False(wallet.Congratulation.activeSelf);
        finish.transform.position = new Vector3(0, 0, 5);
        Engine.Frame(0.02f);
        Assert.True(wallet.Congratulation.activeSelf);
        Assert.Equal((140, "140", "10"), (PlayerPrefs.GetInt("Coinscount"), wallet.countText.text, run.countText.text));

        Object.Destroy(car);
        Engine.Frame(0.02f);
        run = Scenes.Fill(Box("Player", new Vector3(0, 0, 0)).AddComponent<coinsCOunt>());
        Engine.Frame(0.02f);
        // A new player starts its run count at 0, while the saved wallet is kept.
        Assert.Equal("0", run.countText.text);
    }

    [Fact]
    public void CoinTurnsAboutZ()
    {
        CoinRotate coin = new GameObject("Coin").AddComponent<CoinRotate>();
        coin.rotSpeed = 90;
        Run(1);
        Vector3 side = coin.transform.rotation * Vector3.right;
        // 90 degrees a second for one second turns right (1,0,0) into up (0,1,0), a quarter turn
        // about z.
        Near(0, side.x);
        Near(1, side.y);
    }

    [Fact]
    public void EachAluObjectAsksForTheBannerOnce()
    {
        new GameObject("AdManager").AddComponent<AdManager>();
        GameObject car = Box("Player", new Vector3(0, 0, 0));
        car.AddComponent<ForAds>();
        GameObject alu = Box("alu", new Vector3(0, 0, 0));
        Engine.Frame(0.02f);
        // The alu object is switched off once touched, so after RemoveBanner no later frame asks
        // for the banner again.
        Assert.False(alu.activeSelf);
        Assert.Contains("defaultBanner", Admob.Instance().banners);
        AdManager.Instance.RemoveBanner();
        Engine.Frame(0.02f);
        Assert.Empty(Admob.Instance().banners);
    }

    [Fact]
    public void CleanerSpeedsUpAfterFourSecondsAndRemovesOnlyTraffic()
    {
        EnemyCarDestroyer cleaner = Box("Cleaner", new Vector3(0, 0, 0)).AddComponent<EnemyCarDestroyer>();
        cleaner.speed = 5;
        Run(3.5f);
        // 5 a second for 3.5 s gives z 17.5.
        Near(17.5f, cleaner.transform.position.z);
        Run(1);
        float z = cleaner.transform.position.z;
        Engine.Frame(0.25f);
        // Past four seconds one quarter-second frame moves 5, which is 20 a second, four times the
        // set speed.
        Near(z + 5, cleaner.transform.position.z);

        Box("Enemy", cleaner.transform.position + Vector3.forward * 5);
        GameObject other = Box("coin", cleaner.transform.position + Vector3.forward * 5);
        Engine.Frame(0.25f);
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        // An Enemy 5 ahead is removed in one frame, while a coin at the same spot stays.
        Assert.True(other.activeInHierarchy);
        Assert.Same(other, GameObject.FindGameObjectWithTag("coin"));
    }
}
