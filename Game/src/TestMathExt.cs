/*
 * Unity component with hand-run checks for MathExt helpers. Each test pairs inputs with expected
 * results, calls the helper and logs PASS or NOT PASS through Debug.Log. The reflection test
 * checks MathExt.MirrorVector against a local version built from an Acos angle and RotateVector.
 */
using UnityEngine;

public class TestMathExt : MonoBehaviour
{

	void Start ()
	{
	}

	private void testRotateVector()
	{
		var oriVectors = new Vector2[]{Vector2.right, Vector2.up, Vector2.one};
		var angles = new int[]{-90, 90, 45};
		// The expected results treat -90 as turning right into up and 45 as turning one onto the x
		// axis, keeping its length of about 1.414.
		var resultVectors = new Vector2[]{Vector2.up, Vector2.right, Vector2.right * Vector2.one.magnitude};

		for (int i = 0; i < oriVectors.Length; i++)
		{	
			// Unity's Vector2 == compares approximately, so small float error still passes.
			var rotatedVec = MathExt.RotateVector (oriVectors[i], angles[i]);
			Debug.Log(string.Format("{0} rotate angle {1} => {2}, {3}", 
				oriVectors[i], angles[i],
				rotatedVec, rotatedVec == resultVectors[i] ? "PASS" : "NOT PASS"));
		}
	}


	private void testIsPointOnLine()
	{
		var v1 = new Vector2 (-1, 1);
		var v2 = new Vector2 (1, 1);

		var testVectors = new Vector2[]{Vector2.zero, Vector2.one, Vector2.right, new Vector2(45, 1), new Vector2(-45, 1)};
		// Both points with x of 45 and -45 are expected on the line though outside the two points,
		// so the line counts as unbounded.
		var resultVectors = new bool[]{false, true, false, true, true};

		for (int i = 0; i < testVectors.Length; i++) {
			var result = MathExt.IsPointOnLine (v1, v2, testVectors [i]);
			Debug.Log(string.Format("Test IsPointOnLine {0} {1}",
				i, result == resultVectors [i] ? "PASS" : "NOT PASS"));
		}
	}


	private void testReflectVector2()
	{
		var normal = Vector2.one.normalized;
		var checkedVectors = new Vector2[]{Vector2.one, new Vector2(-1, 1), new Vector2(1, -1), new Vector2(100, 1)};

		for (int i = 0; i < checkedVectors.Length; i++) {
			var rs = this.originReflectVector2 (checkedVectors[i], normal);
			var rs2 = MathExt.MirrorVector (checkedVectors[i], normal);
			Debug.Log(string.Format("result1: {0} result2: {1}, {2}", rs, rs2, rs == rs2 ? "PASS" : "NOT PASS"));
		}
	}

	Vector2 originReflectVector2(Vector2 vec, Vector2 normal)
	{
		var angle = Mathf.Acos (Vector2.Dot (normal.normalized, vec.normalized)) * Mathf.Rad2Deg;
		angle = MathExt.IsFrontFace (normal, vec) ? -angle : angle;
		return MathExt.RotateVector (vec, 2 * angle);
	}
}
