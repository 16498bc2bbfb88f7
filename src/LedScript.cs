/*
 * Tints this GameObject's Image to a fixed opaque color chosen by the LedColor passed in.
 */
using UnityEngine.UI;
using UnityEngine;

public class LedScript :MonoBehaviour
    {


    public void SetColor(LedColor ledColor)
    {
        // Requires an Image on the same GameObject.
        Image image = gameObject.GetComponent<Image>();

        // A value without a case leaves the color unchanged.
        switch (ledColor)
        {
            case LedColor.BLUE:
                image.color = new Color(0.2f, 0.3f, 1f, 1f);
                break;

            case LedColor.RED:
                image.color = new Color(1f, 0f, 0f, 1f);
                break;

            case LedColor.YELLOW:
                image.color = new Color(1f, 1f, 0f, 1f);
                break;

            case LedColor.GREEN:
                // Color takes 0–1 floats, so 0–255 values are divided by 255; 81/255 is about
                // 0.32.
                image.color = new Color(81f / 255f, 1f, 101f / 255f, 1f);
                break;
        }
    }
}
