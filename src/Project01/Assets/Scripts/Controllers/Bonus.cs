/*
 * A ball component that, on Start, asks the bonus factory for a visual prefab matching its
 * BonusType and parents it under itself. Each frame it moves that visual onto its first child and
 * turns it toward the vertical world axis. IsGood splits bonus types into helpful ones and the
 * rest.
 */
using UnityEngine;
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models.Factories;
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Controllers
{
	public class Bonus : MonoBehaviour
	{
		internal bool IsGood
		{
			get{ 
				switch (BonusType) {
				case BonusTypes.AddLife:
				case BonusTypes.Explosive:
				case BonusTypes.Portal:
				case BonusTypes.Multicolor:
				case BonusTypes.FreezeObjects:
				case BonusTypes.Nuclear:
				case BonusTypes.DeleteFirstObjects:
				case BonusTypes.SlowObjects:
				case BonusTypes.NextLevel:
				case BonusTypes.ClearMisses:
					return true;
				default:
					// Every type not listed above counts as bad.
					return false;
				}
			}
		}

		/// <summary>
		/// Read only in Start, so changing it afterwards does not swap the visual.
		/// </summary>
		internal BonusTypes BonusType { get; set; }

		private GameObject bonusInside;
		private Transform physicsBall;
		private Transform bonusTransform;
		
		
		[UsedImplicitly]
		void Start ()
		{ 
			AbstractBonus abstractBonus = BonusFactory.GetBonus ();
			bonusInside = abstractBonus.GetBonusPrefab (transform, BonusType);
			
			if (bonusInside != null) {
				physicsBall = transform.GetChild (0);
				bonusTransform = bonusInside.transform;
				bonusInside.transform.parent = transform;
			}
		}
		
		
		[UsedImplicitly]
		void Update ()
		{ 
			if (bonusTransform != null && physicsBall.transform != null) {
				bonusTransform.position = physicsBall.transform.position;
				// Points horizontally from the ball to the axis through x=0, z=0; a ball at
				// (3,2,4) looks along (-3,0,-4).
				Vector3 t = new Vector3 (0, physicsBall.transform.position.y, 0);
				Vector3 direction = t - physicsBall.transform.position;
				bonusTransform.rotation = Quaternion.LookRotation (direction);
			}
		}
	}
}
