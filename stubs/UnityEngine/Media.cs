// Stand-in for the Unity engine: audio, camera, rendering data and the inspector attributes. Nothing
// is drawn or heard; Play writes a line to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags
    {
        DontSave = 52
    }

    /// <summary>Inspector labels and limits: metadata for the editor, which has nothing to show here.</summary>
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>Marks a private field that Instantiate copies.</summary>
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake = true;

        public void Play()
        {
            if (clip)
                Debug.Log("playing " + clip.name);
        }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> made = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>Host: makes a shader that Find gives under this name.</summary>
        public Shader(string name)
        {
            this.name = name;
            made[name] = this;
        }

        public static Shader Find(string name) => made.TryGetValue(name, out Shader s) && s ? s : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
                ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) { name = shader.name; }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float v) ? v : 0;
    }
}
