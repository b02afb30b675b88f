// The engine's part of the start: builds the objects of each scene the game asks for from the
// project's own components, on plain GameObjects that stand in for the scene assets (blank
// placeholders for art, sound and text). Scene files are not written.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The car chooser is recognised by build index, not by name.
    /// </summary>
    public const int CarChooser = 4;

    // Runs frames of the given step; a scene the game loaded is built, and the next frame wakes it.
    public static void Play(int frames, float step)
    {
        for (int i = 0; i < frames; i++)
            if (Engine.Frame(step))
            {
                // Built in the frame the load is reported, so the new objects wake on the next
                // frame.
                Scene scene = SceneManager.GetActiveScene();
                // A scene without a name is shown by its build index.
                System.Console.WriteLine("-- scene " + (scene.name != "" ? scene.name : "build index " + scene.buildIndex));
                Build(scene);
            }
    }

    // Builds what was loaded: "Menu", build index 4, a level or "Location"; other scenes have no
    // objects here.
    static void Build(Scene scene)
    {
        // "Menu" and "Location" are matched exactly and levels by prefix, so "City 1" and "Snow
        // 2way" both reach Level.
        if (scene.name == "Menu")
            Menu();
        else if (scene.buildIndex == CarChooser)
            Chooser();
        else if (new[] { "City", "Hill", "Snow" }.Any(scene.name.StartsWith))
            Level(scene.name);
        else if (scene.name == "Location")
            Fill(new GameObject("Canvas").AddComponent<UiManager>());
    }

    public static UiManager Menu()
    {
        UiManager ui = Fill(new GameObject("Canvas").AddComponent<UiManager>());
        // SettingPanel is the hidden placeholder that Fill just gave UiManager.
        GameObject settings = ui.SettingPanel;
        SettingManager manager = settings.AddComponent<SettingManager>();
        // The sliders and button are set before Fill, which only fills fields that are still null,
        // so these are kept.
        manager.musicVolumeSlider = Child<Slider>(settings, "MusicSlider");
        manager.musicVolumeSlider1 = Child<Slider>(settings, "MainSlider");
        manager.musicVolumeSlider2 = Child<Slider>(settings, "CarSlider");
        manager.applyBtn = Child<Button>(settings, "Apply");
        Fill(manager);
        Fill(new GameObject("Shop").AddComponent<Buy>());
        Fill(new GameObject("Coins").AddComponent<MoveDel>());
        // Built with every menu. From the second menu on, AdManager.Awake destroys the new copy
        // and the first one stays.
        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("Banner").AddComponent<BannerAdScript>();
        GameObject music = new GameObject("Music") { tag = "music" };
        music.AddComponent<DontDestroy>();
        music.AddComponent<AudioSource>().Play();
        return ui;
    }

    public static test Chooser()
    {
        Fill(new GameObject("Canvas").AddComponent<UiManager>());
        // Must be named "DataHandler", because DataImplementer.Start finds it by that name. It
        // carries over into the level, so a level reached without passing through here throws in
        // DataImplementer.Start.
        new GameObject("DataHandler").AddComponent<DataHandler>();
        GameObject preview = new GameObject("Preview");
        test chooser = preview.AddComponent<test>();
        chooser.Rotspeed = 30;
        chooser.car1 = Child(preview, "car1");
        chooser.car2 = Child(preview, "car2");
        chooser.car3 = Child(preview, "car3");
        return chooser;
    }

    // A level: "City", "Hill", "Snow" are endless, " 1" timed, " 2way" two-way. Returns the car.
    public static GameObject Level(string name)
    {
        // " 1" marks a timed level and "2way" a two-way one, and each kind gets its own car tag.
        bool timed = name.EndsWith(" 1"), twoWay = name.EndsWith("2way");
        string tag = timed ? "Player1" : twoWay ? "Player2" : "Player";
        Fill(new GameObject("Canvas").AddComponent<UiManager>());
        new GameObject("MusicStopper").AddComponent<Destroy>();

        GameObject prefabs = new GameObject("Prefabs");
        // The templates sit under an inactive parent, so they take no part in the scene
        // themselves.
        prefabs.SetActive(false);
        GameObject[] traffic = Enumerable.Range(0, 6).Select(i => Traffic(prefabs, i)).ToArray();
        GameObject[] tiles = Enumerable.Range(0, 3).Select(i => Tile(prefabs, i)).ToArray();

        GameObject car = new GameObject("Car") { tag = tag };
        car.AddComponent<Collider>().size = new Vector3(2, 1, 4);
        car.AddComponent<Animator>();
        // Program finds the car through its MoveDel.
        Fill(car.AddComponent<MoveDel>());
        Fill(car.AddComponent<coinsCOunt>());
        DataImplementer models = new GameObject("DataImplementer").AddComponent<DataImplementer>();
        models.car1 = Child(car, "car1");
        models.car2 = Child(car, "car2");
        models.car3 = Child(car, "car3");
        models.t = Child(car, "t");
        models.t1 = Child(car, "t1");
        models.t2 = Child(car, "t2");
        // car1 and t stay shown, which is also what a car choice outside 1, 2 and 3 leaves on
        // screen.
        foreach (GameObject model in new[] { models.car2, models.car3, models.t1, models.t2 })
            model.SetActive(false);

        GameObject spawner = Child(car, "CarSpawn");
        // 150 units ahead, the length of one road tile.
        spawner.transform.position = new Vector3(0, 0, 150);
        new GameObject("Camera").transform.position = new Vector3(0, 5, -10);
        GameObject active = new GameObject("CarContActive");
        if (timed)
        {
            Controller(car.AddComponent<MyCarController1>(), name).car = car;
            Spawner(spawner.AddComponent<CarSpawn>(), traffic);
            MyCarContActive1 activator = active.AddComponent<MyCarContActive1>();
            (activator.CarControl, activator.carSpawn) = (car, spawner);
            new GameObject("Road").AddComponent<tileManager1>().tilePrefab = tiles;
            GameObject.Find("Camera").AddComponent<CamFoll1>();
        }
        else if (twoWay)
        {
            Controller(car.AddComponent<MyCarController2>(), name);
            // In two-way levels CarSpawn1 starts at once, and CarSpawn2 waits like the other
            // spawners.
            Spawner(spawner.AddComponent<CarSpawn1>(), traffic, false);
            Spawner(spawner.AddComponent<CarSpawn2>(), traffic);
            MyCarContActive2 activator = active.AddComponent<MyCarContActive2>();
            (activator.CarControl, activator.carSpawn) = (car, spawner);
            new GameObject("Road").AddComponent<tileManager2>().tilePrefab = tiles;
            GameObject.Find("Camera").AddComponent<CamFoll2>();
        }
        else
        {
            Controller(car.AddComponent<MyCarController>(), name);
            Spawner(spawner.AddComponent<CarSpawn>(), traffic);
            MyCarContActive activator = active.AddComponent<MyCarContActive>();
            (activator.CarControl, activator.carSpawn) = (car, spawner);
            new GameObject("Road").AddComponent<tileManager>().tilePrefab = tiles;
            GameObject.Find("Camera").AddComponent<CamFoll>();
        }
        return car;
    }

    // The controller waits, disabled, for its MyCarContActive; Back reloads the same level.
    static T Controller<T>(T controller, string level) where T : MonoBehaviour
    {
        // The field is looked up by name. A controller type without a public levelToLoad field
        // makes GetField return null, and SetValue then throws.
        controller.enabled = false;
        typeof(T).GetField("levelToLoad").SetValue(controller, level);
        return Fill(controller);
    }

    static T Spawner<T>(T spawner, GameObject[] traffic, bool waits = true) where T : MonoBehaviour
    {
        spawner.enabled = !waits;
        // Every spawner type needs a public cars field, or this throws in the same way.
        typeof(T).GetField("cars").SetValue(spawner, traffic);
        return spawner;
    }

    static GameObject Traffic(GameObject prefabs, int number)
    {
        GameObject car = Child(prefabs, "Traffic " + number);
        car.tag = "Enemy";
        car.AddComponent<Collider>().size = new Vector3(2, 1, 4);
        // Traffic speeds run 10, 12 and so on up to 20.
        car.AddComponent<EnemyCarController>().speed = 10 + 2 * number;
        return car;
    }

    // A 150-unit road piece with coins along it.
    static GameObject Tile(GameObject prefabs, int number)
    {
        GameObject tile = Child(prefabs, "Tile " + number);
        tile.tag = "tile";
        for (int i = 0; i < 3; i++)
        {
            GameObject coin = Child(tile, "Coin");
            coin.tag = "coin";
            // Coins sit at x = -3, 0 and 3 for tiles 0, 1 and 2, at z 40, 80 and 120 along the
            // 150-unit tile.
            coin.transform.position = new Vector3(3 * (number - 1), 0, 40 + 40 * i);
            coin.AddComponent<Collider>();
            coin.AddComponent<CoinRotate>().rotSpeed = 90;
        }
        return tile;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new() => Fill(Child(parent, name).AddComponent<T>());

    // Sets every empty public field that holds an object, sound, text, animator, sprite, button or
    // slider to a blank placeholder named after the field; placeholder objects start hidden.
    public static T Fill<T>(T component) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            // Fields that are already set are left alone, so a caller sets its own parts before
            // calling Fill.
            if (field.GetValue(component) != null)
                continue;
            System.Type type = field.FieldType;
            // Sprite is not a Component, so it is made directly.
            if (type == typeof(Sprite))
                field.SetValue(component, new Sprite { name = field.Name });
            else if (type == typeof(GameObject))
            {
                GameObject placeholder = new GameObject(field.Name);
                // Hidden so that panels such as brokenPanel start closed. Program spots a crash by
                // this one turning on.
                placeholder.SetActive(false);
                field.SetValue(component, placeholder);
            }
            else if (typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type) && type != typeof(Transform))
            {
                GameObject placeholder = new GameObject(field.Name);
                if (type == typeof(Button))
                    placeholder.AddComponent<Image>();
                // AddComponent<T> is called through reflection because the type is known only from
                // the field.
                Component part = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(placeholder, null);
                field.SetValue(component, part);
            }
        }
        return component;
    }
}
