// Stand-in for the rest of the Unity engine that the scripts call: time, logging, immediate-mode
// GUI buttons, gizmos (which draw nothing), levels, coroutine waits and attributes.
using System;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Animation : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class GUI
    {
        /// <summary>
        /// The rectangle is ignored: whether the button counts as pressed comes from Engine.Pressed
        /// for its text, not from a click inside the area as in Unity.
        /// </summary>
        public static bool Button(Rect position, string text) { return Engine.Pressed(text); }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static bool Button(string text) { return Engine.Pressed(text); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Debug.Log("Loading level " + levelName);
            return new AsyncOperation();
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL, while Unity opens it.
            Debug.Log("Opening " + url);
        }
    }

    /// <summary>A level load; it is always finished, as no scenes are written.</summary>
    public class AsyncOperation
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
