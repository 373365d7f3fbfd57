/*
 * Helpers for the social network's replies: a log line, and the profile and friends list read
 * from the JSON text of a /me request.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Project01.Assets.Scripts.Ads
{
    public static class FacebookUtil
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// The reply's fields as strings, such as id and first_name; fields that hold no string
        /// value, such as friends, are left out.
        /// </summary>
        public static Dictionary<string, string> DeserializeJSONProfile(string response)
        {
            var reply = Json.Deserialize(response) as Dictionary<string, object>;
            return reply == null
                ? new Dictionary<string, string>()
                : reply.Where(field => field.Value is string || field.Value is long || field.Value is double || field.Value is bool)
                    .ToDictionary(field => field.Key, field => field.Value.ToString());
        }

        /// <summary>
        /// The friends list of the reply, its friends.data array, or an empty list when it has none.
        /// </summary>
        public static List<object> DeserializeJSONFriends(string response)
        {
            var reply = Json.Deserialize(response) as Dictionary<string, object>;
            object friends;
            object data;
            if (reply != null && reply.TryGetValue("friends", out friends) && friends is Dictionary<string, object> && ((Dictionary<string, object>)friends).TryGetValue("data", out data))
            {
                return data as List<object> ?? new List<object>();
            }

            return new List<object>();
        }
    }
}
