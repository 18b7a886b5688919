// Stand-in for UnityEngine.Material and Shader: keep the shader, colour and the named values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Never null here, unlike Unity, which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; values = new Dictionary<string, object>(source.values); }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;

        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => values[name] = value;
        public int GetInt(string name) => values.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) && v is Color c ? c : Color.clear;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? v as Texture : null;
        /// <summary>
        /// True only for names set on this material, where Unity asks the shader.
        /// </summary>
        public bool HasProperty(string name) => values.ContainsKey(name);
        public void EnableKeyword(string keyword) => values["keyword:" + keyword] = true;
        public void DisableKeyword(string keyword) => values.Remove("keyword:" + keyword);
    }
}
