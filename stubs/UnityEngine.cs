// A plain stand-in for the Unity engine, which can't run here: only the members that the scripts
// and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Each call makes a new Transform here, unlike Unity, where a GameObject has one Transform
        /// that is returned every time.
        /// </summary>
        public Transform transform { get { return new Transform { gameObject = gameObject }; } }

        public AudioSource audio { get { return gameObject.components.OfType<AudioSource>().FirstOrDefault(); } }
    }

    public class Transform : Component
    {
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class MonoBehaviour : Component
    {
        static readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();
        static float gameTime;

        // The stand-in destroys nothing on a scene load, so there is nothing to keep.
        public static void DontDestroyOnLoad(GameObject target)
        {
        }

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
        }

        static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                waiting.Add((routine, gameTime + (wait == null ? 0 : wait.seconds)));
            }
        }

        // Frames of a quarter second add up exactly; each advances game time by that times timeScale.
        public static void PassFrames(float seconds)
        {
            for (float passed = 0; passed < seconds; passed += 0.25f)
            {
                gameTime += 0.25f * Time.timeScale;
                foreach (var due in waiting.Where(w => w.at <= gameTime).ToList())
                {
                    waiting.Remove(due);
                    Resume(due.routine);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Console.WriteLine("Loading scene " + name);
        }

        /// <summary>
        /// Loads at once and returns nothing here, unlike Unity, which loads in the background and
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(string name)
        {
            LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Kept in a text file in the working folder, so a save outlasts the program as the engine's does.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        static IEnumerable<string> Lines()
        {
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        public static int GetInt(string key)
        {
            var line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
        }

        public static void SetInt(string key, int value)
        {
            File.WriteAllLines(path, Lines().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value));
        }
    }
}
