/*
 * Greys out this button image when Facebook is not logged in. The check runs only once, at Start.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GrayscaleImage))]
public class FacebookButton : MonoBehaviour
{ 
    void Start()
    {
        GetComponent<GrayscaleImage>().SetGrayscale(!FB.IsLoggedIn);
    }
}
