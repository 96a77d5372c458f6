using UnityEngine;
using UnityEngine.UI;
using PVPSdk;

[RequireComponent(typeof(Text))]
public class PlayerID : MonoBehaviour
{
    void OnEnable()
    {
        // The local player is assumed to be set; a null would throw.
        GetComponent<Text>().text = PVPGlobal.localAppPlayer.name;
    }
}
