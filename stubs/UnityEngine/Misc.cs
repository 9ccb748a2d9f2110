// Stand-in for the Unity engine: attributes, assets (TextAsset, Sprite, Material, ScriptableObject), the
// components with no behaviour here (Canvas, Camera, AudioSource) and the static services Input, Screen, SystemInfo, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// The min and max are dropped, while Unity's RangeAttribute keeps them as fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() { return text; }
    }

    /// <summary>Art is a blank placeholder: a sprite has a name and a size.</summary>
    public class Sprite : Object
    {
        public Rect textureRect = new Rect(0, 0, 100, 100);
        public Rect rect { get { return textureRect; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
    }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Pause or Stop, even for a non-looping clip, whereas Unity
        /// clears it once the clip ends; PlayOneShot does nothing here.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        static Camera s_Main;
        public static Camera main
        {
            get
            {
                // With no camera present this creates one, where Unity's Camera.main gives null
                // when no camera is tagged MainCamera.
                if (s_Main == null) s_Main = new GameObject("Main Camera").AddComponent<Camera>();
                return s_Main;
            }
        }
        /// <summary>Screen pixels are world units here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>The pointer is pressed by Engine.Click and Engine.Tap, a key released by Engine.ReleaseKey.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.s_PointerDownFrame == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return Engine.s_KeyUp == key && Engine.s_KeyUpFrame == Time.frameCount; }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum TextureFormat { RGBA32 = 4, ASTC_RGBA_4x4 = 54 }

    public static class SystemInfo
    {
        /// <summary>
        /// Every format is reported as supported, where Unity answers for the device it runs on.
        /// </summary>
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }

    public class GUIStyle { public int fontSize { get; set; } }

    public class GUISkin
    {
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle textArea { get; } = new GUIStyle();
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; a button is pressed once by its label (Engine.Click).</summary>
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        public static bool Button(Rect position, string text)
        {
            if (text != Engine.s_GuiLabel) return false;
            Engine.s_GuiLabel = null;
            return true;
        }
    }
}
