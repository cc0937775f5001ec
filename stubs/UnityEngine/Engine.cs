// Stand-in for Unity's engine (not Unity itself): the frame loop that Unity runs, and the host's
// side of it: scenes in build order, input, collisions and trigger overlaps that the host reports,
// and the printing of what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame and one physics step: 1/64 s of scaled time.</summary>
        public const float FrameTime = 1f / 64;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> dying = new List<GameObject>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static List<(GameObject a, GameObject b)> overlaps = new List<(GameObject, GameObject)>();
        internal static int activeScene, pendingScene = -1;
        static bool building;
        static float physicsClock;
        public static bool quit { get; internal set; }

        /// <summary>A fresh engine: no objects, scenes or input, time running.</summary>
        public static void Reset()
        {
            objects.ForEach(Kill);
            objects.Clear();
            dying.Clear();
            scenes.Clear();
            overlaps.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.axes.Clear();
            Input.mousePosition = new Vector3(960, 540, 0);
            Time.timeScale = 1;
            activeScene = 0;
            pendingScene = -1;
            physicsClock = 0;
            quit = false;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void Log(string line)
        {
            if (!building)
                Console.WriteLine(line);
        }

        public static string Format(Vector3 v) => "(" + Format(v.x) + ", " + Format(v.y) + ")";
        public static string Format(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

        /// <summary>Unity's frame: Start for new scripts, physics steps (FixedUpdate, moving bodies,
        /// OnTriggerStay2D), Update, then destroys and a pending scene load.</summary>
        public static void Frame()
        {
            Each(null);
            physicsClock += FrameTime * Time.timeScale;
            while (physicsClock >= FrameTime)
            {
                physicsClock -= FrameTime;
                Time.deltaTime = FrameTime;
                Each("FixedUpdate");
                foreach (var body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                    body.transform.position = body.transform.position + (Vector3)(body.velocity * FrameTime);
                foreach (var (a, b) in overlaps.ToList())
                    Touch(a, b, "OnTriggerStay2D");
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Each("Update");
            Input.down.Clear();
            Input.up.Clear();
            EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)MathF.Round(seconds / FrameTime); i > 0 && !quit; i--)
                Frame();
        }

        static void Each(string message)
        {
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).ToList();
            foreach (var behaviour in live.Where(b => b.enabled && b.gameObject.activeInHierarchy && !b.destroyed))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                if (message != null)
                    behaviour.Send(message);
            }
        }

        /// <summary>Removes what was destroyed this frame, then loads a scene asked for.</summary>
        public static void EndFrame()
        {
            Destroys();
            if (pendingScene < 0)
                return;
            foreach (var root in objects.Where(g => g.transform.parent == null && !g.persistent).ToList())
                Kill(root);
            objects.RemoveAll(g => g.destroyed);
            overlaps.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            building = true;
            scenes[activeScene].build();
            building = false;
            Log("scene " + scenes[activeScene].name + " loaded");
            Destroys();
        }

        static void Destroys()
        {
            foreach (var gameObject in dying.Distinct().Where(g => !g.destroyed))
            {
                Log("destroyed " + gameObject.name);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Kill(gameObject);
            }
            dying.Clear();
            objects.RemoveAll(g => g.destroyed);
            overlaps.RemoveAll(p => p.a.destroyed || p.b.destroyed);
        }

        static void Kill(GameObject gameObject)
        {
            foreach (var dead in gameObject.Descendants())
            {
                dead.destroyed = true;
                dead.components.ForEach(c => c.destroyed = true);
            }
        }

        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        /// <summary>Each gets OnCollisionEnter2D with the other.</summary>
        public static void Hit(GameObject a, GameObject b) => Inside(() =>
        {
            foreach (var behaviour in a.Behaviours())
                behaviour.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
            foreach (var behaviour in b.Behaviours())
                behaviour.Send("OnCollisionEnter2D", new Collision2D { gameObject = a });
        });

        /// <summary>A and B start overlapping as triggers; they get OnTriggerStay2D each physics
        /// step until Exit.</summary>
        public static void Enter(GameObject a, GameObject b) => Inside(() =>
        {
            overlaps.Add((a, b));
            Touch(a, b, "OnTriggerEnter2D");
        });

        public static void Exit(GameObject a, GameObject b) => Inside(() =>
        {
            overlaps.RemoveAll(p => (p.a == a && p.b == b) || (p.a == b && p.b == a));
            Touch(a, b, "OnTriggerExit2D");
        });

        /// <summary>What the host reports happens inside a frame: after new scripts' Start, and
        /// what it destroys or loads lands at the frame's end.</summary>
        static void Inside(Action happening)
        {
            Each(null);
            happening();
            EndFrame();
        }

        static void Touch(GameObject a, GameObject b, string message)
        {
            foreach (var behaviour in a.Behaviours())
                behaviour.Send(message, Collider(b));
            foreach (var behaviour in b.Behaviours())
                behaviour.Send(message, Collider(a));
        }

        static Collider2D Collider(GameObject g) => g.GetComponent<Collider2D>() ?? g.AddComponent<Collider2D>();

        /// <summary>A UI button: calls that public method of one of the object's scripts.</summary>
        public static bool Click(GameObject gameObject, string method)
        {
            bool found = false;
            Inside(() => found = gameObject.Behaviours().Any(b => b.Send(method, null, true)));
            return found;
        }

        /// <summary>Prints every active object: name, tag, position, facing (the angle of its up
        /// axis), scale, and the fill of a bar or the text of a text.</summary>
        public static void Show()
        {
            foreach (var g in objects.Where(g => g.activeInHierarchy))
            {
                Vector3 up = g.transform.up;
                string line = g.name + " [" + g.tag + "] at " + Format(g.transform.position) + " angle " + Format(MathF.Round(Mathf.Atan2(-up.x, up.y) * Mathf.Rad2Deg, 1) + 0f)
                    + " scale " + Format(g.transform.localScale);
                if (g.GetComponent<UI.Image>() is UI.Image image)
                    line += " fill " + Format(image.fillAmount);
                if (g.GetComponent<TMPro.TMP_Text>() is TMPro.TMP_Text text)
                    line += " text \"" + text.text + "\"";
                Console.WriteLine(line);
            }
        }
    }
}
