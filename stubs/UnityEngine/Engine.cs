// Stand-in only, no such class in Unity: the host (the example, the tests) plays the engine's part
// through it, running frames and clearing the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static long frame;

        /// <summary>
        /// One frame: Start for new behaviours, Update, coroutines, LateUpdate, for active and enabled ones.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour m in Live())
            {
                if (!m.started)
                {
                    m.started = true;
                    m.Call("Start");
                }
            }
            foreach (MonoBehaviour m in Live().Where(m => m.started))
                m.Call("Update");
            foreach (MonoBehaviour m in Behaviours().Where(m => m.gameObject.activeInHierarchy))
                m.RunCoroutines();
            foreach (MonoBehaviour m in Live().Where(m => m.started))
                m.Call("LateUpdate");
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Behaviours().Where(m => m.enabled && m.gameObject.activeInHierarchy);
        }

        /// <summary>Destroys every object and resets Time, Input and the random numbers.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                go.DestroyTree();
            frame = 0;
            Time.now = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            Random.InitState(0);
            Gizmos.lines.Clear();
            Application.openedURL = null;
            Application.loadedLevel = -1;
        }
    }

    public static class Time
    {
        internal static double now;
        /// <summary>
        /// A writable field here; Unity's Time.deltaTime is read-only and set by the engine.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : System.Attribute { }

    public static class Input
    {
        static bool held, down, up;
        /// <summary>
        /// Settable here for the host; Unity's Input.mousePosition is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Only button 0 can be pressed in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        /// <summary>Host only: presses or releases the touch; Down and Up last one frame.</summary>
        public static void SetMouseButton(bool pressed)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }

        internal static void EndFrame() { down = up = false; }

        internal static void Reset()
        {
            held = down = up = false;
            mousePosition = Vector3.zero;
            axes.Clear();
        }
    }
}
