// The start: does the engine's part for one level. Each Key=Value argument sets that PlayerPrefs key, as
// an int where the value is a number and as a string otherwise; then it builds the level's scene, plays
// it for 150 s of game time and prints what LevelManager does.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
foreach (string argument in args)
{
    string[] pair = argument.Split('=', 2);
    if (int.TryParse(pair[1], out int number))
        PlayerPrefs.SetInt(pair[0], number);
    else
        PlayerPrefs.SetString(pair[0], pair[1]);
}

LevelManager level = LevelScene.Build();
List<string> atStart = new List<string>();
Engine.Changed = (changed, what) => atStart.Add(Change(changed, what));
Engine.Play(0);

RCC_Camera camera = level.mainCamera.GetComponent<RCC_Camera>();
Console.WriteLine($"camera: {camera.playerCar?.gameObject.name ?? "no target"}, distance {camera.distance}, height {camera.height}");
Console.WriteLine($"controls: {RCC_Settings.instance.controllerType}, steering wheel {OnOff(RCC_Settings.instance.useSteeringWheelForSteering)}, accelerometer {OnOff(RCC_Settings.instance.useAccelerometerForSteering)}");
Console.WriteLine($"level: {Array.Find(level.Levels, l => l.activeSelf)?.name ?? "none"}");
GameObject car = GameObject.FindGameObjectWithTag("Vehicle");
Console.WriteLine(car == null ? "car: none" : $"car: {car.name} at {car.transform.position}, rotation {car.transform.localEulerAngles}");
Console.WriteLine($"fog: {OnOff(RenderSettings.fog)}, density {RenderSettings.fogDensity}");
Console.WriteLine($"coins: {level.coins_Text.text}");
Console.WriteLine();

atStart.ForEach(Console.WriteLine);
Engine.Changed = (changed, what) => Console.WriteLine(Change(changed, what));
Engine.Play(150);

static string OnOff(bool on) => on ? "on" : "off";

static string Change(GameObject changed, string what) => $"{Time.time:0.0} s  {Path(changed)} {what}";

static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
