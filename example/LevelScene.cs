// Builds a level's scene as LevelManager's fields and their comments describe it, out of blank, named
// placeholder objects. The example plays it, and so do the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    /// <summary>
    /// Starts a fresh scene and fills it, and every field of LevelManager, as the level's scene would.
    /// </summary>
    public static LevelManager Build()
    {
        Engine.NewScene();
        GameObject manager = Make("LevelManager", true);
        manager.AddComponent<AudioSource>().enabled = false;
        LevelManager level = manager.AddComponent<LevelManager>();

        level.Levels = new GameObject[26];
        level.position = new Vector3[26];
        level.rotation = new Vector3[26];
        for (int i = 0; i < 26; i++)
        {
            level.Levels[i] = Make("Level" + (i + 1), false);
            level.position[i] = new Vector3(100 * (i + 1), 0, 50 * (i + 1));
            level.rotation[i] = new Vector3(0, 10 * (i + 1), 0);
        }

        level.Numbering = Make("Numbering", true);
        Children(level.Numbering, false, "3", "2", "1");
        level.mainCamera = Make("MainCamera", true).transform;
        level.mainCamera.gameObject.AddComponent<RCC_Camera>();
        level.car = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            level.car[i] = Make("Car" + (i + 1), false);
            level.car[i].tag = "Vehicle";
            level.car[i].AddComponent<RCC_CarControllerV3>();
        }

        level.levels_Icons_Name = Make("LevelsIconsName", true);
        foreach (GameObject icons in Children(level.levels_Icons_Name, true, "Icons1", "Icons2"))
            Children(icons, false, Names("Icon", 0, 10));
        level.brakeButton = Make("BrakeButton", true);
        level.brakeButton.AddComponent<RCC_UIController>();

        level.traffic_1 = Make("Traffic1", false);
        level.traffic_2 = Make("Traffic2", false);
        level.traffic_3 = Make("Traffic3", false);
        level.TrafficSignalRed_1 = Signals("TrafficSignalRed1", false);
        level.TrafficSignalGreen_1 = Signals("TrafficSignalGreen1", true);
        level.TrafficSignalRed_2 = Signals("TrafficSignalRed2", false);
        level.TrafficSignalGreen_2 = Signals("TrafficSignalGreen2", true);
        level.TrafficSignalRed_3 = Signals("TrafficSignalRed3", false);
        level.TrafficSignalGreen_3 = Signals("TrafficSignalGreen3", true);

        level.FuelText = Make("FuelText", false);
        level.TimerText = Make("TimerText", true);
        level.startingText = Make("StartingText", true);
        Children(level.startingText, false, Names("Text", 0, 10));
        level.coins_Text = Make("CoinsText", true).AddComponent<Text>();
        return level;
    }

    static GameObject Make(string name, bool active, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    static GameObject[] Children(GameObject parent, bool active, params string[] names) => names.Select(name => Make(name, active, parent)).ToArray();

    static string[] Names(string prefix, int first, int count) => Enumerable.Range(first, count).Select(i => prefix + i).ToArray();

    /// <summary>
    /// One colour of a signal pair: an active object whose five children, Signal1 to Signal5, are
    /// the lights of signals 1 to 5.
    /// </summary>
    static GameObject Signals(string name, bool lightsOn)
    {
        GameObject signals = Make(name, true);
        Children(signals, lightsOn, Names("Signal", 1, 5));
        return signals;
    }
}
