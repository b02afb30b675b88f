using System;
using System.IO;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test starts from fresh settings and its own data folder, and
// ends by emptying the scene, objects kept across loads included.
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-tests", Guid.NewGuid().ToString("N"));
        Time.timeScale = 1;
        Input.acceleration = new Vector3(0, 0, 0);
        Input.touches = new Touch[0];
        Input.SetAxis("Horizontal", 0);
        AdManager.Instance = null;
        Admob.Instance().banners.Clear();
        Admob.Instance().videoRequests = 0;
    }

    public void Dispose()
    {
        SceneManager.LoadScene("");
        Engine.Frame(0);
        Component kept;
        while ((kept = (Component)UnityEngine.Object.FindObjectOfType<AdManager>() ?? UnityEngine.Object.FindObjectOfType<DataHandler>()
            ?? (Component)UnityEngine.Object.FindObjectOfType<DontDestroy>() ?? UnityEngine.Object.FindObjectOfType<DontDestroy1>()) != null)
        {
            UnityEngine.Object.Destroy(kept.gameObject);
            Engine.Frame(0);
        }
    }

    protected static void Run(float seconds, float step = 0.25f)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++)
            Engine.Frame(step);
    }

    // A level as Scenes builds it, with the car choice and the ad manager the menu hands on.
    protected static GameObject Level(string name, int carSel = 1)
    {
        new GameObject("DataHandler").AddComponent<DataHandler>().carSel = carSel;
        new GameObject("AdManager").AddComponent<AdManager>();
        return Scenes.Level(name);
    }

    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Box(string tag, Vector3 position)
    {
        GameObject box = new GameObject(tag) { tag = tag };
        box.transform.position = position;
        box.AddComponent<Collider>();
        return box;
    }

    protected static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);
}
