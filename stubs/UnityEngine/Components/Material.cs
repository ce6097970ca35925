// Stand-in for UnityEngine.Material and UnityEngine.Shader (Unity engine): a material holds a
// shader and its property values (floats, colours, vectors, textures) by name, and its keywords.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public Shader() { }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        /// <summary>The renderer a per-renderer copy was made for (null for a shared material).</summary>
        internal Renderer instanceOwner;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        /// <summary>A copy of <paramref name="source"/>: same name, shader, values and keywords.</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
            foreach (var p in source.colors) colors[p.Key] = p.Value;
            foreach (var p in source.vectors) vectors[p.Key] = p.Value;
            foreach (var p in source.textures) textures[p.Key] = p.Value;
            keywords.UnionWith(source.keywords);
        }

        public Shader shader { get; set; }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color v) ? v : default(Color); }

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }

        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture v) ? v : null; }

        /// <summary>The main texture, held as the "_MainTex" property.</summary>
        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }
}
