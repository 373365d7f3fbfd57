/*
 * Creates every track as a StandardTrack, whatever the track number.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories {
    internal static class TrackFactory {
        internal static AbstractTrack GetTrack(int trackNumber) {
            return new StandardTrack(trackNumber);
        }
    }
}
