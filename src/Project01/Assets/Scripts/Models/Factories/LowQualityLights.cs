/*
 * Instantiates one ready-made lights prefab instead of building a rig in code, so the track number
 * does not change the lighting in this variant.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class LowQualityLights : AbstractLights
    {

        public LowQualityLights(int trackNumber) : base(trackNumber)
        {
            if(LightsPrefab == null)
            {

                LightsPrefab = Object.Instantiate(Resources.Load(Constants.LowQualityLightsPrefab)) as GameObject;


            }
        }
    }
}
