// Stand-in for Unity's UI and TextMesh Pro packages, not Unity: the widgets that src/ uses.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1f;

        /// <summary>Clamped to [minValue, maxValue], as Unity's slider does.</summary>
        public float value
        {
            get => current;
            set => current = System.Math.Max(minValue, System.Math.Min(maxValue, value));
        }
    }

    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        string current = "";
        public Color color;

        public string text
        {
            get => current;
            set
            {
                if (value != current) Engine.Print("[text] " + gameObject.name + ": " + value);
                current = value;
            }
        }
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}
