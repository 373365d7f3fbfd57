/*
 * Spawns the next falling item. GetFallingObjectPrefab numbers the item from the playing scenario,
 * and GetNextObject decides whether it is a bonus. The spawned GameObject goes into a static field
 * that every instance and subclass shares, and the subclasses' Rigidbody property reads that
 * field. Rigidbody therefore refers to the most recently spawned item, and GetFallingObjectPrefab
 * must run before Rigidbody is read.
 */
using UnityEngine;
using Project01.Assets.Scripts.Controllers;
using Random = UnityEngine.Random;

namespace Project01.Assets.Scripts.Models.Factories
{
    abstract class FallingObject
    {
        protected static GameObject _fallingObject;
        protected int Id { get; set; }
        private static bool _isLifeBonusGiven;
        private static bool _isClearMissesBonusGiven;
        internal abstract Rigidbody Rigidbody { get; }
     

        internal GameObject GetFallingObjectPrefab(Transform transform)
        {

            var bonusOffset = History.Instance.PlayingScenario.BonusOffset;

            // The counter is post-incremented, so a BonusOffset of 100 with a counter of 3 gives
            // Id 103 and leaves the counter at 4.
            Id = bonusOffset + (History.Instance.PlayingScenario.FallingObjectsCounter++);
            
            var bonus = GetNextObject(Id);

            switch (bonus)
            {

                case BonusTypes.None:
                    _fallingObject = FallingObjectFactory.GetFallingObjectPrefab(transform);
                    break;
                default:
                    _fallingObject = Object.Instantiate(Resources.Load(Constants.FallingBonusPrefab), transform.position, transform.rotation) as GameObject;

                    if(_fallingObject != null) _fallingObject.GetComponent<Bonus>().BonusType = bonus;
            
                    break;
            }

            return _fallingObject;


        }

        private BonusTypes GetNextObject(int counter)
        {

            // Bonuses scripted in the scenario take precedence over the rescue rules below.
            if (History.Instance.PlayingScenario.Bonus.ContainsKey(counter)) return History.Instance.PlayingScenario.Bonus[counter];

            // With no lives left at item 45, the first hit returns AddLife and the second returns
            // ClearMisses. Once both private static flags are set, later hits fall through to
            // None, because this class only ever sets the flags to true.
            if (SceneManager.Instance.Lives == 0 && counter == 45)
            {

                if (!_isLifeBonusGiven)
                {
                    _isLifeBonusGiven = true;

                    return BonusTypes.AddLife;
                }

                if (!_isClearMissesBonusGiven)
                {
                    _isClearMissesBonusGiven = true;

                    return BonusTypes.ClearMisses;
                }


            }

            if (SceneManager.Instance.Lives == 1 && counter == 55)
            {

                return BonusTypes.DeleteFirstObjects;

            }
            return BonusTypes.None;
        }




    }
}
