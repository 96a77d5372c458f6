/*
 * Spawns one copy of the assigned effect prefab as a child when this object starts.
 */
using UnityEngine;

public class TrophyEffect : MonoBehaviour {

	public GameObject effectObj;
		// Use this for initialization
		void Start () {
			Transform effect = Instantiate (effectObj).transform;
			effect.SetParent (transform);
			// Resets the local transform so the effect sits exactly on its parent.
			effect.localPosition = Vector3.zero;
			effect.localScale = Vector3.one;
			effect.localRotation = Quaternion.identity;
		}
	}
