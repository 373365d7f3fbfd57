/*
 * Once the base constructor has retextured the shared materials, instantiates the low-quality
 * scenery prefab into SceneryPrefab, which the base leaves null.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class LowQualityScenery : AbstractScenery
    {
        

        public LowQualityScenery(int trackNumber) : base(trackNumber)
        {

            if (SceneryPrefab == null)
            {

                SceneryPrefab = Object.Instantiate(Resources.Load(Constants.LowQualitySceneryPrefab)) as GameObject;


            }
        }
    }
}
