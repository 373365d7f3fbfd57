/*
 * A MonoBehaviour holding the ad network's app id and signature as compile-time constants.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Ads
{
    public class CBUIManager : MonoBehaviour
    {
        private const string AppId = "YOUR_AD_NETWORK_APP_ID";
        private const string AppSignature = "YOUR_AD_NETWORK_APP_SIGNATURE";
    }
}
