using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The general panel for a friend's challenge: it listens to the logged-in player's FriendSystem, shows the
/// challenger of an incoming request, and Accept, Refuse or Cancel answer it. The window hides once the request
/// is answered, refused or cancelled; a request that waited behind it is shown next.
/// </summary>
public class ChallengeFriendPanel : MonoBehaviour
{
    public GameObject window;
    public Text challengerName;

    private FriendSystem friendSystem;
    private FriendBattleRequest request;

    public void Accept()
    {
        // The match begins when the server confirms it (FriendSystem); the request waits for that.
        window.SetActive(false);
        request.Accept();
    }

    public void Refuse()
    {
        request.Refuse();
    }

    public void Cancel()
    {
        request.Cancel();
    }

    void Awake()
    {
        // Starts hidden until a challenge comes.
        window.SetActive(false);
    }

    void Update()
    {
        // Each login makes a new FriendSystem (FrontEndUserData.ReinitializeData): follow the current one.
        if (LoginService.loggedIn && friendSystem != FriendSystem.instance)
        {
            unsubscribe();
            friendSystem = FriendSystem.instance;
            friendSystem.incomeFriendBattleRequestNotify += incomeNewRequest;
            showNext();
        }
    }

    void OnDestroy()
    {
        unsubscribe();
    }

    void unsubscribe()
    {
        if (friendSystem != null)
            friendSystem.incomeFriendBattleRequestNotify -= incomeNewRequest;
    }

    void incomeNewRequest(FriendBattleRequest request)
    {
        this.request = request;
        request.refuseNotify += answered;
        request.cancelNotify += answered;
        challengerName.text = request.info.challengeName;
        window.SetActive(true);
    }

    void answered()
    {
        window.SetActive(false);
        showNext();
    }

    // haveFriendBattleRequest drops the answered requests (so that a later one is announced); one still waiting is shown.
    void showNext()
    {
        if (friendSystem.haveFriendBattleRequest && friendSystem.currentFriendBattleRequest != request)
            incomeNewRequest(friendSystem.currentFriendBattleRequest);
    }
}
