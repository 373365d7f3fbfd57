/*
 * Event data carrying a bonus type, fixed at construction because the setter is private.
 */
using UnityEngine;
using System;
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Controllers
{
	public class BonusEventArgs : EventArgs
	{
		public BonusEventArgs(BonusTypes bonusType)
		{
			Bonus = bonusType;
		}
		
		internal BonusTypes Bonus { get; private set; }
	}
}
