/*
 * Takes the bonus object for the given type from BonusManager and moves it to the given position
 * and rotation. The result is used without a null check, so the manager must return an object.
 */
using UnityEngine;
using Project01.Assets.Scripts.Controllers;

namespace Project01.Assets.Scripts.Models.Factories
{
    class StandardQualityBonus: AbstractBonus
    {
        internal override GameObject GetBonusPrefab(Transform transform, BonusTypes bonusType)
        {

            BonusPrefab = BonusManager.Instance.GetBonusPrefab(bonusType);

            BonusPrefab.transform.position = transform.position;
            BonusPrefab.transform.rotation = transform.rotation;
            

            return BonusPrefab;

        } 
       
        
    }
}
