// Plain stand-in for Unity's engine (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.Rendering, UnityEngine.UI): time, application, resources, scenes, cameras, layers,
// render settings, renderers, lights, GUI and UI text, as far as the scripts use them. Renders nothing.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        /// <summary>The language of the current UI culture, as Unity names it.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                string n = c.EnglishName.Split(' ')[0];
                return Enum.TryParse(n, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Host.Log($"{Time.time:F2} Application.Quit");
            Host.QuitCalled = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int doneAt;
        public bool isDone => Time.frameCount >= doneAt;
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        /// <summary>
        /// Before isDone this gives null, whereas Unity finishes the load at once when asset is
        /// read early and returns it.
        /// </summary>
        public Object asset => isDone ? loaded : null;
    }

    public static class Resources
    {
        /// <summary>The .wav files under Resources/path beside the build output, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Any type other than AudioClip gives an empty array, whereas Unity loads assets of
            // every type from its Resources folders.
            if (typeof(T) != typeof(AudioClip) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.wav").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)AudioClip.FromWav(f)).ToArray();
        }

        /// <summary>The prefab the host registered under the path, done on the next frame.</summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            Host.prefabs.TryGetValue(path, out GameObject p);
            return new ResourceRequest { loaded = p, doneAt = Time.frameCount + 1 };
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        /// <summary>Unity's built-in layers, then the user layers the host registered; unknown: -1.</summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
            }
            return Host.layers.TryGetValue(layerName, out int l) ? l : -1;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed whatever the window is, unlike Unity, which reports the current screen
        /// or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60;

        public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return l.z == 0 ? new Vector3(0, 0, 0) : new Vector3(Screen.width / 2f + l.x / l.z * f, Screen.height / 2f + l.y / l.z * f, l.z);
        }
    }

    public static class RenderSettings
    {
        public static Rendering.AmbientMode ambientMode;
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor, ambientLight;
        public static float ambientIntensity = 1;
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        Material _material;
        public bool receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public Material material => _material ??= new Material();
    }

    public class MeshRenderer : Renderer { }
    public class Light : Behaviour { }
    public class LensFlare : Behaviour { }
    public class ParticleSystem : Component { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { normal.textColor = other.normal.textColor; alignment = other.alignment; }
    }

    public class GUISkin { public GUIStyle label = new GUIStyle(); }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        /// <summary>Draws nothing; the text is kept for the host to read (Host.Label).</summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.Label = text;
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox, Trilight, Flat, Custom }
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene the host registered under the name, at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
}
