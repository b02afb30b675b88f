/*
 * Loads scene 7 through SnowLevelLoader and records the slider value and the percent text after
 * each frame until Engine.Frame reports the load done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoaderTests : EngineTest
{
    [Fact]
    public void LoadingScreenShowsProgressUntilTheSceneIsActive()
    {
        SnowLevelLoader loader = Scenes.Fill(new GameObject("Loader").AddComponent<SnowLevelLoader>());
        Engine.Frame(0.02f);
        loader.LoadLevel(7);
        Assert.True(loader.LoadingScreen.activeSelf);
        var shown = new List<(float, string)> { (loader.slider.value, loader.progressText.text) };
        bool loaded;
        do
        {
            loaded = Engine.Frame(0.02f);
            shown.Add((loader.slider.value, loader.progressText.text));
        } while (!loaded);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal((0f, "0%"), shown[0]);
        // One value strictly between 0 and 1 is enough, so the load may take any number of frames.
        Assert.Contains(shown, s => s.Item1 > 0 && s.Item1 < 1);
        Assert.Equal((1f, "100%"), shown[shown.Count - 1]);
    }
}
