/*
 * Sends a game request limited to friends who do not use the app yet, and starts a Graph API read
 * of the player's pending app requests, whose result is passed to readAppRequestCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FacebookInvitation
{
    public void Invite()
    {
        string message = "Billiards invitation.";
        List<object> filters = new List<object>();
        filters.Add("app_non_users");
        FB.AppRequest(message, null, filters, null, null, "Invitation", String.Empty, null);
    }

    public void ReplyInvitation()
    {
        FB.API("me/apprequests", Facebook.Unity.HttpMethod.GET, readAppRequestCallback, new Dictionary<string, string>(){});
    }

    private void readAppRequestCallback(IGraphResult result)
    {

    }
}
