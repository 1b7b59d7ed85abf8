// A plain stand-in for the Unity engine: the frame loop, input, screen, scenes and UI that the game's scripts call, no more.
// The host (example/) registers the scenes, sets the input and calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            if (SceneManager.next >= 0)
            {
                objects.ForEach(o => o.destroyed = true);
                objects.Clear();
                destroys.Clear();
                routines.Clear();
                SceneManager.current = SceneManager.next;
                SceneManager.next = -1;
                SceneManager.scenes[SceneManager.current]();
            }
            MonoBehaviour[] fresh = Scripts().Where(s => !s.started).ToArray();
            // Awake and Start run here, at the start of the first frame after an object appears,
            // unlike Unity, which calls Awake during Instantiate or AddComponent.
            foreach (MonoBehaviour script in fresh)
                Call(script, "Awake", null);
            foreach (MonoBehaviour script in fresh)
            {
                script.started = true;
                Call(script, "Start", null);
            }
            Trigger();
            foreach (MonoBehaviour script in Scripts())
                if (script.started)
                    Call(script, "Update", null);
            foreach (var r in routines.ToArray())
                if (r.owner.gameObject.destroyed)
                    routines.Remove(r);
                else if (time >= r.due)
                {
                    routines.Remove(r);
                    Resume(r.owner, r.routine);
                }
            foreach (var d in destroys.ToArray())
                if (time >= d.due)
                {
                    destroys.Remove(d);
                    Kill(d.obj);
                }
            Input.leftButtonDown = EventSystem.pointerOverUI = false;
            Input.scrollWheel = 0;
        }

        static MonoBehaviour[] Scripts()
        {
            return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Trigger()
        {
            BoxCollider2D[] boxes = Objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).ToArray();
            Vector3[] at = boxes.Select(b => b.transform.position).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (Math.Abs(at[i].x - at[j].x) * 2 < boxes[i].size.x + boxes[j].size.x && Math.Abs(at[i].y - at[j].y) * 2 < boxes[i].size.y + boxes[j].size.y)
                        now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now)
                if (!touching.Contains((a, b)))
                {
                    a.SendMessage("OnTriggerEnter2D", b);
                    b.SendMessage("OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static void Kill(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Transform child in obj.transform.children.ToArray())
                Kill(child.gameObject);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, routine.Current is WaitForSeconds wait ? time + wait.seconds : time));
        }

        internal static void Call(Component component, string methodName, object value)
        {
            var key = (component.GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonDown;
        public static float scrollWheel;

        /// <summary>
        /// Only the left button is ever down here, and GetAxis knows no axis but Mouse ScrollWheel,
        /// giving 0 for any other, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && leftButtonDown; }
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scrollWheel : 0; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() { quitting?.Invoke(); }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // Always succeeds and assumes an unrotated orthographic camera, taking z from the
            // rect, unlike Unity, which casts a ray onto the rect's plane and can return false.
            float unit = 2 * cam.orthographicSize / Screen.height;
            Vector3 c = cam.transform.position;
            worldPoint = new Vector3(c.x + (screenPoint.x - Screen.width / 2f) * unit, c.y + (screenPoint.y - Screen.height / 2f) * unit, rect.position.z);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly List<Action> scenes = new List<Action>();
        public static int current = -1, next = -1;

        public static void LoadScene(int sceneBuildIndex) { next = sceneBuildIndex; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public static bool pointerOverUI;

        void Awake() { current = this; }
        public bool IsPointerOverGameObject() { return pointerOverUI; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }

    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Button : Component { public Action onClick; }
    public class Slider : Component { public float value; }
}
