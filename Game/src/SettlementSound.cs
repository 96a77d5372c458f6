/*
 * Exposes audio sources set in the inspector for result-screen sounds; nothing here plays them.
 */
using UnityEngine;

public class SettlementSound : MonoBehaviour {

    public AudioSource win;
    public AudioSource lose;
    public AudioSource multiple;
    public AudioSource scoreUp;
    public AudioSource exp;

}
