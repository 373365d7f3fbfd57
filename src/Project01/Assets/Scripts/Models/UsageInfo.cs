/*
 * Serializable singleton that Persist stores and reloads; its FacebookData is marked
 * NonSerialized, so it is never saved and is null after every load.
 */
using System;

namespace Project01.Assets.Scripts.Models {
    [Serializable]
    public class UsageInfo {
        private static UsageInfo _instance;

        [NonSerialized]
        private FacebookData facebookData;

        private UsageInfo() {
        }

        internal FacebookData FacebookData {
            get { return (facebookData); }
            set { facebookData = value; }
        }

        internal static UsageInfo Instance {
            get { return _instance ?? (_instance = new UsageInfo()); }
            set { _instance = value; }
        }

    }
}
