// A stand-in of the Unity engine, not Unity itself: the player loop, scenes, input, time and the
// application. Engine is the stand-in's own entry: the host registers its scene builders and runs
// one frame a call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();

        /// <summary>The scene builders, by build index.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        internal static int activeScene = -1, pendingScene = -1;
        internal static int frame;

        /// <summary>Destroys every object, kept ones too, and clears input, physics settings and time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            toDestroy.Clear();
            activeScene = pendingScene = -1;
            Input.Clear();
            Input.axes.Clear();
            Physics.Reset();
            Application.quitRequested = false;
            Time.deltaTime = 0;
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            frame++;
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (!b.started)
                {
                    b.Wake();
                    b.started = true;
                    b.Call("Start");
                }
            Send("Update");
            foreach (Animator animator in Live<Animator>())
                animator.Step(deltaTime);
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
                agent.Step(deltaTime);
            foreach (Rigidbody body in Live<Rigidbody>())
                body.Step(deltaTime);
            Physics.Contacts();
            Send("LateUpdate");
            DestroyQueued();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                foreach (GameObject go in objects.ToArray())
                    if (!go.transform.root.gameObject.keepOnLoad)
                        Remove(go);
                activeScene = index;
                scenes[index]();
                DestroyQueued();
            }
            Input.Clear();
        }

        /// <summary>The enabled behaviours (or components) of type T on active objects.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            var live = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy && go.Alive)
                    foreach (Component c in go.components)
                        if (c is T t && (!(c is Behaviour b) || b.enabled))
                            live.Add(t);
            return live;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.started && b.isActiveAndEnabled)
                    b.Call(message);
        }

        static void DestroyQueued()
        {
            foreach (GameObject go in toDestroy.ToArray())
                Remove(go);
            toDestroy.Clear();
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                Remove(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        None,
        O,
        P,
        X
    }

    public static class Input
    {
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Stand-in only: set by the host.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Stand-in only: the button is down for the next frame.</summary>
        public static void PressButton(string name) => buttons.Add(name);

        /// <summary>Stand-in only: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        /// <summary>Stand-in only: the axis holds this value until set again.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Clear()
        {
            buttons.Clear();
            keys.Clear();
        }

        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Stand-in only: set by Quit; the host ends its run.</summary>
        public static bool quitRequested;

        /// <summary>Stand-in only: settable, so that a test can point it at its own folder.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath).FullName; }
            set { dataPath = value; }
        }

        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SideScroller");

        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
