/*
 * Instantiates the high-quality scene prefab as soon as an instance is constructed, so each new
 * object adds another copy to the scene.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
  class HighQualityScene : Scene
    {
      private GameObject scenePrefab = Object.Instantiate(Resources.Load(Constants.HighQualityScenePrefab)) as GameObject;


      internal override GameObject ScenePrefab
      {
          get { return scenePrefab; }
      }
    }
}
