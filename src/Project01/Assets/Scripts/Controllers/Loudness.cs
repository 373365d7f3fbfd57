/*
 * Converts between perceived loudness and Unity's linear volume with a power curve, for single
 * AudioSources and for the listener.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
    public static class Loudness
    {
        private class Exponents
        {
            /// <summary>
            /// Set is log base 4 of 10, about 1.66: loudness 0.5 becomes volume 0.5^1.66 ≈ 0.316,
            /// and Get inverts it.
            /// </summary>
            public static readonly float
                Set = Mathf.Log(10f, 4f),
                Get = 1f / Set;
        }

        public static float GetLoudness(this AudioSource audioSource)
        {
            return Mathf.Pow(audioSource.volume, Exponents.Get);
        }

        public static float SetLoudness(this AudioSource audioSource, float value)
        {
            return audioSource.volume = Mathf.Pow(Mathf.Clamp01(value), Exponents.Set);
        }

        public static float OfListener
        {
            get { return Mathf.Pow(AudioListener.volume, Exponents.Get); }
            set { AudioListener.volume = Mathf.Pow(Mathf.Clamp01(value), Exponents.Set); }
        }
    }
}
