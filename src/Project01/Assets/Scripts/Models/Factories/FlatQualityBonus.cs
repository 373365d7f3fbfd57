/*
 * Instantiates the flat bonus prefab at the given pose and gives the renderer on its root the
 * texture ItemTexture supplies for the bonus type; if the result isn't a GameObject, null is
 * returned without a texture.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class FlatQualityBonus : AbstractBonus
    {
        internal override GameObject GetBonusPrefab(Transform transform, BonusTypes bonusType)
        {

            BonusPrefab = Object.Instantiate(Resources.Load(Constants.FlatBonusPrefab), transform.position, transform.rotation) as GameObject;

            if(BonusPrefab != null) BonusPrefab.transform.renderer.material.mainTexture = ItemTexture.GetFlatBonusTexture(bonusType);

            return BonusPrefab;

        } 
       
        
    }
}
