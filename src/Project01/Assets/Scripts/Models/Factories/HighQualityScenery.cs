/*
 * After the base constructor has retextured the shared materials, instantiates the high-quality
 * scenery prefab into SceneryPrefab, which the base leaves null.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class HighQualityScenery : AbstractScenery
    {
        

        public HighQualityScenery(int trackNumber) : base(trackNumber)
        {

            if (SceneryPrefab == null)
            {

                SceneryPrefab = Object.Instantiate(Resources.Load(Constants.HighQualitySceneryPrefab)) as GameObject;


            }
        }
    }
}
