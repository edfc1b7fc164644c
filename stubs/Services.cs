// Stands in for Unity's static services: time, input, PlayerPrefs, the application, the log and
// scene loading, with the attributes and the yield instruction that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>The host sets the held key, the button pressed (0 left, 1 right) or released, and the pointer for the coming frame.</summary>
    public static class Input
    {
        public static KeyCode heldKey;
        public static int buttonDown = -1;
        public static bool buttonUp;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return key == heldKey;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && buttonUp;
        }
    }

    /// <summary>Kept in memory for the run; an unset key reads 0.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return Array.IndexOf(Engine.buildOrder, Engine.scene); }
        }

        public static string loadedLevelName
        {
            get { return Engine.scene; }
        }

        public static void LoadLevel(int index)
        {
            Engine.Load(Engine.buildOrder[index]);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Destroys every object that DontDestroyOnLoad did not keep, then has the host build the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scene };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
    }
}
