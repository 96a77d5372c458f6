using UnityEngine;

/// <summary>
/// A short notice over the friend panel telling that requests were sent.
/// </summary>
public class FriendNotice : MonoBehaviour
{
    public void SendSuccess()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("FadeIn");
    }

    public void Close()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }
}
