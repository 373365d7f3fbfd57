/*
 * Trigger at the goal line. Each FallingBall-tagged object that enters is scored once. A ball with
 * a parent is handled through the parent's Cart, and a ball without one through its own
 * FallingBall. In both cases HasReachedGoal is set before the destroy, which is delayed by 0.35 s.
 * Bonus-tagged objects have their parent destroyed and add no score.
 */
namespace Project01.Assets.Scripts.Controllers
{
    using JetBrains.Annotations;
    using Project01.Assets.Scripts.Models;
    using UnityEngine;

    public class GoalLineManager : MonoBehaviour
    {
        /// <summary>
        /// Seconds between a ball reaching the goal and its object being destroyed.
        /// </summary>
        private const float DestroyTime = .35f;

        [UsedImplicitly]
        private void OnTriggerEnter(Collider otherCollider)
        {
            if (otherCollider.tag == "FallingBall")
            {
                if (otherCollider.gameObject.transform.parent != null)
                {
                    var cart = otherCollider.gameObject.transform.parent.GetComponent<Cart>();
                    // The object stays in the scene during the delay, so the flag stops later
                    // trigger entries from scoring it again.
                    if (cart != null && !cart.HasReachedGoal)
                    {
                        cart.HasReachedGoal = true;
                        Destroy(otherCollider.transform.parent.gameObject, DestroyTime);
                        SceneManager.Instance.AddGoalReached();
                        FSoundManager.PlaySound(Constants.CartReachesGoalSound);
                    }
                }
                else
                {
                    var fallingBall = otherCollider.gameObject.GetComponent<FallingBall>();
                    if (fallingBall != null && !fallingBall.HasReachedGoal)
                    {
                        fallingBall.HasReachedGoal = true;
                        Destroy(otherCollider.gameObject, DestroyTime);
                        SceneManager.Instance.AddGoalReached();
                        FSoundManager.PlaySound(Constants.CartReachesGoalSound);
                    }
                }
            }
            else if (otherCollider.tag == "Bonus")
            {
                // Destroys the bonus's parent object, not the object that owns the collider.
                Destroy(otherCollider.gameObject.transform.parent.gameObject, DestroyTime);
            }
        }
    }
}
