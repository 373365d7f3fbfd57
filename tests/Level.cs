/*
 * Builds the objects that the level's prefab paths hold, each a root GameObject carrying the
 * game's components and tagged children, and registers it with Resources.Add so that loading that
 * path gives it instead of a blank placeholder. Child makes a named, tagged object and parents it
 * under another, and Compose uses it for every sub-object. The tags and names set here are what
 * LevelTests looks for: FallingBall and Bonus for carts and bonuses, rostro for a cart's face, the
 * three camera names, and Track for obstructors.
 */
using Aubergine;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Models;
using UnityEngine;

namespace Project01.Tests
{
    /// <summary>
    /// The level objects, which the engine's prefab assets hold, composed from the game's own
    /// components and put at their Resources paths.
    /// </summary>
    internal static class Level
    {
        internal static void Compose()
        {
            var cart = new GameObject("FallingCart");
            cart.AddComponent<Cart>();
            // The ball is the cart's first and only child; LevelTests reaches it with GetChild(0)
            // and finds the cart through the ball's FallingBall tag.
            var ball = Child(cart, "Physics_FallingBall", "FallingBall");
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Collider>();
            ball.AddComponent<PhysicsBallInsideCollisionDetector>();
            Resources.Add(Constants.MediumQualityFallingObjectPrefab, cart);

            var model = new GameObject("personaje medium");
            Child(model, "rostro", "Untagged").AddComponent<Renderer>();
            Resources.Add(Constants.MediumQualityCartPrefab, model);

            var projectile = new GameObject("ProjectileMedium");
            projectile.AddComponent<Projectile>();
            projectile.AddComponent<Renderer>();
            projectile.AddComponent<Rigidbody>();
            projectile.AddComponent<Collider>();
            Resources.Add(Constants.MediumQualityProjectilePrefab, projectile);

            var bonus = new GameObject("FallingBonus");
            bonus.AddComponent<Bonus>();
            var bonusBall = Child(bonus, "Physics_BonusBall", "Bonus");
            bonusBall.AddComponent<Rigidbody>();
            bonusBall.AddComponent<Collider>();
            Resources.Add(Constants.FallingBonusPrefab, bonus);

            var rig = new GameObject("SceneStandard");
            rig.AddComponent<CameraSwitcher>();
            Child(rig, "Generator", "Untagged").AddComponent<FallingObjectGenerator>();
            var mainCamera = Child(rig, "Main Camera", "MainCamera");
            // This position is where TryAgain must put the camera back in the camera bonus test.
            mainCamera.transform.position = new Vector3(0, 1, -10);
            mainCamera.AddComponent<Camera>();
            // The three camera effects start off, and the camera bonuses turn them on for ten
            // seconds.
            mainCamera.AddComponent<PP_DreamBlurColor>().enabled = false;
            mainCamera.AddComponent<PP_NightVisionV2>().enabled = false;
            mainCamera.AddComponent<PP_Pulse>().enabled = false;
            mainCamera.AddComponent<MovementController>();
            // The Shooter is a child of Main Camera, so it moves and turns with the
            // MovementController there.
            Child(mainCamera, "Shooter", "Untagged").AddComponent<Shooter>();
            Child(rig, "NearCamera", "Untagged").AddComponent<Camera>();
            Child(rig, "FarCamera", "Untagged").AddComponent<Camera>();
            Resources.Add(Constants.MediumQualityScenePrefab, rig);

            var goal = new GameObject("GoalLine");
            goal.AddComponent<GoalLineManager>();
            goal.AddComponent<Collider>();
            Resources.Add("Prefabs/GoalLine", goal);

            // Ten obstructors, numbered 6 to 15, each holding a Track-tagged child with a
            // renderer.
            for (int i = 6; i <= 15; i++)
            {
                var obstructor = new GameObject("Obstructor " + i);
                Child(obstructor, "Obstructor", "Track").AddComponent<Renderer>();
                Resources.Add("Prefabs/Tracks/Obstructor " + i, obstructor);
            }

            // Four blank materials, which the level start is expected to give their textures.
            foreach (var path in new[] { Constants.OuterSceneryTextureMaterial, Constants.InnerSceneryTextureMaterial, Constants.FloorTextureMaterial, Constants.OutsideTrackTextureMaterial })
            {
                Resources.Add(path, new Material());
            }
        }

        internal static GameObject Child(GameObject parent, string name, string tag)
        {
            var child = new GameObject(name) { tag = tag };
            child.transform.parent = parent.transform;
            return child;
        }
    }
}
