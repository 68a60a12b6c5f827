// Stands in for the Unity engine's UI, events, event system and scene manager.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
        internal UnityEvent Copy() => new UnityEvent { listeners = listeners.ToList() };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    /// <summary>
    /// ScrollRect has no members in this stub, unlike Unity's, which has content, velocity and a
    /// scroll position.
    /// </summary>
    public class ScrollRect : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        void OnEnable() => current = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.activeScene;
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    // Both loads switch scenes at the start of the next frame, through the builder the host registered.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        /// <summary>
        /// Nothing is returned here, unlike Unity's LoadSceneAsync, which returns an AsyncOperation
        /// for the load.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}
