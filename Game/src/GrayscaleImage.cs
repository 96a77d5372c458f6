/*
 * Switches its Image between the grayscale material and, on null, the default UI material.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class GrayscaleImage : MonoBehaviour
{
    public Material grayscaleMat;

    public void SetGrayscale(bool setFlag)
    {
        GetComponent<Image>().material = setFlag ? grayscaleMat : null;
    }
}
