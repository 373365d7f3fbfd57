/*
 * Builds its rig in code through AssignLights, which picks the preset from the track number.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class HighQualityLights : AbstractLights
    {

        public HighQualityLights(int trackNumber) : base(trackNumber)
        {
            if(LightsPrefab == null)
            {

                LightsPrefab = AssignLights();

            }
        }

    }
}
