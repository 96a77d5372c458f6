using UnityEngine;
using UnityEngine.UI;
using PVPSdk;

[RequireComponent(typeof(Text))]
public class PlayerID : MonoBehaviour
{
    void OnEnable()
    {
        // The cast to AppPlayerInfo is assumed to succeed; a null or other type would throw.
        GetComponent<Text>().text = (PVPGlobal.localAppPlayer as AppPlayerInfo).name;
    }
}
