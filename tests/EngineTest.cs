/*
 * Holds the shared setup for every test class. The static constructor starts one loopback server
 * for the whole run. The instance constructor runs before each test's own constructor, resets the
 * engine and empties the served folder, while a Reset call made later in a test leaves the served
 * files in place.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Resets the engine, captures what the game prints, and serves the folder www as the game's web
// server on loopback, reached as the proxy.
public abstract class EngineTest
{
    /// <summary>
    /// One temporary folder is created per run and shared by every test.
    /// </summary>
    protected static readonly string www = Directory.CreateTempSubdirectory("www").FullName;
    protected static StringWriter output;

    static EngineTest()
    {
        // Port 0 lets the system pick a free port; the probe is stopped so that the server can
        // bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        LevelServer.Start(port, www);
        // Every HttpClient request then goes to the local server, whatever host its URL names.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    protected EngineTest()
    {
        Reset();
        foreach (string file in Directory.GetFiles(www)) File.Delete(file);
    }

    protected static void Reset()
    {
        Engine.Reset();
        // A fresh writer makes output assertions see only what was printed since the last Reset.
        Console.SetOut(output = new StringWriter());
        // Clearing Xperia's private static flag lets each test create an Xperia again; otherwise a
        // new one would be treated as a second instance.
        typeof(Xperia).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        (Screen.width, Screen.height, Screen.dpi) = (800, 480, 240);
    }

    protected static T Add<T>(string name = "Test") where T : Component, new() => new GameObject(name).AddComponent<T>();

    protected static void Frames(int count) => Scenes.Frames(count);

    protected static void StartMenu()
    {
        Scenes.Menu();
        Frames(30);
    }

    protected static void Tap(params string[] names)
    {
        // The tapped name is the assertion message, so a failing path shows which step found
        // nothing to tap.
        foreach (string name in names) Assert.True(Scenes.Tap(name), name);
    }

    /// <summary>
    /// The result is the names of the object's direct children, space-joined, or "" when it has
    /// none.
    /// </summary>
    protected static string Markers(string name) =>
        string.Join(" ", GameObject.Find(name).transform.Cast<Transform>().Select(c => c.name));
}
