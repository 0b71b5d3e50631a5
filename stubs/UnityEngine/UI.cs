//Stand-in for Unity's UI (UnityEngine.UI): only the members the scripts call

namespace UnityEngine.UI;

public class Slider : MonoBehaviour
{
    float sliderValue;

    //Held to 0..1 as Unity's default slider does
    public float value
    {
        get => sliderValue;
        set => sliderValue = Mathf.Clamp(value, 0, 1);
    }
}

public class Image : MonoBehaviour
{
    /// <summary>
    /// Starts black here; Unity's starts white.
    /// </summary>
    public Color color;
    public Sprite sprite;
    public RectTransform rectTransform => GetComponent<RectTransform>();
}
