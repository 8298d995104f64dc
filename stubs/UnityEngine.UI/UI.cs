// Stand-in for Unity's UI widgets (UnityEngine.UI): components that hold what the scripts set (text, colour,
// sprite, slider value) on an object with a RectTransform; they draw nothing.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        private string content = string.Empty;

        // Stand-in only: the font size the preferred width is measured with.
        public int fontSize = 14;

        public string text
        {
            get { return content; }
            set { content = value ?? string.Empty; }
        }

        // Width of the longest line, taking an average glyph as half the font size wide.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in content.Split('\n'))
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * fontSize * 0.5f;
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
    }

    public class Slider : MonoBehaviour
    {
        private float current;

        // Kept within the slider's range, 0..1.
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }
}
