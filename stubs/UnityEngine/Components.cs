// Stand-in for Unity's built-in components and assets: renderers, audio, animation, particles, cameras, lights,
// colliders, rigidbodies, textures, text assets and immediate-mode GUI. They hold their values and record calls;
// nothing is drawn or heard. Playback (audio, animation) lasts its clip length in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    namespace Rendering
    {
        public enum ShadowCastingMode
        {
            Off,
            On
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        private Material[] materialList;

        public bool enabled { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

        public Material[] materials
        {
            get { return materialList ?? (materialList = new Material[] { new Material() }); }
            set { materialList = value; }
        }

        public Material material
        {
            get { return materials[0]; }
            set { materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;
        public readonly int width;
        public readonly int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public void Apply() { }
    }

    public class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { bytes = System.Text.Encoding.UTF8.GetBytes(text); }

        public byte[] bytes { get; set; }
    }

    public class AudioClip : Object
    {
        // Seconds; a clip the host did not register is blank and lasts no time.
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private float playStart = -1f;

        // Stand-in only: every clip started, in order.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }

        public bool isPlaying
        {
            get { return playStart >= 0f && clip != null && (loop || Time.unscaledTime - playStart < clip.length); }
        }

        public void Play()
        {
            playStart = Time.unscaledTime;
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
        public void Stop() { playStart = -1f; }

        private void OnEnable()
        {
            if (playOnAwake && clip != null && !isPlaying)
            {
                Play();
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }

    public class AnimationState
    {
        internal float startedAt = -1f;
        internal float startedFrom;

        public float length { get; set; } = 1f;
        public float speed { get; set; } = 1f;

        public float time
        {
            get
            {
                if (startedAt < 0f)
                {
                    return startedFrom;
                }
                return Mathf.Clamp(startedFrom + (Time.time - startedAt) * speed, 0f, length);
            }
            set
            {
                startedFrom = value;
                if (startedAt >= 0f)
                {
                    startedAt = Time.time;
                }
            }
        }

        internal bool playing
        {
            get
            {
                float t = startedFrom + (Time.time - startedAt) * speed;
                return startedAt >= 0f && speed != 0f && t >= 0f && t <= length;
            }
        }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState current;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying { get { return current != null && current.playing; } }

        public bool Play() { return Play("Default Take"); }

        public bool Play(string animation)
        {
            current = this[animation];
            float from = current.time;
            if (!current.playing && (from <= 0f || from >= current.length))
            {
                from = current.speed >= 0f ? 0f : current.length;
            }
            current.startedFrom = from;
            current.startedAt = Time.time;
            return true;
        }

        public void Rewind()
        {
            foreach (AnimationState state in states.Values)
            {
                state.time = 0f;
            }
        }
    }

    public class Animator : Behaviour
    {
        // Stand-in only: what the game asked the animator to do.
        public int playedStateHash;
        public readonly List<string> triggers = new List<string>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char ch in name)
                {
                    hash = (hash ^ ch) * 16777619;
                }
                return hash;
            }
        }

        public void Play(int stateNameHash, int layer, float normalizedTime) { playedStateHash = stateNameHash; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }
        }

        // Like Unity's, a copy of the module still changes its particle system.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
            public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }

        internal bool emissionEnabled = true;
        internal MinMaxCurve emissionRate = new MinMaxCurve(10f);

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public int maxParticles { get; set; } = 1000;

        public void Emit(int count) { }
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.ActiveComponents())
                {
                    if (c is Camera && ((Camera)c).enabled && c.CompareTag("MainCamera"))
                    {
                        return (Camera)c;
                    }
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingLayerID { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }

        public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.deltaTime; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Collider thisCollider { get; set; }
    }

    // Filled in by whoever reports the collision (the host or a test) before sending OnCollisionEnter.
    public class Collision
    {
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public Vector3 relativeVelocity { get; set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
    }

    public class GUIContent
    {
        public string text;

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }

        public static GUIContent none { get { return new GUIContent(); } }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        public static void Box(Rect position, GUIContent content) { }
    }

    public static class GUILayout
    {
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }

        // Nothing clicks an immediate-mode button here.
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return false; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveScene }; }

        // As in Unity, the scene changes at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

        internal static void RaiseSceneLoaded(int buildIndex)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene { buildIndex = buildIndex }, LoadSceneMode.Single);
            }
        }

        internal static void ClearListeners() { sceneLoaded = null; }
    }
}
