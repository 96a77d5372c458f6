using UnityEngine;

[RequireComponent(typeof(ImageNumberFlexible))]
public class ImageNumberFlexibleTest : MonoBehaviour
{
	ImageNumberFlexible target;
	int number;

	// Use this for initialization
	void Start()
	{
		target = GetComponent<ImageNumberFlexible>();
		number = 0;
		target.ChangeNumber(number);
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.O))
		{
			number = 0;
			target.ChangeNumber(number);
		}
		// J and L change the number by about 1000 per second while held; L stops at zero, below
		// which ChangeNumber throws.
		if (Input.GetKey(KeyCode.J))
		{
			number += (int)(Time.deltaTime * 1000);
			target.ChangeNumber(number);
		}

		if (Input.GetKeyDown(KeyCode.K))
		{
			number = 1000000;
			target.ChangeNumber(number);
		}
		if (Input.GetKey(KeyCode.L))
		{
			number = Mathf.Max(0, number - (int)(Time.deltaTime * 1000));
			target.ChangeNumber(number);
		}
	}
}
