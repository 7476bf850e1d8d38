// Stand-in for GameSlyce's FBLnIManager, the invite menu of an outside asset that can't be had here. The menu starts
// closed; LoadInvitableFriends asks the Facebook stand-in's graph for the invitable friends and lists them. Not the
// asset itself.
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace GameSlyce
{
    public class FBLnIManager : MonoBehaviour
    {
        public Text FriendsList;

        void Start()
        {
            gameObject.SetActive(false);
        }

        public void LoadInvitableFriends()
        {
            FriendsList.text = "Loading friends...";
            FB.API("/me/invitable_friends", HttpMethod.GET, ListFriends);
        }

        void ListFriends(IGraphResult result)
        {
            if (result.Error != null)
            {
                FriendsList.text = "Could not load friends: " + result.Error;
                return;
            }
            var root = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            var names = ((List<object>)root["data"]).Select(f => ((Dictionary<string, object>)f)["name"].ToString()).ToList();
            FriendsList.text = names.Count == 0 ? "No friends to invite" : string.Join("\n", names);
        }
    }
}
