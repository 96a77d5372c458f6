/*
 * Marker: PlayerInfo dims graphics carrying it by halving their own color.
 */
using UnityEngine;

public class PlayerInfoColorGray : MonoBehaviour {

}
