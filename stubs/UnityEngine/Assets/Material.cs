// Stand-in for Unity's UnityEngine.Material (not the engine): holds its shader, colour,
// texture and the named properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<string, object> kv in source.properties)
                properties[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        // The common properties "_Color" and "_MainTex" are always there, others once set.
        public bool HasProperty(string propertyName)
        {
            return propertyName == "_Color" || propertyName == "_MainTex" || properties.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color color)
        {
            properties[propertyName] = color;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            properties[propertyName] = texture;
        }

        public Color GetColor(string propertyName)
        {
            object value;
            if (properties.TryGetValue(propertyName, out value) && value is Color)
                return (Color)value;
            return Color.white;
        }
    }
}
