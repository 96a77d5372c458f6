using UnityEngine;

public class TrophyEffect : MonoBehaviour {

	public GameObject effectObj;
		// Use this for initialization
		void Start () {
			Transform go = (Instantiate (effectObj) as GameObject).transform;
			go.SetParent (transform);
			go.localPosition = Vector3.zero;
			go.localScale = Vector3.one;
			go.localRotation = Quaternion.identity;
		}
	}
