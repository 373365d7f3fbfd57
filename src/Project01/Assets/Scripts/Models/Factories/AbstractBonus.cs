/*
 * Base for classes that return a bonus GameObject for a given transform and bonus type.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
	abstract class AbstractBonus
	{
		protected GameObject BonusPrefab;
		abstract internal GameObject GetBonusPrefab(Transform transform, BonusTypes bonusType);
	}
}
