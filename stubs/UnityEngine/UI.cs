// Stand-in for the Unity engine's UI (UnityEngine.UI) and input events (UnityEngine.EventSystems).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        /// <summary>Host only: whether the touch is over a UI element.</summary>
        public bool pointerOverGameObject;

        void OnEnable() { current = this; }

        public bool IsPointerOverGameObject() { return pointerOverGameObject; }
    }
}
