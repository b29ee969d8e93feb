// Stand-in for the Unity engine (not Unity's code): the frame loop, plain 2D physics, time, keys and
// the other engine services that the game's scripts call. No rendering, sound or physics response.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's part of the engine: it steps the frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static int frame;
        internal static double clock;

        /// <summary>
        /// One frame: new behaviours get Awake then Start, bodies move and collide, behaviours get
        /// Update, due coroutines resume, and destroyed objects leave play.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            clock += deltaTime;
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            Send(0, "Awake");
            Send(1, "Start");
            Physics(deltaTime);
            Send(2, "Update");
            foreach (Coroutine coroutine in routines.ToList())
            {
                if (routines.Contains(coroutine) && coroutine.Due)
                {
                    coroutine.Resume();
                }
            }
            foreach (GameObject gameObject in doomed)
            {
                Remove(gameObject);
            }
            doomed.Clear();
            routines.RemoveAll(c => !c.owner.gameObject.inPlay);
        }

        /// <summary>
        /// Keeps a built object out of play, as an asset that Instantiate copies.
        /// </summary>
        public static void MakeAsset(GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.inPlay = false;
        }

        /// <summary>
        /// A fresh run: nothing in play, no scene in the build's list, no key held, not quit.
        /// </summary>
        public static void Reset()
        {
            Unload();
            SceneManager.scenes.Clear();
            Input.Hold();
            Input.NextFrame();
            Application.hasQuit = false;
        }

        internal static void Unload()
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                Remove(gameObject);
            }
            doomed.Clear();
            routines.Clear();
            touching.Clear();
        }

        static void Remove(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            objects.Remove(gameObject);
            gameObject.inPlay = false;
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
        }

        /// <summary>
        /// The components of the active objects in play.
        /// </summary>
        internal static List<T> InPlay<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
        }

        static void Send(int stage, string message)
        {
            foreach (MonoBehaviour behaviour in InPlay<MonoBehaviour>().Where(b => b.stage == stage))
            {
                if (behaviour.gameObject.inPlay && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.stage = Math.Min(stage + 1, 2);
                    behaviour.Call(message);
                }
            }
        }

        /// <summary>
        /// Bodies move by their velocity; a body's box that first overlaps another active box
        /// sends OnCollisionEnter2D to both objects. No response: nothing is pushed back.
        /// </summary>
        static void Physics(float deltaTime)
        {
            foreach (Rigidbody2D body in InPlay<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            }
            List<BoxCollider2D> colliders = InPlay<BoxCollider2D>();
            foreach (BoxCollider2D a in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (BoxCollider2D b in colliders.Where(c => c != a))
                {
                    if (!a.Overlaps(b))
                    {
                        touching.Remove((a, b));
                        touching.Remove((b, a));
                    }
                    else if (touching.Add((a, b)) && touching.Add((b, a)))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Game time: the sum of the frames that the host has stepped.
        /// </summary>
        public static float time => (float)Engine.clock;

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> frameHeld = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>
        /// The host holds these keys, and no other, from the next frame on.
        /// </summary>
        public static void Hold(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
        }

        internal static void NextFrame()
        {
            pressed = new HashSet<KeyCode>(held.Except(frameHeld));
            frameHeld = new HashSet<KeyCode>(held);
        }

        public static bool GetKey(KeyCode key)
        {
            return frameHeld.Contains(key);
        }

        /// <summary>
        /// True only in the first frame that the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit: the host ends the run.
        /// </summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Keeps its keys for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> keys = new Dictionary<string, object>();

        public static void SetInt(string key, int value)
        {
            keys[key] = value;
        }

        public static bool HasKey(string key)
        {
            return keys.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            keys.Remove(key);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// Between a and b in either order, the smaller included and the larger excluded.
        /// </summary>
        public static int Range(int a, int b)
        {
            return generator.Next(Math.Min(a, b), Math.Max(a, b));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();

        /// <summary>
        /// The host adds a scene to the end of the build's list; build makes its objects.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>
        /// Takes every object out of play and builds that scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Unload();
            scenes[sceneBuildIndex].build();
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(scenes.FindIndex(s => s.name == sceneName));
        }
    }
}
