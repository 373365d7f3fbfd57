using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class HighQualityLights : AbstractLights
    {

        public HighQualityLights(int trackNumber) : base(trackNumber)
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
