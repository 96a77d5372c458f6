/*
 * On every enable, sets the attached Text to the config text for textConfigID followed directly by
 * the text for each otherConfigID, with no separator. For example, ID 5 with others [7, 9] gives
 * text5 + text7 + text9.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

[RequireComponent(typeof(Text))]
public class TextChanger : MonoBehaviour
{
    public int textConfigID;

    public int[] otherConfigID;//id which new text will insert next
    
    private void OnEnable()
    {
        try
        {
            var textConfigTable = RuntimeGameConfigs.instance.text;
            StringBuilder builder = new StringBuilder(textConfigTable.GetText(textConfigID));
            if (otherConfigID != null && otherConfigID.Length > 0)
            {
                for (int i = 0; i < otherConfigID.Length; ++i)
                {
                    builder.Append(textConfigTable.GetText(otherConfigID[i]));
                }
            }
            GetComponent<Text>().text = builder.ToString();
        }
        catch (System.Exception e)
        {
            // The main text ID is logged before rethrowing, so the failing component can be
            // identified.
            Debug.Log("TextChanger exception, text ID " + textConfigID);
            throw e;
        }
    }
}
