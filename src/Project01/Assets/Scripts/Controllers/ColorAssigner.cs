/*
 * Builds and hands out the color records for falling objects. Setting MaxColorsToUse rebuilds the
 * shared _ballColors array, pairing each index with the projectile and cart texture path at the
 * same index. GetRandomBallColor then picks one entry at random within the current scenario's
 * TotalColors. The setter must run before any random pick, since the array is only created there.
 */
using UnityEngine;
using System;
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Controllers
{
    /// <summary>
    /// Assigns color to falling objects.
    /// </summary>
    public static class ColorAssigner
    {
        private static BallColor[] _ballColors;

        /// <summary>
        /// Index i of each of these three arrays belongs to the color with Id i, so the arrays must
        /// keep the same length and order.
        /// </summary>
        internal static readonly string[] CartTexturePaths =
        {
            Constants.FallingObjectTexture1, Constants.FallingObjectTexture2, Constants.FallingObjectTexture3,
            Constants.FallingObjectTexture4, Constants.FallingObjectTexture5
        };

        internal static readonly string[] ProjectileTexturePaths =
        {
            Constants.ProjectileTexture1, Constants.ProjectileTexture2, Constants.ProjectileTexture3,
            Constants.ProjectileTexture4, Constants.ProjectileTexture5
        };

        internal static readonly string[] NextBallTexturePaths =
        {
            Constants.NextBallSprite1, Constants.NextBallSprite2, Constants.NextBallSprite3, Constants.NextBallSprite4,
            Constants.NextBallSprite5
        };


        private static int _maxColorsToUse = Constants.MaxColors;

        public static int MaxColorsToUse
        {
            get { return _maxColorsToUse; }
            set
            {
                _maxColorsToUse = value;
                // Each assignment replaces the whole array with new BallColor objects, so records
                // handed out earlier are not the ones now stored.
                _ballColors = new BallColor[MaxColorsToUse];
                Debug.Log("_ballColors.Length at init " + _ballColors.Length);
                if (value > Constants.MaxColors)
                {
                    throw new Exception(
                        "MaxColorsToUse in ColorAssigner class is set at a number greater than the amount of textures available. Max is " +
                        ProjectileTexturePaths.Length);
                }
                else
                {
                    for (int i = 0; i < _ballColors.Length; i++)
                    {
                        _ballColors[i] = new BallColor
                        {
                            Id = i,
                            ProjectileTexturePath = ProjectileTexturePaths[i],
                            CartTexturePath = CartTexturePaths[i],
                        };
                    }
                }
            }
        }

        internal static BallColor GetRandomBallColor()
        {
            try
            {
                // Unity's integer Random.Range excludes its upper bound, so with TotalColors 3 the
                // index is 0, 1 or 2.
                return _ballColors[UnityEngine.Random.Range(0, History.Instance.PlayingScenario.TotalColors)];
            }
            catch (IndexOutOfRangeException)
            {
                // Reached when TotalColors exceeds the array length. The counts and every entry
                // are logged, and the caller receives null instead of a color.
                Debug.Log("History.Instance.PlayingScenario.TotalColors: " +
                          History.Instance.PlayingScenario.TotalColors);
                Debug.Log("_ballColors.Length " + _ballColors.Length);
                foreach (BallColor ballColor in _ballColors)
                {
                    Debug.Log(ballColor);
                }
                return null;
            }
        }
    }
}
