using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class MediumQualityLights : AbstractLights
    {

        public MediumQualityLights(int trackNumber) : base(trackNumber)
        {
            GameObject lights;

            if(LightsPrefab == null)
            {

                lights = AssignLights();
                
                LightsPrefab = lights;

            }
        }

    }
}
