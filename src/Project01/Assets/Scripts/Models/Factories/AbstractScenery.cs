/*
 * Base for the per-quality scenery. The constructor stores the track number and loads the shared
 * outer, inner and floor materials from Resources, giving each of them a fresh texture from
 * ItemTexture. Subclasses then instantiate their prefab into SceneryPrefab. Because the base
 * constructor runs first, that prefab is created after its materials already carry the new
 * textures.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    internal abstract class AbstractScenery
    {
        protected int TrackNumber;

        protected GameObject SceneryPrefab { get; set; }

        internal AbstractScenery(int trackNumber)
        {
            TrackNumber = trackNumber;

            var outerSceneryMaterial = Resources.Load(Constants.OuterSceneryTextureMaterial) as Material;

            if (outerSceneryMaterial != null) outerSceneryMaterial.mainTexture = ItemTexture.GetSceneryTexture(false);

            var innerSceneryMaterial = Resources.Load(Constants.InnerSceneryTextureMaterial) as Material;
            
            if(innerSceneryMaterial != null) innerSceneryMaterial.mainTexture = ItemTexture.GetSceneryTexture(true);

            var floorMaterial = Resources.Load(Constants.FloorTextureMaterial) as Material;

            if (floorMaterial != null) floorMaterial.mainTexture = ItemTexture.GetFloorTexture();


        }

        internal GameObject GetSceneryPrefab()
        {
            return SceneryPrefab;
        }

      
    }
}
