using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using BrireLio.EasyMonetizer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh as the example does (a new save folder, unpaid billing), runs a player's actions and keeps the log.
public sealed class Play : IDisposable
{
    public readonly List<string> Log = new List<string>();
    // The config server's stand-in, reached as the game's HTTP proxy, as the README starts it.
    public static readonly TcpListener Server = BrireLio.ConfigServer.ConfigServer.Start(0, Path.Combine(AppContext.BaseDirectory, "projects.json"));
    /// <summary>
    /// The server listens on port 0, so the OS picks a free port. The proxy uses whichever port was
    /// assigned.
    /// </summary>
    public static readonly WebProxy ServerProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)Server.LocalEndpoint).Port);

    public Play(bool boot = true)
    {
        // HttpClient.DefaultProxy is process-wide, so the game's requests reach the config server.
        HttpClient.DefaultProxy = ServerProxy;
        EngineLoop.Reset();
        // These private static singletons are cleared so the previous test's instances are not
        // reused.
        foreach (var (type, field) in new[] { (typeof(GameManager), "instance"), (typeof(GDKSettings), "instance"), (typeof(EMSettings), "instance") })
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveData.Instance = null;
        // A fresh folder per Play keeps another test's save file from being read.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "flipjumper-tests", Guid.NewGuid().ToString("N"));
        // Paid billing has to be switched on by each test that needs it. Any dialog left open is
        // then dismissed by pressing its first button.
        NPBinding.Billing.PayForTesting(false);
        while (NPBinding.UI.OpenButtons != null) NPBinding.UI.Press(NPBinding.UI.OpenButtons[0]);
        // Every Unity log line is kept until Dispose removes the handler. Without Dispose,
        // handlers from earlier tests would keep recording.
        Application.logMessageReceived += Record;
        // With boot false, the caller boots, as Relaunch does.
        if (boot) { GameScenes.Boot(); EngineLoop.Step(); }
    }

    void Record(string text, string stack, LogType type) => Log.Add(text);

    public Play Do(params string[] actions)
    {
        // Actions run in order, and returning this lets assertions chain after Do.
        foreach (var action in actions) Host.Execute(action);
        return this;
    }

    // From the main menu to the first frame of the game, through level and player selection and the loading screen.
    public Play ToGame() => Do("tap GDK_MainMenu.PlayLevelsMode", "wait 1.5", "tap GDK_LevelSelection.NextButton", "wait 1.5", "tap GDK_PlayerSelection.NextButton", "wait 6");

    public static string Text(string path) => At(path)?.GetComponent<UnityEngine.UI.Text>()?.text;
    /// <summary>
    /// GameObject.Find only returns active objects, so Shown means present and active.
    /// </summary>
    public static bool Shown(string path) => At(path) != null;

    /// <summary>
    /// Matches part of a line, so tests can check a fragment.
    /// </summary>
    public bool Logged(string part) => Log.Exists(line => line.Contains(part));
    public int Count(string part) => Log.FindAll(line => line.Contains(part)).Count;
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static GameObject At(string path) => GameObject.Find(path);

    public void Dispose() => Application.logMessageReceived -= Record;
}
