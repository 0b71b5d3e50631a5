/*
 * Sizes a UI Image so its sprite covers the whole screen while keeping the sprite's
 * width-to-height ratio. It recalculates every frame, in the editor as well as in play.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SC_BackgroundScaler : MonoBehaviour
{
    private Image backgroundImage;
    private RectTransform rt;
    private float ratio;

    // Start is called before the first frame update
    void Start()
    {
        backgroundImage = GetComponent<Image>();
        rt = backgroundImage.rectTransform;

        ratio = backgroundImage.sprite.bounds.size.x / backgroundImage.sprite.bounds.size.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is sized until Start has cached the RectTransform.
        if (rt)
        {
            // With ratio 2 on a 1000x800 screen, 1600 ≥ 1000 gives a size of 1600x800 that
            // overflows at the sides; otherwise the width fills the screen and the height
            // overflows.
            if(Screen.height * ratio >= Screen.width)
            {
                rt.sizeDelta = new Vector2(Screen.height * ratio, Screen.height);
            }
            else
            {
                rt.sizeDelta = new Vector2(Screen.width, Screen.width / ratio);
            }
        }
    }
}
