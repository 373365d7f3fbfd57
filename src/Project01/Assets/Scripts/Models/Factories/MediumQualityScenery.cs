/*
 * After the base constructor has retextured the shared materials, instantiates the medium-quality
 * scenery prefab into SceneryPrefab, which the base leaves null.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    internal class MediumQualityScenery : AbstractScenery
    {
        

        public MediumQualityScenery(int trackNumber) : base(trackNumber)
        {

            if (SceneryPrefab == null)
            {

                SceneryPrefab = Object.Instantiate(Resources.Load(Constants.MediumQualitySceneryPrefab)) as GameObject;


            }
        }
    }
}
