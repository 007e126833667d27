/*
 * Sets up a driving level from values stored in PlayerPrefs and then runs its timed events. Awake
 * activates the chosen car and points the RCC camera at it. Start reads the "Level" key to choose
 * the level object and place the car, to show the level's intro text and icons, and to apply
 * per-level options such as fog, the fuel display or a disabled brake control; it also sets the
 * steering mode from "Controls". The rest runs on Invoke timers queued in Start: a 3-2-1 countdown
 * that holds the car's controller off until about three seconds in, a schedule that swaps which of
 * three traffic groups is visible, and red and green signal changes on three levels. The scheduled
 * methods share no state beyond the scene objects they toggle, and each one only switches
 * GameObjects or components on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Level roots, one per level: level N activates Levels[N - 1], so reaching level 26 needs at
    /// least 26 entries. LevelFunc never deactivates an entry, so any entry left active in the
    /// scene stays active.
    /// </summary>
    public GameObject[] Levels;

    /// <summary>
    /// Spawn pose for each level, indexed like Levels. position is applied as a world position and
    /// rotation as local Euler angles in degrees.
    /// </summary>
    public Vector3[] position;
    public Vector3[] rotation;

    /// <summary>
    /// Countdown parent whose children 0, 1 and 2 are shown one after another by the Three, Two and
    /// One methods.
    /// </summary>
    public GameObject Numbering;
    public Transform mainCamera;
    /// <summary>
    /// Selectable cars. Index i holds the car for CarSelected value i + 1, which is why carStops
    /// and carStarts index with CarSelected - 1.
    /// </summary>
    public GameObject[] car;
    /// <summary>
    /// Holds two children that each contain ten icon objects; checkForLevelsIconName turns on the
    /// same icon index under both children.
    /// </summary>
    public GameObject levels_Icons_Name;
    /// <summary>
    /// Only its RCC_UIController component is touched, and only on levels 6 and 14, where Start
    /// disables it.
    /// </summary>
    public GameObject brakeButton;

    /// <summary>
    /// Three traffic groups. The Traffic_*_Active methods keep at most one of them visible at a
    /// time, and Traffic_DeActive hides all three.
    /// </summary>
    public GameObject traffic_1;
    public GameObject traffic_2;
    public GameObject traffic_3;

    /// <summary>
    /// Each signal pair is a red parent and a green parent with matching children: child i of both
    /// parents forms one light, and the scheduled methods show one colour and hide the other at
    /// that index. Pair 1 serves level 8, pair 2 level 19 and pair 3 level 25.
    /// </summary>
    public GameObject TrafficSignalRed_1;
    public GameObject TrafficSignalGreen_1;

    public GameObject TrafficSignalRed_2;
    public GameObject TrafficSignalGreen_2;

    public GameObject TrafficSignalRed_3;
    public GameObject TrafficSignalGreen_3;

    /// <summary>
    /// Start swaps these on levels 3 and 12 (timer hidden, fuel shown); on every other level both
    /// keep the state they have in the scene.
    /// </summary>
    public GameObject FuelText;
    public GameObject TimerText;

    /// <summary>
    /// Parent of ten intro messages at child indices 0 to 9. One is shown per level, and all ten
    /// are hidden four seconds later.
    /// </summary>
    public GameObject startingText;

    /// <summary>
    /// Coin balance label, refreshed from the "Coins" key in Start and again on every frame in
    /// Update.
    /// </summary>
    public Text coins_Text;

    /// <summary>
    /// Runs before Start, so the chosen car is already active when LevelFunc looks it up by tag.
    /// </summary>
    private void Awake()
    {
        // Each branch activates one car, points the camera at it and sets the follow distance and
        // height; for example, CarSelected 2 activates car[1] with distance 14 and height 6. Any
        // other value, including the 0 that GetInt returns when the key is absent, activates no
        // car and leaves the camera settings as they were.
        if(PlayerPrefs.GetInt("CarSelected") == 1)
        {
            car[0].SetActive(true);
            mainCamera.GetComponent<RCC_Camera>().playerCar = car[0].transform;
            mainCamera.GetComponent<RCC_Camera>().distance = 14;
            mainCamera.GetComponent<RCC_Camera>().height = 7;
        }
        else if (PlayerPrefs.GetInt("CarSelected") == 2)
        {
            car[1].SetActive(true);
            mainCamera.GetComponent<RCC_Camera>().playerCar = car[1].transform;
            mainCamera.GetComponent<RCC_Camera>().distance = 14;
            mainCamera.GetComponent<RCC_Camera>().height = 6;
        }
        else if (PlayerPrefs.GetInt("CarSelected") == 3)
        {
            car[2].SetActive(true);
            mainCamera.GetComponent<RCC_Camera>().playerCar = car[2].transform;
            mainCamera.GetComponent<RCC_Camera>().distance = 14;
            mainCamera.GetComponent<RCC_Camera>().height = 7;
        }
    }

    /// <summary>
    /// Order matters here. LevelFunc locates the car through the "Vehicle" tag, which relies on Awake
    /// having activated it. The Invoke calls only queue work, so the steps that follow still run in
    /// this same frame.
    /// </summary>
    private void Start()
    {
        // GetInt falls back to 0 when "Coins" has never been saved, so a new player sees 0.
        coins_Text.text = PlayerPrefs.GetInt("Coins", 0).ToString();

        // The traffic and signal timers are measured from this frame, not from the end of the
        // countdown. A traffic event at 5 s therefore fires about 2 s after the car is released at
        // 3.0 s.
        TrafficFunc();
        checkForLevelsIconName();
        // Timeline relative to Start: numbaring runs at 0.2 s and queues the countdown, carStops
        // runs at 0.5 s, digit 3 shows from 0.3 to 0.9 s, 2 from 1.1 to 1.8 s and 1 from 2.1 to
        // 2.7 s, and carStarts with SoundOn run at 3.0 s. The car's controller is therefore off
        // from 0.5 s to 3.0 s.
        Invoke("carStops",0.5f);
        Invoke("numbaring", 0.2f);
        MobileController();
        LevelFunc();
        TrafficSignalFunc();
        // No level number appears in more than one of these branches, so at most one per-level
        // option applies. Levels without a branch keep the scene's own fog, brake and display
        // settings.
        if(PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 14)
        {
            // Disabling the component stops Unity from calling its per-frame methods, while the
            // button object itself stays active.
            brakeButton.GetComponent<RCC_UIController>().enabled = false;
        }
        else if(PlayerPrefs.GetInt("Level") == 9 || PlayerPrefs.GetInt("Level") == 17)
        {
            // RenderSettings belong to the active scene, so the fog covers the whole level. The
            // density value is used by the exponential fog modes.
            RenderSettings.fog = true;
            RenderSettings.fogDensity = 0.04f;
        }
        else if(PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 12)
        {
            // On levels 3 and 12 the fuel display replaces the timer.
            TimerText.SetActive(false);
            FuelText.SetActive(true);
        }
    }

    private void Update()
    {
        // Reading PlayerPrefs on every frame lets coins saved by any other script show up on the
        // next frame, without a direct link to this label.
        coins_Text.text = PlayerPrefs.GetInt("Coins", 0).ToString();
    }

    /// <summary>
    /// Puts RCC into mobile input on every level, then picks the steering mode from the "Controls"
    /// string: Arrows uses neither wheel nor tilt, Steering uses the on-screen wheel and Tilt uses
    /// the accelerometer. The comparison is exact and case-sensitive. Any other value, or a missing
    /// key, leaves both steering flags as RCC_Settings already had them.
    /// </summary>
    void MobileController()
    {
        RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
        if (PlayerPrefs.GetString("Controls") == "Arrows")
        {
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            RCC_Settings.instance.useAccelerometerForSteering = false;
        }
        else if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCC_Settings.instance.useSteeringWheelForSteering = true;
            RCC_Settings.instance.useAccelerometerForSteering = false;
        }
        else if (PlayerPrefs.GetString("Controls") == "Tilt")
        {
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            RCC_Settings.instance.useAccelerometerForSteering = true;
        }
    }

    /// <summary>
    /// Maps level N to index N - 1: it activates Levels[N - 1] and moves the object found with the
    /// "Vehicle" tag to position[N - 1] and rotation[N - 1]. For example, level 12 uses Levels[11],
    /// position[11] and rotation[11]. Levels outside 1 to 26, including 0 from a missing key, match
    /// no case, so no level root is activated and the car keeps its scene pose.
    /// </summary>
    void LevelFunc()
    {
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 1:
                Levels[0].gameObject.SetActive(true);
                // The position is set in world space but the rotation as local Euler angles; these
                // match world angles only when the car has no parent.
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[0];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[0];
                break;
            case 2:
                Levels[1].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[1];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[1];
                break;
            case 3:
                Levels[2].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[2];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[2];
                break;
            case 4:
                Levels[3].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[3];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[3];
                break;
            case 5:
                Levels[4].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[4];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[4];
                break;
            case 6:
                Levels[5].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[5];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[5];
                break;
            case 7:
                Levels[6].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[6];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[6];
                break;
            case 8:
                Levels[7].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[7];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[7];
                break;
            case 9:
                Levels[8].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[8];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[8];
                break;
            case 10:
                Levels[9].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[9];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[9];
                break;
            case 11:
                Levels[10].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[10];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[10];
                break;
            case 12:
                Levels[11].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[11];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[11];
                break;
            case 13:
                Levels[12].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[12];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[12];
                break;
            case 14:
                Levels[13].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[13];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[13];
                break;
            case 15:
                Levels[14].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[14];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[14];
                break;
            case 16:
                Levels[15].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[15];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[15];
                break;
            case 17:
                Levels[16].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[16];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[16];
                break;
            case 18:
                Levels[17].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[17];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[17];
                break;
            case 19:
                Levels[18].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[18];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[18];
                break;
            case 20:
                Levels[19].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[19];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[19];
                break;
            case 21:
                Levels[20].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[20];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[20];
                break;
            case 22:
                Levels[21].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[21];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[21];
                break;
            case 23:
                Levels[22].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[22];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[22];
                break;
            case 24:
                Levels[23].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[23];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[23];
                break;
            case 25:
                Levels[24].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[24];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[24];
                break;
            case 26:
                Levels[25].gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Vehicle").transform.position = position[25];
                GameObject.FindGameObjectWithTag("Vehicle").transform.localEulerAngles = rotation[25];
                break;
        }
    }

    /// <summary>
    /// These delays add to the 0.2 s at which numbaring itself runs. Invoke finds each method by
    /// its string name on this component, so renaming a scheduled method means changing its string
    /// as well, or that step will not run.
    /// </summary>
    void numbaring()
    {
        Invoke("Three_On", 0.1f);
        Invoke("Three_Off", 0.7f);
        Invoke("Two_On", 0.9f);
        Invoke("Two_Off", 1.6f);
        Invoke("One_On", 1.9f);
        Invoke("One_Off", 2.5f);
        Invoke("carStarts", 2.8f);
        Invoke("SoundOn", 2.8f);
    }

    /// <summary>
    /// Three_On through One_Off each toggle one countdown child by index, so Numbering needs at
    /// least three children or GetChild throws.
    /// </summary>
    void Three_On()
    {
        Numbering.gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    void Three_Off()
    {
        Numbering.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Two_On()
    {
        Numbering.gameObject.transform.GetChild(1).gameObject.SetActive(true);
    }

    void Two_Off()
    {
        Numbering.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void One_On()
    {
        Numbering.gameObject.transform.GetChild(2).gameObject.SetActive(true);
    }

    void One_Off()
    {
        Numbering.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off the selected car's RCC_CarControllerV3 component during the countdown. The index
    /// is CarSelected - 1, so CarSelected 3 targets car[2], the same car Awake activated from the
    /// same key.
    /// </summary>
    void carStops()
    {
       car[PlayerPrefs.GetInt("CarSelected")-1].GetComponent<RCC_CarControllerV3>().enabled = false;
    }

    /// <summary>
    /// Runs at 3.0 s together with SoundOn and computes the same index, so it re-enables the
    /// component that carStops turned off.
    /// </summary>
    void carStarts()
    {
        car[PlayerPrefs.GetInt("CarSelected") - 1].GetComponent<RCC_CarControllerV3>().enabled = true;
    }

    /// <summary>
    /// Enables the AudioSource on this same GameObject at the end of the countdown. If there is no
    /// such component, GetComponent returns null and the assignment throws.
    /// </summary>
    void SoundOn()
    {
        GetComponent<AudioSource>().enabled = true;
    }

    /// <summary>
    /// Shows the intro message and the pair of icons for the current level; each level from 1 to 26
    /// falls in exactly one branch. The message index and the icon index differ: level 5 shows
    /// startingText child 9 and icon 2, and level 1 shows message 4 and icon 9. Each branch queues
    /// startLevelText_DeActive four seconds out, which hides only the message, so the icons stay
    /// on.
    /// </summary>
    void checkForLevelsIconName()
    {
        if (PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 11 || PlayerPrefs.GetInt("Level") == 22)
        {
            startingText.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            // Both children of levels_Icons_Name hold the same set of icons, so both copies of the
            // chosen icon are shown together.
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        } 
        else if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 14)
        {
            // Levels 6 and 14, which also lose their brake control in Start, show message 1 and
            // icon 1.
            startingText.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 16)
        {
            startingText.gameObject.transform.GetChild(9).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive", 4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(2).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 10 || PlayerPrefs.GetInt("Level") == 18 || PlayerPrefs.GetInt("Level") == 23)
        {
            startingText.gameObject.transform.GetChild(7).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(3).gameObject.SetActive(true);
        } 
        else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 13 || PlayerPrefs.GetInt("Level") == 21)
        {
            startingText.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(4).gameObject.SetActive(true);
        } 
        else if (PlayerPrefs.GetInt("Level") == 9 || PlayerPrefs.GetInt("Level") == 17)
        {
            // Levels 9 and 17, the fog levels set in Start, show message 8 and icon 5.
            startingText.gameObject.transform.GetChild(8).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(5).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(5).gameObject.SetActive(true);
        } 
        else if (PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 19 || PlayerPrefs.GetInt("Level") == 25)
        {
            // Levels 8, 19 and 25, the three signal levels, share message 3 and icon 6.
            startingText.gameObject.transform.GetChild(3).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(6).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(6).gameObject.SetActive(true);
        } 
        else if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 12)
        {
            // Levels 3 and 12, the fuel levels, share message 6 and icon 7.
            startingText.gameObject.transform.GetChild(6).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(7).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(7).gameObject.SetActive(true);
        } 
        else if (PlayerPrefs.GetInt("Level") == 2 ||  PlayerPrefs.GetInt("Level") == 15 || PlayerPrefs.GetInt("Level") == 26)
        {
            startingText.gameObject.transform.GetChild(5).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(8).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(8).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 20 || PlayerPrefs.GetInt("Level") == 24)
        {
            startingText.gameObject.transform.GetChild(4).gameObject.SetActive(true);
            Invoke("startLevelText_DeActive",4f);
            levels_Icons_Name.gameObject.transform.GetChild(0).gameObject.transform.GetChild(9).gameObject.SetActive(true);
            levels_Icons_Name.gameObject.transform.GetChild(1).gameObject.transform.GetChild(9).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all ten messages instead of tracking which one was shown, so it needs no level number.
    /// startingText must therefore have at least ten children, or GetChild throws.
    /// </summary>
    void startLevelText_DeActive()
    {
        startingText.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(2).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(3).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(5).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(6).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(7).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(8).gameObject.SetActive(false);
        startingText.gameObject.transform.GetChild(9).gameObject.SetActive(false);
    }

    /// <summary>
    /// Queues a per-level sequence of traffic changes, with times in seconds from Start. Each
    /// switch is a Traffic_DeActive followed a few seconds later by the next Traffic_*_Active,
    /// which leaves a short gap with no group visible. Every branch ends on an Active call, so the
    /// last group shown stays visible for the rest of the level. Level 16 has no branch and, like
    /// any level outside 1 to 26, keeps the groups as placed in the scene.
    /// </summary>
    void TrafficFunc()
    {
        if (PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 8 ||  PlayerPrefs.GetInt("Level") == 9 || PlayerPrefs.GetInt("Level") == 25)
        {
            // For levels 7, 8, 9 and 25, group 1 shows from 5 s, is hidden from 60 to 63 s, shows
            // again until 80 s, and then shows from 85 s onward.
            Invoke("Traffic_1_Active", 5f);

            Invoke("Traffic_DeActive", 60f);
            Invoke("Traffic_1_Active", 63f);

            Invoke("Traffic_DeActive", 80f);
            Invoke("Traffic_1_Active", 85f);
        }
        else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 13)
        {
            // The same group is used throughout: group 2 from 5 s, with gaps of 3 s at 40 s, 2 s
            // at 85 s and 3 s at 120 s.
            Invoke("Traffic_2_Active", 5f);

            Invoke("Traffic_DeActive", 40f);
            Invoke("Traffic_2_Active", 43f);

            Invoke("Traffic_DeActive", 85f);
            Invoke("Traffic_2_Active", 87f);

            Invoke("Traffic_DeActive", 120f);
            Invoke("Traffic_2_Active", 123f);
        }
        else if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 26)
        {
            // On levels 1 and 26, no group is shown by this code until 40 s: group 2 first, then
            // group 3 at 80 s after a 10 s gap, then group 1 at 135 s after a 15 s gap.
            Invoke("Traffic_2_Active", 40f);

            Invoke("Traffic_DeActive", 70f);
            Invoke("Traffic_3_Active", 80f);

            Invoke("Traffic_DeActive", 120f);
            Invoke("Traffic_1_Active", 135f);
        }
        else if (PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 17 || PlayerPrefs.GetInt("Level") == 22)
        {
            Invoke("Traffic_1_Active", 5f);

            Invoke("Traffic_DeActive", 25f);
            Invoke("Traffic_3_Active", 28f);

            Invoke("Traffic_DeActive", 60f);
            Invoke("Traffic_3_Active", 65f);

            Invoke("Traffic_DeActive", 100f);
            Invoke("Traffic_2_Active", 120f);
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            // Level 3 waits 45 s before group 3 appears and switches to group 1 at 115 s.
            Invoke("Traffic_3_Active", 45f);

            Invoke("Traffic_DeActive", 110f);
            Invoke("Traffic_1_Active", 115f);
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            Invoke("Traffic_3_Active", 5f);

            Invoke("Traffic_DeActive", 70f);
            Invoke("Traffic_1_Active", 75f);
        }
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            // Level 6 makes its last switch at 43 s, the earliest final switch of any branch.
            Invoke("Traffic_3_Active", 20f);

            Invoke("Traffic_DeActive", 40f);
            Invoke("Traffic_3_Active", 43f);
        }
        else if (PlayerPrefs.GetInt("Level") == 10)
        {
            Invoke("Traffic_1_Active", 5f);

            Invoke("Traffic_DeActive", 25f);
            Invoke("Traffic_3_Active", 28f);

            Invoke("Traffic_DeActive", 60f);
            Invoke("Traffic_3_Active", 63f);
        }
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            Invoke("Traffic_3_Active", 5f);

            Invoke("Traffic_DeActive", 30f);
            Invoke("Traffic_3_Active", 33f);

            Invoke("Traffic_DeActive", 60f);
            Invoke("Traffic_1_Active", 63f);
        }
        else if (PlayerPrefs.GetInt("Level") == 15)
        {
            // Level 15 has the latest final switch, at 137 s, after cycling groups 1, 3, 2 and 3.
            Invoke("Traffic_1_Active", 5f);

            Invoke("Traffic_DeActive", 70f);
            Invoke("Traffic_3_Active", 73f);

            Invoke("Traffic_DeActive", 95f);
            Invoke("Traffic_2_Active", 110f);

            Invoke("Traffic_DeActive", 135f);
            Invoke("Traffic_3_Active", 137f);
        }
        else if (PlayerPrefs.GetInt("Level") == 18)
        {
            Invoke("Traffic_3_Active", 10f);

            Invoke("Traffic_DeActive", 40f);
            Invoke("Traffic_3_Active", 43f);

            Invoke("Traffic_DeActive", 80f);
            Invoke("Traffic_3_Active", 83f);

            Invoke("Traffic_DeActive", 120f);
            Invoke("Traffic_3_Active", 123f);
        }
        else if (PlayerPrefs.GetInt("Level") == 19)
        {
            Invoke("Traffic_3_Active", 4f);

            Invoke("Traffic_DeActive", 40f);
            Invoke("Traffic_3_Active", 42f);

            Invoke("Traffic_DeActive", 80f);
            Invoke("Traffic_3_Active", 83f);

            Invoke("Traffic_DeActive", 120f);
            Invoke("Traffic_3_Active", 123f);
        }
        else if (PlayerPrefs.GetInt("Level") == 20)
        {
            Invoke("Traffic_1_Active", 4f);

            Invoke("Traffic_DeActive", 60f);
            Invoke("Traffic_3_Active", 62f);

            Invoke("Traffic_DeActive", 83f);
            Invoke("Traffic_2_Active", 85f);
        }
        else if (PlayerPrefs.GetInt("Level") == 21)
        {
            // Level 21 shows group 3 only from 4 s to 15 s before group 2 takes over at 20 s.
            Invoke("Traffic_3_Active", 4f);

            Invoke("Traffic_DeActive", 15f);
            Invoke("Traffic_2_Active", 20f);

            Invoke("Traffic_DeActive", 40f);
            Invoke("Traffic_3_Active", 45f);

            Invoke("Traffic_DeActive", 95f);
            Invoke("Traffic_1_Active", 98f);
        }
        else if (PlayerPrefs.GetInt("Level") == 23)
        {
            Invoke("Traffic_1_Active", 4f);

            Invoke("Traffic_DeActive", 35f);
            Invoke("Traffic_3_Active", 38f);

            Invoke("Traffic_DeActive", 55f);
            Invoke("Traffic_2_Active", 65f);

            Invoke("Traffic_DeActive", 95f);
            Invoke("Traffic_3_Active", 98f);
        }
        else if (PlayerPrefs.GetInt("Level") == 24)
        {
            Invoke("Traffic_2_Active", 5f);

            Invoke("Traffic_DeActive", 15f);
            Invoke("Traffic_3_Active", 18f);

            Invoke("Traffic_DeActive", 65f);
            Invoke("Traffic_1_Active", 70f);

            Invoke("Traffic_DeActive", 90f);
            Invoke("Traffic_3_Active", 93f);
        }
        else if (PlayerPrefs.GetInt("Level") == 11 || PlayerPrefs.GetInt("Level") == 14)
        {
            // Levels 11 and 14 keep group 3 throughout, hiding it for 5 s at 40 s and for 3 s at
            // 80 s and 120 s.
            Invoke("Traffic_3_Active", 5f);

            Invoke("Traffic_DeActive", 40f);
            Invoke("Traffic_3_Active", 45f);

            Invoke("Traffic_DeActive", 80f);
            Invoke("Traffic_3_Active", 83f);

            Invoke("Traffic_DeActive", 120f);
            Invoke("Traffic_3_Active", 123f);
        }
    }

    /// <summary>
    /// Each Active method turns one group on and the other two off, so calling one while another
    /// group is visible swaps them without a separate hide step.
    /// </summary>
    void Traffic_1_Active()
    {
        traffic_1.SetActive(true);
        traffic_2.SetActive(false);
        traffic_3.SetActive(false);
    }

    void Traffic_2_Active()
    {
        traffic_1.SetActive(false);
        traffic_2.SetActive(true);
        traffic_3.SetActive(false);
    }

    void Traffic_3_Active()
    {
        traffic_1.SetActive(false);
        traffic_2.SetActive(false);
        traffic_3.SetActive(true);
    }

    /// <summary>
    /// Creates the no-traffic gap between two groups in each schedule above.
    /// </summary>
    void Traffic_DeActive()
    {
        traffic_1.SetActive(false);
        traffic_2.SetActive(false);
        traffic_3.SetActive(false);
    }

    /// <summary>
    /// Only levels 8, 19 and 25 have signals. Each pair of calls turns light i red and later green
    /// again, and the lights change one after another: on level 8, light 0 is red from 9.5 to 19.5
    /// s and light 1 from 21.5 to 34.5 s, up to light 4 from 67.5 to 82.5 s. Level 19 drives four
    /// lights (children 0 to 3); levels 8 and 25 drive five (0 to 4).
    /// </summary>
    void TrafficSignalFunc()
    {
        if (PlayerPrefs.GetInt("Level") == 8)
        {
            Invoke("Red_Signal_1_Level_8", 9.5f);
            Invoke("Green_Signal_1_Level_8", 19.5f);

            Invoke("Red_Signal_2_Level_8", 21.5f);
            Invoke("Green_Signal_2_Level_8", 34.5f);

            Invoke("Red_Signal_3_Level_8", 37.5f);
            Invoke("Green_Signal_3_Level_8", 50.5f);

            Invoke("Red_Signal_4_Level_8", 53.5f);
            Invoke("Green_Signal_4_Level_8", 65.5f);

            Invoke("Red_Signal_5_Level_8", 67.5f);
            Invoke("Green_Signal_5_Level_8", 82.5f);
        }
        else if(PlayerPrefs.GetInt("Level") == 19)
        {
            // Level 19's red phases last 21, 15, 20 and 17 s, starting with 9.5 to 30.5 s for
            // light 0.
            Invoke("Red_Signal_1_Level_19", 9.5f);
            Invoke("Green_Signal_1_Level_19", 30.5f);

            Invoke("Red_Signal_2_Level_19", 35.5f);
            Invoke("Green_Signal_2_Level_19", 50.5f);

            Invoke("Red_Signal_3_Level_19", 55.5f);
            Invoke("Green_Signal_3_Level_19", 75.5f);

            Invoke("Red_Signal_4_Level_19", 83.5f);
            Invoke("Green_Signal_4_Level_19", 100.5f);
        }
        else if (PlayerPrefs.GetInt("Level") == 25)
        {
            // Level 25 follows the same pattern on the third signal pair. Its red phases range
            // from 10 s for light 0 to 25 s for lights 3 and 4.
            Invoke("Red_Signal_1_Level_25", 9.5f);
            Invoke("Green_Signal_1_Level_25", 19.5f);

            Invoke("Red_Signal_2_Level_25", 21.5f);
            Invoke("Green_Signal_2_Level_25", 37.5f);

            Invoke("Red_Signal_3_Level_25", 40.5f);
            Invoke("Green_Signal_3_Level_25", 55.5f);

            Invoke("Red_Signal_4_Level_25", 60.5f);
            Invoke("Green_Signal_4_Level_25", 85.5f);

            Invoke("Red_Signal_5_Level_25", 90.5f);
            Invoke("Green_Signal_5_Level_25", 115.5f);
        }
    }

    /// <summary>
    /// Turning on the red child and turning off the green child at the same index keeps one colour
    /// showing per light. The Green methods do the reverse, so index i must refer to the same light
    /// under both parents.
    /// </summary>
    void Red_Signal_1_Level_8()
    {
        TrafficSignalRed_1.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        TrafficSignalGreen_1.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Red_Signal_2_Level_8()
    {
        TrafficSignalRed_1.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        TrafficSignalGreen_1.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void Red_Signal_3_Level_8()
    {
        TrafficSignalRed_1.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        TrafficSignalGreen_1.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    void Red_Signal_4_Level_8()
    {
        TrafficSignalRed_1.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        TrafficSignalGreen_1.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }

    void Red_Signal_5_Level_8()
    {
        TrafficSignalRed_1.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        TrafficSignalGreen_1.gameObject.transform.GetChild(4).gameObject.SetActive(false);
    }



    /// <summary>
    /// Ends light 0's red phase on level 8 at 19.5 s by swapping back to the green child.
    /// </summary>
    void Green_Signal_1_Level_8()
    {
        TrafficSignalGreen_1.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        TrafficSignalRed_1.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Green_Signal_2_Level_8()
    {
        TrafficSignalGreen_1.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        TrafficSignalRed_1.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void Green_Signal_3_Level_8()
    {
        TrafficSignalGreen_1.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        TrafficSignalRed_1.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    void Green_Signal_4_Level_8()
    {
        TrafficSignalGreen_1.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        TrafficSignalRed_1.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }

    void Green_Signal_5_Level_8()
    {
        TrafficSignalGreen_1.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        TrafficSignalRed_1.gameObject.transform.GetChild(4).gameObject.SetActive(false);
    }

    /// <summary>
    /// The level 19 methods mirror the level 8 ones but act on TrafficSignalRed_2 and
    /// TrafficSignalGreen_2, covering children 0 to 3.
    /// </summary>
    void Red_Signal_1_Level_19()
    {
        TrafficSignalRed_2.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        TrafficSignalGreen_2.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Red_Signal_2_Level_19()
    {
        TrafficSignalRed_2.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        TrafficSignalGreen_2.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void Red_Signal_3_Level_19()
    {
        TrafficSignalRed_2.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        TrafficSignalGreen_2.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    void Red_Signal_4_Level_19()
    {
        TrafficSignalRed_2.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        TrafficSignalGreen_2.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }



    /// <summary>
    /// Green ends each level 19 red phase, at 30.5, 50.5, 75.5 and 100.5 s for children 0 to 3.
    /// </summary>
    void Green_Signal_1_Level_19()
    {
        TrafficSignalGreen_2.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        TrafficSignalRed_2.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Green_Signal_2_Level_19()
    {
        TrafficSignalGreen_2.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        TrafficSignalRed_2.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void Green_Signal_3_Level_19()
    {
        TrafficSignalGreen_2.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        TrafficSignalRed_2.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    void Green_Signal_4_Level_19()
    {
        TrafficSignalGreen_2.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        TrafficSignalRed_2.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }

    /// <summary>
    /// The level 25 methods use TrafficSignalRed_3 and TrafficSignalGreen_3 with children 0 to 4.
    /// </summary>
    void Red_Signal_1_Level_25()
    {
        TrafficSignalRed_3.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        TrafficSignalGreen_3.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Red_Signal_2_Level_25()
    {
        TrafficSignalRed_3.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        TrafficSignalGreen_3.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void Red_Signal_3_Level_25()
    {
        TrafficSignalRed_3.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        TrafficSignalGreen_3.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    void Red_Signal_4_Level_25()
    {
        TrafficSignalRed_3.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        TrafficSignalGreen_3.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }

    void Red_Signal_5_Level_25()
    {
        TrafficSignalRed_3.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        TrafficSignalGreen_3.gameObject.transform.GetChild(4).gameObject.SetActive(false);
    }



    /// <summary>
    /// Green ends each level 25 red phase, at 19.5, 37.5, 55.5, 85.5 and 115.5 s for children 0 to
    /// 4.
    /// </summary>
    void Green_Signal_1_Level_25()
    {
        TrafficSignalGreen_3.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        TrafficSignalRed_3.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Green_Signal_2_Level_25()
    {
        TrafficSignalGreen_3.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        TrafficSignalRed_3.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    void Green_Signal_3_Level_25()
    {
        TrafficSignalGreen_3.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        TrafficSignalRed_3.gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    void Green_Signal_4_Level_25()
    {
        TrafficSignalGreen_3.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        TrafficSignalRed_3.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }

    void Green_Signal_5_Level_25()
    {
        TrafficSignalGreen_3.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        TrafficSignalRed_3.gameObject.transform.GetChild(4).gameObject.SetActive(false);
    }
}
