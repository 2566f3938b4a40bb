// Stand-in for Unity's UnityEngine.Material: keeps its colours, as nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, Color> _colors = new();

        /// <summary>
        /// The stand-in's blank placeholder for a material asset.
        /// </summary>
        public Material(string name)
        {
            this.name = name;
        }

        public Color color { get; set; } = Color.white;

        public void SetColor(int nameID, Color value)
        {
            _colors[nameID] = value;
        }

        public Color GetColor(int nameID)
        {
            return _colors.GetValueOrDefault(nameID);
        }
    }
}
