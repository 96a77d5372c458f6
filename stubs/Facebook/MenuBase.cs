// Stands in for the Facebook SDK example scaffolding (Facebook.Unity.Example) that the copied sample Pay.cs derives
// from: only the members Pay calls. There is no immediate-mode GUI here, so no button is ever pressed.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public class ConsoleBase : MonoBehaviour
    {
        protected bool Button(string label)
        {
            return false;
        }

        protected void LabelAndTextField(string label, ref string text)
        {
        }
    }

    public abstract class MenuBase : ConsoleBase
    {
        protected abstract void GetGui();

        protected void HandleResult(IResult result)
        {
            if (result == null) Debug.Log("Null Response");
            else if (!string.IsNullOrEmpty(result.Error)) Debug.Log("Error Response: " + result.Error);
            else if (result.Cancelled) Debug.Log("Cancelled Response");
            else Debug.Log("Success Response");
        }
    }
}
