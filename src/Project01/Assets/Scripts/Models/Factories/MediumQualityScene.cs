/*
 * Instantiates the medium-quality scene prefab when an instance is constructed, so each new object
 * adds another copy to the scene.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
  class MediumQualityScene : Scene
    {
      private GameObject scenePrefab = Object.Instantiate(Resources.Load(Constants.MediumQualityScenePrefab)) as GameObject;


      internal override GameObject ScenePrefab
      {
          get { return scenePrefab; }
      }
    }
}
