// Stand-in for Unity's engine (not Unity itself): time, input, physics bodies, audio, camera, UI
// and scenes, with only the members that the game's scripts call. What a player would see or hear
// is printed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of the frame, scaled by timeScale; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape, F2, Mouse0, Mouse1 }

    /// <summary>Fed by the host through Engine.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Engine.Log("quit");
        }
    }

    public static class Resources
    {
        /// <summary>The file of that name, any extension, in the Resources folder beside the
        /// program; else null.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                Engine.Log("sound " + clip.name);
        }

        public void Stop() => Engine.Log("sound stopped");
    }

    /// <summary>An orthographic camera over a 1920x1080 screen at 100 pixels a unit.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position) =>
            new Vector3((position.x - transform.position.x) * 100 + 960, (position.y - transform.position.y) * 100 + 540, 0);
    }

    public enum ForceMode2D { Impulse }

    /// <summary>The physics step moves the body by its velocity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = velocity + force * (1 / mass);
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;

        public void SetText(string sourceText) => SetText(sourceText, true);

        public void SetText(string sourceText, bool syncTextInputBox)
        {
            text = sourceText;
            UnityEngine.Engine.Log("text " + name + ": " + text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>Scenes are registered by the host in build order; a load takes effect at the end
    /// of the frame.</summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => Engine.pendingScene = Engine.scenes.FindIndex(s => s.name == sceneName);
    }
}
