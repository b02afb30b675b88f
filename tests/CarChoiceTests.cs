/*
 * Follows the car choice into a level: the car picked in the chooser is the one shown in City, the
 * preview turns and steps through its slots, a choice that matches no car changes nothing, and a
 * level reached from the menu with no choice drives the first car.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CarChoiceTests : EngineTest
{
    [Fact]
    public void ChosenCarIsTheOneShownInTheLevel()
    {
        SceneManager.LoadScene(Scenes.CarChooser);
        Scenes.Play(2, 0.02f);
        Find<test>().Car3();
        SceneManager.LoadScene("City");
        Scenes.Play(2, 0.02f);
        DataImplementer models = Find<DataImplementer>();
        // Only the third car and the sixth model are expected on after Car3.
        Assert.Equal(new[] { false, false, true, false, false, true },
            new[] { models.car1, models.car2, models.car3, models.t, models.t1, models.t2 }.Select(m => m.activeSelf));
    }

    [Fact]
    public void PreviewSpinsAndStepsThroughTheSlots()
    {
        new GameObject("DataHandler").AddComponent<DataHandler>();
        test chooser = Scenes.Chooser();
        Engine.Frame(0.5f);
        Vector3 facing = chooser.transform.rotation * Vector3.forward;
        // 0.2588 is sin 15°, the x that forward gets after a 15-degree turn about y, so half a
        // second turns the preview 15 degrees.
        Near(0.258819f, facing.x);

        chooser.Next();
        Assert.Equal((false, true), (chooser.car1.activeSelf, chooser.car2.activeSelf));
        chooser.Next();
        Assert.Equal((false, false), (chooser.car1.activeSelf, chooser.car2.activeSelf));
        chooser.Before();
        chooser.Before();
        Assert.Equal((true, false), (chooser.car1.activeSelf, chooser.car2.activeSelf));
        // Before on the first slot and then Next is expected to show the second car, which holds
        // only if Before stays on the first slot.
        chooser.Before();
        chooser.Next();
        Assert.Equal((false, true), (chooser.car1.activeSelf, chooser.car2.activeSelf));
    }

    [Fact]
    public void UnknownCarChoiceLeavesEveryModelAsItWas()
    {
        Level("City", carSel: 0);
        Engine.Frame(0.02f);
        DataImplementer models = Find<DataImplementer>();
        Assert.Equal(new[] { true, false, false, true, false, false },
            new[] { models.car1, models.car2, models.car3, models.t, models.t1, models.t2 }.Select(m => m.activeSelf));
    }

    [Fact]
    public void LevelWithNoCarChosenDrivesTheFirstCar()
    {
        UiManager ui = Scenes.Menu();
        Scenes.Play(1, 0.02f);
        ui.Play();
        ui.City();
        ui.MainCity();
        Scenes.Play(2, 0.02f);
        MyCarController driver = Find<MyCarController>();
        GameObject car = driver.gameObject;
        // Four quarter-second frames must move the car forward and lift the score above 0 even
        // though no car was chosen.
        Scenes.Play(4, 0.25f);
        Assert.True(car.transform.position.z > 0 && int.Parse(driver.scoreText.text) > 0);
        DataImplementer models = Find<DataImplementer>();
        Assert.Equal((true, false, false), (models.car1.activeSelf, models.car2.activeSelf, models.car3.activeSelf));
    }
}
