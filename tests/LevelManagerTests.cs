/*
 * Plays LevelManager on the placeholder scene that LevelScene builds and checks which objects end
 * up active or enabled, and what values are set, at chosen game times. Each test sets PlayerPrefs
 * keys, builds a new scene through Play and moves Engine's simulated clock forward with
 * Engine.Play. The tests share static state (PlayerPrefs, RCC_Settings.instance, Engine's object
 * list and Time.time), so parallel runs are turned off and the constructor resets that state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays LevelManager on the example's scene, from fresh PlayerPrefs and RCC settings, with
/// car 2 chosen unless the test says otherwise. A new scene resets the rest.
/// </summary>
public class LevelManagerTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test.
    /// </summary>
    public LevelManagerTests()
    {
        PlayerPrefs.DeleteAll();
        // The instance is static, so without this a steering flag or controller type that one test
        // set would leak into the next.
        RCC_Settings.instance = new RCC_Settings();
        // With 2, level.car[1], named Car2, is the car the tests expect to see active.
        PlayerPrefs.SetInt("CarSelected", 2);
    }

    /// <summary>
    /// Level has to be set before Engine.Play, whose first call on a new scene runs Awake, Start
    /// and one frame at time 0. So Play(n, 0) stops right after that first frame, and a later
    /// Engine.Play carries on from there.
    /// </summary>
    static LevelManager Play(int levelNumber, float until)
    {
        PlayerPrefs.SetInt("Level", levelNumber);
        LevelManager level = LevelScene.Build();
        Engine.Play(until);
        return level;
    }

    /// <summary>
    /// Children are kept in creation order, so index 0 of Numbering is "3" and index 0 of a signal
    /// group is Signal1.
    /// </summary>
    static GameObject Child(GameObject parent, int index) => parent.transform.GetChild(index).gameObject;

    /// <summary>
    /// Only activeSelf is checked, not the hierarchy. No active object gives "", and a name that
    /// occurs twice shows twice, as in "Icon2 Icon2".
    /// </summary>
    static string ActiveNames(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));

    [Fact]
    public void CarSelectedActivatesThatCarAloneAndTheCameraFollowsIt()
    {
        LevelManager level = Play(0, 0);

        Assert.Equal("Car2", ActiveNames(level.car));
        RCC_Camera camera = level.mainCamera.GetComponent<RCC_Camera>();
        Assert.Same(level.car[1].transform, camera.playerCar);
        Assert.Equal(14, camera.distance);
        Assert.Equal(6, camera.height);
    }

    [Fact]
    public void CoinsShowAndANewValueShowsOnTheNextFrame()
    {
        PlayerPrefs.SetInt("Coins", 120);
        LevelManager level = Play(0, 0);
        Assert.Equal("120", level.coins_Text.text);

        PlayerPrefs.SetInt("Coins", 125);
        // Moves the clock from 0 to one frame time, so at least one more Update runs.
        Engine.Play(Engine.FrameTime);
        Assert.Equal("125", level.coins_Text.text);
    }

    [Fact]
    public void TiltControlsAreMobileWithTheAccelerometerAlone()
    {
        PlayerPrefs.SetString("Controls", "Tilt");
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        Play(0, 0);

        Assert.Equal(RCC_Settings.ControllerType.Mobile, RCC_Settings.instance.controllerType);
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
    }

    [Fact]
    public void LevelActivatesItsRootAloneAndPutsTheCarAtItsSpawn()
    {
        LevelManager level = Play(5, 0);

        Assert.Equal("Level5", ActiveNames(level.Levels));
        Assert.Equal(level.position[4], level.car[1].transform.position);
        Assert.Equal(level.rotation[4], level.car[1].transform.localEulerAngles);
    }

    [Fact]
    public void CountdownHoldsTheCarShowsThreeTwoOneAndReleasesItWithSound()
    {
        LevelManager level = Play(0, 0);
        RCC_CarControllerV3 controller = level.car[1].GetComponent<RCC_CarControllerV3>();
        AudioSource sound = level.GetComponent<AudioSource>();
        GameObject[] digits = { Child(level.Numbering, 0), Child(level.Numbering, 1), Child(level.Numbering, 2) };
        string shown = "";

        // Steps one frame at a time. An Invoke that falls due sooner puts a frame on its own time
        // first.
        while (Time.time < 3.5f)
        {
            Engine.Play(Time.time + Engine.FrameTime);
            string now = ActiveNames(digits);
            Assert.True(now.Length <= 1, $"{now} show at once at {Time.time} s");
            // A digit that stays up for many frames is added once, so "321" means 3, then 2, then
            // 1.
            if (now != "" && !shown.EndsWith(now))
                shown += now;
            Assert.Equal(Time.time < 0.5f || Time.time >= 3f, controller.enabled);
            Assert.Equal(Time.time >= 3f, sound.enabled);
        }
        Assert.Equal("321", shown);
        Assert.Equal("", ActiveNames(digits));
    }

    [Fact]
    public void LevelIntroShowsItsTextForFourSecondsAndItsIconsInBothGroups()
    {
        LevelManager level = Play(5, 3.9f);
        GameObject[] texts = Enumerable.Range(0, 10).Select(i => Child(level.startingText, i)).ToArray();
        // Takes 10 icons from each of the two groups, 20 objects in all.
        GameObject[] icons = Enumerable.Range(0, 2).SelectMany(g => Enumerable.Range(0, 10).Select(i => Child(Child(level.levels_Icons_Name, g), i))).ToArray();

        Assert.Equal("Text9", ActiveNames(texts));
        Assert.Equal("Icon2 Icon2", ActiveNames(icons));

        // Goes on from 3.9 s in the same scene, so it can only pass if the text is switched off by
        // 4 s.
        Engine.Play(4f);
        Assert.Equal("", ActiveNames(texts));
        Assert.Equal("Icon2 Icon2", ActiveNames(icons));
    }

    [Fact]
    public void TrafficWavesOfLevel3()
    {
        LevelManager level = Play(3, 0);

        foreach ((float time, string traffic) in new[] { (44.9f, ""), (45f, "Traffic3"), (109.9f, "Traffic3"), (110f, ""), (115f, "Traffic1"), (150f, "Traffic1") })
        {
            // Each step is capped at the given time, so a frame falls exactly on 44.9 and on 45.
            // That is what makes these limits exact.
            Engine.Play(time);
            Assert.Equal(traffic, ActiveNames(level.traffic_1, level.traffic_2, level.traffic_3));
        }
    }

    [Fact]
    public void FirstSignalOfLevel19TurnsRedThenGreen()
    {
        LevelManager level = Play(19, 0);
        GameObject red = Child(level.TrafficSignalRed_2, 0);
        GameObject green = Child(level.TrafficSignalGreen_2, 0);

        foreach ((float time, bool isRed) in new[] { (9.4f, false), (9.5f, true), (30.4f, true), (30.5f, false) })
        {
            Engine.Play(time);
            Assert.Equal(isRed, red.activeSelf);
            Assert.Equal(!isRed, green.activeSelf);
        }
    }

    [Fact]
    public void LevelConditionsTakeTheBrakeAddFogOrSwapTheTimerForFuel()
    {
        LevelManager level = Play(6, 0);
        Assert.False(level.brakeButton.GetComponent<RCC_UIController>().enabled);

        // Build calls Engine.NewScene, which turns fog off again, so the fog seen here comes from
        // level 9 alone.
        Play(9, 0);
        Assert.True(RenderSettings.fog);
        Assert.Equal(0.04f, RenderSettings.fogDensity);

        level = Play(3, 0);
        Assert.Equal("FuelText", ActiveNames(level.TimerText, level.FuelText));
    }

    // The branches that the jobs rest on.

    [Fact]
    public void CarSelectedUnsetActivatesNoCarAndLeavesTheCamera()
    {
        // This also removes CarSelected, so GetInt gives its default of 0.
        PlayerPrefs.DeleteAll();
        LevelManager level = Play(0, 0);

        Assert.Equal("", ActiveNames(level.car));
        RCC_Camera camera = level.mainCamera.GetComponent<RCC_Camera>();
        Assert.Null(camera.playerCar);
        Assert.Equal(0, camera.distance);
        Assert.Equal(0, camera.height);
    }

    [Fact]
    public void ControlsUnsetLeaveBothSteeringFlags()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        RCC_Settings.instance.useAccelerometerForSteering = true;
        Play(0, 0);

        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
    }

    [Fact]
    public void LevelOutsideOneTo26ActivatesNoLevelAndLeavesTheCar()
    {
        LevelManager level = Play(27, 0);

        Assert.Equal("", ActiveNames(level.Levels));
        // new Vector3() is (0, 0, 0). LevelScene never sets a car's transform, so this is where a
        // car starts.
        Assert.Equal(new Vector3(), level.car[1].transform.position);
        Assert.Equal(new Vector3(), level.car[1].transform.localEulerAngles);
    }

    [Fact]
    public void Level16GetsNoTraffic()
    {
        LevelManager level = Play(16, 0);

        // Checks every frame up to 150 s, so a traffic object that is active for even one frame
        // fails the test.
        while (Time.time < 150)
        {
            Engine.Play(Time.time + Engine.FrameTime);
            Assert.Equal("", ActiveNames(level.traffic_1, level.traffic_2, level.traffic_3));
        }
    }

    [Fact]
    public void LevelInNoConditionGroupKeepsTheBrakeNoFogAndTheTimer()
    {
        LevelManager level = Play(1, 0);

        Assert.True(level.brakeButton.GetComponent<RCC_UIController>().enabled);
        Assert.False(RenderSettings.fog);
        Assert.Equal("TimerText", ActiveNames(level.TimerText, level.FuelText));
    }
}
