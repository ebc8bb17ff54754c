// Stand-in for the Unity engine, which cannot run here: only the members the game's scripts call,
// plus what the host (example/) needs to play the editor's part. It draws nothing, opens no
// browser, loads no scene and plays no sound; it keeps what it was given so the host can print it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; } = new GameObject();
    }

    public class MonoBehaviour : Component
    {
        private readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();

        /// <summary>Runs the coroutine to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
        }

        /// <summary>The engine's player loop: resumes each coroutine whose wait is over.</summary>
        public void RunDueCoroutines()
        {
            var due = waiting.Where(w => w.resumeAt <= Time.time).ToList();
            waiting.RemoveAll(due.Contains);
            foreach (var w in due)
                Resume(w.routine);
        }

        private void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The host lets time pass by moving this clock forward.</summary>
    public static class Time
    {
        public static float time;
    }

    /// <summary>Ints kept in a plain text file, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        private static Dictionary<string, int> Read()
        {
            if (!File.Exists(path))
                return new Dictionary<string, int>();
            return File.ReadAllLines(path)
                .Select(line => line.Split('=', 2))
                .Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1].Trim()));
        }
    }

    public static class Application
    {
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public AudioClip playedClip;

        public void PlayOneShot(AudioClip clip)
        {
            playedClip = clip;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int loadedScene = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            loadedScene = sceneBuildIndex;
        }
    }
}
