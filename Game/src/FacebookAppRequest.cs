using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookAppRequest {

    private Action pullCallback = null; // define the callback should be called at the end of pull process

    public List<Request> requests { get; private set; } //  including normal app request and custom request for special feature

    public enum RequestType {
        GIFT,           // data starting with "gift"
        REQUEST_GIFT,   // "claim"
        INVITE,         // "invite"
        CONFIRM_INVITE, // "confirm_invite"
        UNKNOWN
    }

    public FacebookAppRequest() {
        requests = new List<Request>();
    }
    
    // Method

    // ask Facebook to pull all request we can read with logged-in user
    public void PullAllRequests( Action pullCallback = null ) {
        // A later pull replaces this callback, and a cancelled pull never calls it.
        this.pullCallback = pullCallback;
        FB.API( "me/apprequests", HttpMethod.GET, readAppRequestCallback, new Dictionary<string, string>() );
    }

    // ask Facebook to remove request you want
    public void DeleteRequest(Request request) {
        // Removed locally before the server answers, and never put back if the delete fails.
        requests.Remove(request);
        FB.API(request.id, HttpMethod.DELETE, deleteCallback, new Dictionary<string, string>());
    }

    // return request we can read and satisfy the given condition
    public List<Request> FilterRequest( Predicate<Request> filter) {
        // Returns a new list, which is empty when nothing matches.
        return requests.FindAll( filter );
    }

    // Callback
    private void deleteCallback(IGraphResult result) {
        if (result.Cancelled)      Debug.Log("Cancelled.");
        else                      Debug.Log("Delete done.");
    }

    private void readAppRequestCallback(IGraphResult result) {
        if (result.Cancelled) {
            Debug.Log("Cancelled.");
            return;
        }

        Debug.Log("Read apprequest done.");

        IList<object> data = result.ResultDictionary["data"] as IList<object>;

        // Cleared only after a result that was not cancelled, so each pull replaces the list and a
        // cancelled pull keeps the old one.
        requests.Clear();
        foreach(IDictionary<string, object> rawData in data) {

            Request request = new Request(rawData);
            // Requests made by other apps are dropped, so the list only ever holds this game's
            // requests.
            if (request.applicationID != FB.AppId) {
                continue;
            }

            requests.Add(request);
        }
        
        // callback
        if (pullCallback != null) pullCallback();

    }

    // Request
    public class Request {
        // Field
        private System.Collections.Generic.IDictionary<string, object> rawData = null;

        private string typeIdentifier = null;

        // Property
        public string id {
            get{
                return (string)(rawData["id"]);
            }
        }

        public string applicationID {
            get{
                var application = rawData["application"] as IDictionary<string, object>;
                return (string)(application["id"]);
            }
        }

        public string data {
            get {
                if (rawData.ContainsKey("data")) return (string) (rawData["data"]);
                else                             return null;
            }
        }

        public RequestType type {
            get {
                // The first token must match exactly and is case-sensitive.
                switch (typeIdentifier) {
                    case "gift":            return RequestType.GIFT;
                    case "claim":           return RequestType.REQUEST_GIFT;
                    case "invite":          return RequestType.INVITE;
                    case "confirm_invite":  return RequestType.CONFIRM_INVITE;
                    default:                return RequestType.UNKNOWN;
                }
            }
        }

        public string message {
            get {
                return (string)(rawData["message"]);
            }
        }

        public string fromUserID {
            get {
                var from = rawData["from"] as IDictionary<string, object>;
                return (string)(from["id"]);
            }
        }

        public string[] dataArray { get; private set; } // store the remain string if the data had been split by white space
        // Constructor
        public Request( IDictionary<string, object> data ) {
            rawData = data;
            
            // Find the type of request we expect our app should read.
            typeIdentifier = "none";
            if ( rawData.ContainsKey("data") && (!String.IsNullOrEmpty(this.data)) ) {
                string[] splitResult = this.data.Split(' '); // data should be a string split by white space.
                // The first space-separated token picks the type and the rest go to dataArray;
                // "gift 5 coins" gives GIFT with dataArray ["5","coins"]. Split(' ') keeps empty
                // tokens when spaces repeat.
                typeIdentifier = splitResult[0];
                // A lone type token leaves dataArray null rather than empty.
                if (splitResult.Length == 1) dataArray = null;
                else{
                    dataArray = new string[splitResult.Length-1];
                    for (int index = 1 ; index < splitResult.Length ; ++index){
                        dataArray[index-1] = splitResult[index];
                    }
                }
            }
        }
        // Method
        public string ToString() {
            return string.Format("ID: {0}\nApplicationID: {1}\nData: {2} Message: {3} From userID: {4}", id, applicationID, data, message, fromUserID);
        }

    }// end Request


}// end FacebookAppRequest
