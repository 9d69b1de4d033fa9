// Stand-in for the Unity player, the host that loads scenes and runs frames, and for UnityEngine.SceneManagement. Scene
// files are not read: the example registers a builder per build index, its prefabs and its Resources assets here,
// runs the frames and passes the keys in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            private int wakeFrame;
            private float wakeTime;

            internal bool Ready => frame >= wakeFrame && Time.time >= wakeTime;

            // Runs to the next yield: null waits a frame, WaitForSeconds that much scaled time. False once it has ended.
            internal bool Next()
            {
                if (!body.MoveNext())
                {
                    return false;
                }
                wakeFrame = frame + 1;
                wakeTime = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                return true;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static int frame;
        private static bool building;
        internal static int activeScene = -1;
        internal static int pendingScene = -1;

        public static bool QuitCalled { get; set; }

        // Every object of the scene, children and inactive ones too, in the order they were made.
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        // Makes the object and its children a prefab: outside the scene, with no messages, not found by Find.
        public static void MakeAsset(GameObject prefab)
        {
            prefab.isAsset = true;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakeAsset(child.gameObject);
            }
        }

        public static void AddResource(string path, GameObject asset) => Resources.assets[path] = asset;

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key))
            {
                Input.down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key))
            {
                Input.up.Add(key);
            }
        }

        // Destroys every scene object, builds the scene of that build index and runs Awake on its active objects.
        public static void LoadScene(int buildIndex)
        {
            pendingScene = -1;
            if (!scenes.TryGetValue(buildIndex, out Action build))
            {
                Debug.LogError("Scene with build index " + buildIndex + " is not in the build");
                return;
            }
            objects.ForEach(obj => obj.destroyed = true);
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            Physics2D.ClearContacts();
            activeScene = buildIndex;
            building = true;
            build();
            building = false;
            objects.Where(obj => obj.transform.parent == null).ToList().ForEach(Awaken);
        }

        // One frame in Unity's order: a pending scene load, Start, FixedUpdate and the physics step, Update, coroutines,
        // pending Destroys; then the key edges are cleared.
        public static void Frame()
        {
            if (pendingScene >= 0)
            {
                LoadScene(pendingScene);
            }
            frame++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.live)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }
            if (Time.timeScale > 0f)
            {
                SendAll("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            SendAll("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.Ready && !routine.Next())
                {
                    routines.Remove(routine);
                }
            }
            destroyQueue.ForEach(DestroyNow);
            destroyQueue.Clear();
            routines.RemoveAll(routine => !routine.owner);
            Input.down.Clear();
            Input.up.Clear();
        }

        internal static List<T> Live<T>() =>
            objects.Where(obj => obj.live).SelectMany(obj => obj.components.OfType<T>()).ToList();

        // Runs Awake once on an active object that has not had it, then on its active children.
        internal static void Awaken(GameObject obj)
        {
            if (building || !obj.live)
            {
                return;
            }
            if (!obj.awoken)
            {
                obj.awoken = true;
                Send(obj, "Awake", null);
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        // Calls the message, private or public, on each behaviour of an active object.
        internal static void Send(GameObject obj, string message, object argument) =>
            obj.GetComponents<MonoBehaviour>().ToList().ForEach(behaviour => Send(behaviour, message, argument));

        private static void SendAll(string message) =>
            Live<MonoBehaviour>().ForEach(behaviour => Send(behaviour, message, null));

        private static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            if (!behaviour.gameObject.live)
            {
                return;
            }
            BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo method = behaviour.GetType().GetMethod(message, any);
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private static void DestroyNow(GameObject obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            obj.destroyed = true;
            obj.transform.SetParent(null);
            objects.Remove(obj);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The load is done at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
