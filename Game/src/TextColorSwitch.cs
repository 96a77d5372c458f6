/*
 * Colors the required Text component with onColor when the flag is true and with offColor
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextColorSwitch : MonoBehaviour
{
    public Color onColor;
    public Color offColor;
    public void Switch(bool isOn)
    {
        GetComponent<Text>().color = isOn ? onColor : offColor;
    }
}
