// Stand-in for the Unity engine (not Unity itself): the UI components the scripts in src set.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float minValue, maxValue = 1f;
        float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
    }
}
