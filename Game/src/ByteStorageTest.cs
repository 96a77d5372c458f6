/*
 * Exercises ByteStorage in Start and logs the first 32 flags after each step: setting flags 0 to 7
 * and 16 to 23, a round trip through GetBytes, then clearing all 24.
 */
using UnityEngine;

public class ByteStorageTest : MonoBehaviour {


    private ByteStorage target;

	void Start () {
        target = new ByteStorage ();
        display ();

        for (int i = 0; i < 8;i++)
            target.SetFlag (i, true);

        display ();

        for (int i = 16; i < 24; i++)
            target.SetFlag (i, true);

        display ();

        byte[] bytes = target.GetBytes ();
        target = new ByteStorage (bytes);

        display ();
        
        for (int i = 0; i < 24; i++)
            target.SetFlag (i, false);

        display ();

        bytes = target.GetBytes ();
        // Logs 0, since GetBytes trims the bytes that are now all zero.
        Debug.Log (bytes.Length);
        target = new ByteStorage (bytes);

        display ();
	}

    private void display ()
    {
        string info = string.Empty;
        // Fixed at four bytes, one more than the test fills.
        int size = 32;

        for (int i = 0; i < size; i++)
        {
            if (i % 8 == 0)
                info += " ";
            info += target.GetFlag (i) ? "0" : "-";
        }
        Debug.Log (info);
    }
}
