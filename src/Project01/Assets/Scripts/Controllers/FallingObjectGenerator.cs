/*
 * Launches falling objects from this generator's position in a coroutine that checks every 0.3
 * seconds. It launches when the previous object has moved far enough away or more than eight
 * seconds have passed since the last launch. This continues until TotalFallingObjects have gone or
 * IsStopped is set, and RestartAfterSeconds later starts a fresh run with the full count.
 */
using System;
using System.Collections;
using UnityEngine;
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models;
using Project01.Assets.Scripts.Models.Factories;

namespace Project01.Assets.Scripts.Controllers
{
    /// <summary>
    /// Keeps track of instantiating falling objects from prefabs.
    /// </summary>
    public class FallingObjectGenerator : MonoBehaviour
    {
        internal static FallingObjectGenerator Instance { get; private set; }

        internal bool IsStopped;

        [Range(1, 300)]
        public int TotalFallingObjects = 300;
        [Range(0, 200)]
        public float ForceToPushNewFallingObject = 150;
        [Range(1.1f, 2)]
        public float DistanceBeforeNewFallingObjectIsLaunched = 1.5f;

        Transform lastLaunchedObject;

        [UsedImplicitly]
        IEnumerator Start()
        {
            // Only the first generator to start registers as Instance, and restarts leave it
            // unchanged.
            if (Instance == null)
                Instance = this;

            int remainingFallingObjects = TotalFallingObjects;
            while (remainingFallingObjects > 0 && !IsStopped)
            {
                yield return new WaitForSeconds(0.3f);

                // Sampled once per tick so the same answer decides both whether to launch and how
                // hard to push.
                bool isDistanceEnough = IsThereSpaceToLaunchNewFallingObject;
                if (!IsStopped)
                {
                    if (isDistanceEnough || IsWaitingTimeTooMuch())
                    {
                        FallingObject fallingObject = FallingObjectFactory.GetFallingObject();
                        GameObject objectPrefab = fallingObject.GetFallingObjectPrefab(transform);

                        if (objectPrefab != null)
                        {
                            Rigidbody fallenObjectRigidbody = fallingObject.Rigidbody;
                            if (fallenObjectRigidbody != null)
                            {
                                // The count only drops once a rigidbody is found; otherwise the
                                // next tick tries again.
                                remainingFallingObjects--;
                                // Drag falls as the scenario Id grows: Id 0 gives 0.4, Id 10 gives
                                // 0.35, Id 30 gives 0.25.
                                fallenObjectRigidbody.drag = 0.4f - ((History.Instance.PlayingScenario.Id) * 0.15f / 30);
                                // Remembered so the distance check measures from this object. When
                                // the launch was forced by the timeout, the push below is a third
                                // of the full force, e.g. 50 instead of 150.
                                lastLaunchedObject = fallenObjectRigidbody.transform;
                                // pushing the falling object :
                                if (isDistanceEnough)
                                    fallenObjectRigidbody.AddForce(-ForceToPushNewFallingObject * Vector3.forward);
                                else
                                    fallenObjectRigidbody.AddForce((-ForceToPushNewFallingObject / 3) * Vector3.forward);
                                lastLaunchedObjectTime = DateTime.Now;
                            }
                        }
                        else
                            throw new Exception("Set either FallingObjectPrefab or FallingBallObjectPrefab in configuration");
                    }
                }
            }
        }

        DateTime lastLaunchedObjectTime = DateTime.Now;
        bool IsWaitingTimeTooMuch()
        {
            double totalSecondsSinceLastLaunchOfFallingObject = DateTime.Now.Subtract(lastLaunchedObjectTime).TotalSeconds;
            return (totalSecondsSinceLastLaunchOfFallingObject > 8);
        }

        bool IsThereSpaceToLaunchNewFallingObject
        {
            get
            {
                // A destroyed object's Transform also compares equal to null in Unity, so removal
                // by the floor counts as free space.
                if (lastLaunchedObject == null)
                    return true;
                float distanceOfLastFallingObjectFromGenerator = (lastLaunchedObject.position - transform.position).magnitude;
                if (distanceOfLastFallingObjectFromGenerator > DistanceBeforeNewFallingObjectIsLaunched)
                    return true;
                return false;
            }
        }

        internal void RestartAfterSeconds(float seconds)
        {
            // Invoke finds Restart by its name string, so renaming that method stops restarts
            // without a compile error.
            Invoke("Restart", seconds);
        }
        [UsedImplicitly]
        void Restart()
        {
            IsStopped = false;
            StartCoroutine(Start());
        }
    }
}
