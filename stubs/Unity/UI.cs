// Stand-in for Unity's UI, event, event-system and scene-management modules and TextMesh Pro
// (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement,
// TMPro): only the members that src/ calls. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction listener in m_listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in m_listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        private float m_value;

        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Setting a new value raises onValueChanged.</summary>
        public float value
        {
            get { return m_value; }
            // Stores any value as given, unlike Unity's Slider, which clamps a set value into
            // minValue..maxValue (0 to 1 by default) and rounds it when wholeNumbers is on.
            set
            {
                if (value != m_value)
                {
                    m_value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void OnEnable() { current = this; }

        /// <summary>What the start's input says of the pointer.</summary>
        public bool IsPointerOverGameObject() { return UnityStandIn.Player.PointerOverUI; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Hands listeners a default Scene and LoadSceneMode.Single, unlike Unity, which passes the
        /// scene just loaded and the mode it was loaded with.
        /// </summary>
        internal static void RaiseSceneLoaded()
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene(), LoadSceneMode.Single);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
