// Stand-in for Unity's scene manager, events and UI (UnityEngine.SceneManagement, UnityEngine.Events,
// UnityEngine.UI, UnityEngine.EventSystems): what the scripts call, shown by the example's `show`.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The load is done at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            Host.pendingLoad = Host.SceneIndex(sceneName);
        }

        internal static void Loaded(Scene scene)
        {
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? new System.Delegate[0])
            {
                Host.Invoke(handler.Method, handler.Target, new object[] { scene, LoadSceneMode.Single });
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.Events;

    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Behaviour
    {
        [SerializeField]
        string content = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return content; }
            set
            {
                if (content != value)
                {
                    content = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class TMP_Dropdown : Behaviour
    {
        public List<string> options = new List<string>();
        [SerializeField]
        int selected;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return selected; }
            set
            {
                // The value is not clamped to the options list here, whereas the TMP dropdown
                // clamps it to the option range before storing and notifying.
                if (selected != value)
                {
                    selected = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
