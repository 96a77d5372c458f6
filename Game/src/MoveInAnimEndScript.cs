/*
 * Sets the MoveInEnd trigger on this object's Animator when MoveInAnimEnd runs.
 */
using UnityEngine;

public class MoveInAnimEndScript : MonoBehaviour {

	public void MoveInAnimEnd()
	{
		GetComponent<Animator>().SetTrigger("MoveInEnd");
	}
}
