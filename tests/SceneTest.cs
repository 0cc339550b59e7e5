/*
 * Shared fixture for the scene tests. The constructor clears the engine, and the static helpers
 * activate objects, step frames, send messages, capture console output and compare vectors. Test
 * parallelisation is off because the engine, Console.Out and Time.timeScale are all process-wide
 * statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene at time 0.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
    }

    protected static GameObject Live(GameObject gameObject)
    {
        gameObject.SetActiveRecursively(true);
        return gameObject;
    }

    protected static void MakeMap(float min, float max)
    {
        // The corners sit at (min,0,min) and (max,0,max). For example, MakeMap(-10, 10) spans -10
        // to 10 on both x and z.
        Map map = Add<Map>(Create("Map"), "_min", Create("Min", min, 0, min).transform, "_max", Create("Max", max, 0, max).transform);
        Live(map.gameObject);
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }

    protected static void Send(GameObject target, string message, object value = null)
    {
        // RequireReceiver makes a missing handler an error, so the test fails if no component on
        // the target handles the message.
        target.SendMessage(message, value, SendMessageOptions.RequireReceiver);
    }

    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // Console.Out is restored in finally, so a throwing action cannot leave later output
        // redirected.
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    protected static Vector3 PushedOnce(RigidbodyModifier modifier)
    {
        Rigidbody body = modifier.gameObject.AddComponent<Rigidbody>();
        // Registers the modifier on a WorldObject so that one frame applies it exactly once. The
        // returned velocity is that single push.
        Add<WorldObject>(modifier.gameObject, "_rigidbodyModifiers", new[] { modifier });
        Live(modifier.gameObject);
        Engine.Frame();
        return body.velocity;
    }

    protected static void Near(Vector3 expected, Vector3 actual, int precision = 2)
    {
        // precision counts decimal places. With the default of 2, for example, 0.104 matches 0.1.
        Assert.Equal(expected.x, actual.x, precision);
        Assert.Equal(expected.y, actual.y, precision);
        Assert.Equal(expected.z, actual.z, precision);
    }
}

/// <summary>Writes down the messages that reach its object.</summary>
public class Recorder : MonoBehaviour
{
    /// <summary>
    /// Each handled message appends its name, plus its argument if it has one, in the order the
    /// messages arrive.
    /// </summary>
    public readonly List<string> got = new List<string>();

    void OnClick() { got.Add("OnClick"); }
    void OnDrag(Vector2 delta) { got.Add("OnDrag " + delta.x); }
    void OnPress(bool pressed) { got.Add("OnPress " + pressed); }
    void OnTriggerEnter(Collider other) { got.Add("OnTriggerEnter " + other.gameObject.name); }
    void OnTipClicked() { got.Add("OnTipClicked"); }
    void AllScored() { got.Add("AllScored"); }
}
