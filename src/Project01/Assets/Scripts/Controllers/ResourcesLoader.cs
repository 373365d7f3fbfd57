/*
 * Turns scene, scenery, light and track numbers into prefabs by passing them to SceneFactory and
 * TrackFactory, instantiates the goal line from Resources, and builds the per-colour texture
 * tables. LoadColorTextures loads cart and projectile textures and next-ball sprites by colour
 * index and hands all three arrays to ItemTexture.Initialize in one call.
 */
namespace Project01.Assets.Scripts.Controllers
{
    using Models;
    using Models.Factories;
    using UnityEngine;

    /// <summary>
    /// Static class used to Transform in memory the assets.
    /// </summary>
    public static class ResourcesLoader
    {
        internal static GameObject LoadScene(int sceneNumber)
        {
            // Returns the factory's prefab reference as is; unlike LoadGoalLine, no copy is
            // instantiated here.
            return SceneFactory.GetScene(sceneNumber).ScenePrefab;
        }

        /// <summary>
        /// Loads a scenery GameObject.
        /// </summary>
        /// <param name="trackNumber">Track number to use for scenery.</param>
        internal static GameObject LoadScenery(int trackNumber)
        {
            return SceneFactory.GetScenery(trackNumber).GetSceneryPrefab();
        }

        /// <summary>
        /// Loads a light GameObject.
        /// </summary>
        /// <param name="trackNumber">Track number to use for lights.</param>
        internal static GameObject LoadLights(int trackNumber)
        {
            return SceneFactory.GetLights(trackNumber).GetLightsPrefab();
        }

        /// <summary>
        /// Loads a Track GameObject.
        /// </summary>
        /// <param name="trackNumber">Track number to use for track.</param>
        internal static GameObject LoadTrack(int trackNumber)
        {
            return TrackFactory.GetTrack(trackNumber).GetTrackPrefab();
        }

        /// <summary>
        /// Loads the Goal line GameObject.
        /// </summary>
        internal static GameObject LoadGoalLine()
        {
            // Each call makes a new instance; `as GameObject` gives null if the resource can't be
            // loaded.
            return Object.Instantiate(Resources.Load("Prefabs/GoalLine")) as GameObject;
        }

        internal static void LoadColorTextures()
        {
            // All three arrays use colour index as slot, sized Constants.MaxColors.
            Texture[] cartTextures = new Texture[Constants.MaxColors];
            Texture[] projectileTextures = new Texture[Constants.MaxColors];
            FSprite[] nextBallTextures = new FSprite[Constants.MaxColors];

            // A path list longer than MaxColors throws IndexOutOfRangeException; a shorter one
            // leaves the last slots null.
            for (int i = 0; i < ColorAssigner.CartTexturePaths.Length; i++)
            {
                string path = ColorAssigner.CartTexturePaths[i];
                // A path that fails to load stores null in its slot rather than throwing.
                Texture texture = Resources.Load(path, typeof (Texture2D)) as Texture;
                cartTextures[i] = texture;
            }

            for (int i = 0; i < ColorAssigner.ProjectileTexturePaths.Length; i++)
            {
                string path = ColorAssigner.ProjectileTexturePaths[i];
                var texture = Resources.Load(path, typeof (Texture2D)) as Texture;
                projectileTextures[i] = texture;
            }

            // Bounded by MaxColors, not by the path list, so NextBallTexturePaths needs at least
            // MaxColors entries.
            for (int i = 0; i < nextBallTextures.Length; i++)
            {
                nextBallTextures[i] = new FSprite(ColorAssigner.NextBallTexturePaths[i]);
            }

            ItemTexture.Initialize(cartTextures, projectileTextures, nextBallTextures);
        }
    }
}
