/*
 * Base for track factories: it stores the track number, and each subclass builds and returns its
 * track prefab through GetTrackPrefab.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    abstract class AbstractTrack
    {
        protected int TrackNumber;
        protected GameObject TrackPrefab { get; set; }

        internal abstract GameObject GetTrackPrefab();

        internal AbstractTrack(int trackNumber)
        {
            TrackNumber = trackNumber;

        }

    }
}
