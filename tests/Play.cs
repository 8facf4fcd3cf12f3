using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes through the same calls as its commands; a test fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected PlayerHost host;

    /// <summary>The main menu, as the example starts.</summary>
    protected void Menu()
    {
        host = new PlayerHost();
        UiManager.Instance.FncStatusAdmobInterstitialAd(false);
    }

    /// <summary>A scene loaded on top of the menu, with the given saved preferences.</summary>
    protected void Load(string scene, params (string key, int value)[] prefs)
    {
        Menu();
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.LoadScene(scene);
    }

    /// <summary>Gameplay with the button controls, past the start countdown.</summary>
    protected void Chase()
    {
        Load(Scenes.Scene1, (Prefs.ControllerType, 2));
        host.Wait(4.1f);
    }

    protected static GameObject Find(string name) { return Engine.AllObjects.First(g => g.name == name); }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static Image Bar(string name) { return Find(name).GetComponent<Image>(); }
    protected static GameObject Car { get { return ScManager.Instance.VehiclePlayer; } }
    protected static float Speed { get { return Car.GetComponent<Rigidbody>().velocity.magnitude; } }

    protected static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { act(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors.Select(e => e.ToString()));
    }
}
