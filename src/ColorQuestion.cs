/*
 * Holds one question swatch that SetColor tints and flags as set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorQuestion : MonoBehaviour
{
    public Image image;
    public bool isSetColor;

    public void SetColor(Color color)
    {
        image.color = color;
        isSetColor = true;
    }

}
