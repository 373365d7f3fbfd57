/*
 * Instantiates the low-quality scene prefab when an instance is constructed, so every new object
 * adds another copy to the scene.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class LowQualityScene : Scene
    {
        private GameObject scenePrefab = Object.Instantiate(Resources.Load(Constants.LowQualityScenePrefab)) as GameObject;


        internal override GameObject ScenePrefab
        {
            get { return scenePrefab; }
        }
    }
}
