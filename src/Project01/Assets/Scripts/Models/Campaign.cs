/*
 * Serializable record of the current score and a three-slot high-score array; the setter replaces
 * the array itself rather than copying it.
 */
using System;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Controllers.Utils;
using UnityEngine;

namespace Project01.Assets.Scripts.Models
{
    [Serializable]
    public class Campaign
    {
        private int[] highScores = new int[3];
        
        internal int CurrentScore { get; set; }
        internal int[] HighScores { get { return highScores; } set { highScores = value; } }
    }
}
