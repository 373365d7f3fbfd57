/*
 * A lazily created singleton that alternates between two music track names using one counter.
 * GetNextTrack returns the current name and then advances the counter, while GetActualTrack reads
 * it without advancing.
 */
using Project01.Assets.Scripts.Models;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
	internal class AudioManager
	{
		private AudioManager ()
		{
		}
		
		private static AudioManager _instance;
		private int trackCounter = 0;
		
		public static AudioManager Instance
		{
			get {
				if (_instance == null)
					_instance = new AudioManager ();
				
				return _instance;	
			}
		}
		
		internal string GetNextTrack ()
		{ 
			// Post-increment: with the counter at 0, this returns Run Amok and leaves it at 1, so
			// GetActualTrack then names the other track.
			return ((trackCounter++ % 2) == 0) ? Constants.GameMusic1 : Constants.GameMusic2;
		}
		
		
		internal string GetActualTrack ()
		{ 
			return ((trackCounter % 2) == 0) ? Constants.GameMusic1 : Constants.GameMusic2;
		}
	}
}
