/*
 * Lazily builds one shared holder for a Facebook share object and the local user's share reward
 * state, then reloads that reward state whenever connecting to the game server reports error code
 * zero.
 */
using UnityEngine;
using PVPSdk;

public class ShareSystem
{
	public IShare shareObject;
	public IShareReward shareRewardObject;
	static private ShareSystem _instance;
	static public ShareSystem instance
	{
		get
		{
			if(_instance==null)
			{
				_instance=new ShareSystem();
			}
			return _instance;
		}
	}

	private ShareSystem()
	{
		shareObject=new FacebookShare(); 
		// Loads the saved reward state when the singleton is first created.
		shareRewardObject=UserCustomDataGetter.LocalUser().shareReward;

		PVPGlobal.handlerRegister.connectedToGameServerEventHandler+=loginEvent;
	}

	void loginEvent(int errorCode)
	{
		// Any nonzero code leaves the previously loaded reward state in place.
		if(errorCode==0)
		{
			shareRewardObject=UserCustomDataGetter.LocalUser().shareReward;
		}
	}

}
