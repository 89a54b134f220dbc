// Stand-in for Unity's components, UI, events, scene loading and input: the members the project calls,
// as plain fields where nothing more is asked. No renderer, layout, physics or sound.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }
    public class Collider2D : Behaviour { }
    public class Collision2D { public GameObject gameObject; }
    public class CanvasGroup : Component { public float alpha = 1f; public bool blocksRaycasts, interactable; }
    public class Canvas : Behaviour { public RenderMode renderMode; public int sortingOrder; }
    public class RectOffset { public int left, right, top, bottom; public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; } }
    public enum RenderMode { ScreenSpaceOverlay }
    public enum CameraClearFlags { SolidColor }
    public enum TextAnchor { MiddleCenter }
    public enum FontStyle { Normal, Bold }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize, depth;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public int targetDisplay;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never turns false in this stub; in Unity it does once a clip that does not
        /// loop reaches its end.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; public bool raycastTarget = true; }
    public class Image : Graphic { public Sprite sprite; public bool preserveAspect; }
    public class Text : Graphic { public string text; public int fontSize; public TextAnchor alignment; public Font font; public FontStyle fontStyle; }
    public class Outline : Behaviour { public Color effectColor; public Vector2 effectDistance; public bool useGraphicAlpha = true; }
    public class GraphicRaycaster : Behaviour { }
    public struct ColorBlock { public Color normalColor, highlightedColor, pressedColor, disabledColor; public float colorMultiplier, fadeDuration; }

    public class Button : Behaviour
    {
        [SerializeField] private UnityEvent m_OnClick = new UnityEvent();
        public UnityEvent onClick => m_OnClick;
        public ColorBlock colors;
    }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution;
        public float matchWidthOrHeight;
    }

    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing;
        public TextAnchor childAlignment;
        public bool childControlWidth, childControlHeight, childForceExpandWidth, childForceExpandHeight;
        public RectOffset padding;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
    public class StandaloneInputModule : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public enum PersistentListenerMode { EventDefined, Void }
    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    [Serializable] public class PersistentCallGroup { [SerializeField] internal PersistentCall[] m_Calls = new PersistentCall[0]; }

    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
        [SerializeField] internal PersistentListenerMode m_Mode;
        [SerializeField] internal UnityEventCallState m_CallState = UnityEventCallState.RuntimeOnly;
    }

    public class UnityEvent
    {
        [SerializeField] private PersistentCallGroup m_PersistentCalls = new PersistentCallGroup();
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>
        /// The persistent calls that are on for this mode (RuntimeOnly: while playing), then the runtime listeners.
        /// </summary>
        public void Invoke()
        {
            foreach (var call in m_PersistentCalls.m_Calls)
            {
                bool on = call.m_CallState == UnityEventCallState.EditorAndRuntime
                    || call.m_CallState == UnityEventCallState.RuntimeOnly && Engine.playing;
                if (on && call.m_Mode == PersistentListenerMode.Void && call.m_Target != null)
                    call.m_Target.GetType().GetMethod(call.m_MethodName, Type.EmptyTypes)
                        ?.Invoke(call.m_Target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            foreach (var listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public class Scene
    {
        public string name { get; }
        public string path { get; }
        internal Scene(string name, string path) { this.name = name; this.path = path; }
        public GameObject[] GetRootGameObjects() => Engine.objects.FindAll(g => g.transform.parent == null && g.scene == this).ToArray();
    }

    /// <summary>
    /// Scenes that are not built in this run (the game's) start empty.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;
        /// <summary>
        /// Loads at once and under any name here, with an empty path; Unity finishes the load in
        /// the next frame and refuses a scene that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.Load(new Scene(sceneName, ""));
        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadScene(sceneName, mode);
    }
}

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current { get; internal set; } = new Keyboard();
        public KeyControl eKey { get; } = new KeyControl();
    }

    public class KeyControl
    {
        private int pressedFrame = -1;
        public bool wasPressedThisFrame => pressedFrame == Time.frameCount;
        /// <summary>
        /// The device's part: the key goes down in the next frame, and counts for that frame only.
        /// </summary>
        public void Press() => pressedFrame = Time.frameCount + 1;
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            private readonly object value;
            /// <summary>
            /// The device's part: the value the action's control carries.
            /// </summary>
            public CallbackContext(object value) { this.value = value; }
            public T ReadValue<T>() where T : struct => (T)value;
        }
    }
}
