/*
 * Goes on a ball inside a cart, where the parent holds the Cart. A flag tracks whether it is
 * touching other FallingBall-tagged colliders. It also reacts to bonus events: slowing sets drag
 * to 1 for 10 s, freezing puts the rigidbody to sleep for 10 s, and delete-first destroys the
 * parent cart. Deletions are capped by a static counter shared by every instance, which is cleared
 * 2 s later.
 */
namespace Project01.Assets.Scripts.Controllers
{
    using System.Collections;
    using Project01.Assets.Scripts.Controllers.Utils;
    using Project01.Assets.Scripts.Models;
    using JetBrains.Annotations;
    using UnityEngine;

    public class PhysicsBallInsideCollisionDetector : MonoBehaviour
    {
        private const float TimeBeforeEffectEnds = 10f;
        /// <summary>
        /// Shared by all instances. Each subscribed detector gets the same event, so at most five
        /// carts are destroyed before the reset. Handler order decides which carts those are.
        /// </summary>
        private static int _deletedObjectsCounter;

        internal bool IsCollisioningAnotherCart { get; set; }

        internal float OriginalDrag { get; private set; }

        [UsedImplicitly]
        private void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.tag == "FallingBall")
            {
                this.IsCollisioningAnotherCart = true;
            }
        }

        [UsedImplicitly]
        private void OnCollisionExit(Collision collision)
        {
            if (collision.collider.tag == "FallingBall")
            {
                this.IsCollisioningAnotherCart = false;
            }
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            BonusManager.BonusEvent += this.CartEvent;
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            BonusManager.BonusEvent -= this.CartEvent;
        }

        private void CartEvent(object o, BonusEventArgs args)
        {
            switch (args.Bonus)
            {
                case BonusTypes.SlowObjects:
                    this.SlowObjects();
                    break;
                case BonusTypes.FreezeObjects:
                    this.FreezeObjects();
                    break;
                case BonusTypes.DeleteFirstObjects:
                    this.DeleteFirstObjects();
                    // Each handler starts its own reset, so the counter returns to 0 about 2 s
                    // after the event.
                    new Task(this.ResetDeleteFirstObjectsCounter(), true);
                    break;
            }
        }

        private void DeleteFirstObjects()
        {
            var cart = this.transform.parent.GetComponent<Cart>();
            if (_deletedObjectsCounter < 5)
            {
                _deletedObjectsCounter++;
                Destroy(cart.gameObject);
            }
        }

        private void FreezeObjects()
        {
            // UnSleep wakes the rigidbody 10 s later.
            this.rigidbody.Sleep();
            this.Invoke("UnSleep", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void UnSleep()
        {
            this.rigidbody.WakeUp();
        }

        private void SlowObjects()
        {
            // Drag is saved only when no restore is pending, so a second slow bonus doesn't save
            // the value 1. For example, with drag 0.2 and bonuses at 0 s and 5 s, OriginalDrag
            // stays 0.2 and both restores, at 10 s and 15 s, set 0.2.
            if (!this.IsInvoking("UndoDrag"))
            {
                this.OriginalDrag = this.rigidbody.drag;
            }

            this.rigidbody.drag = 1f;

            this.Invoke("UndoDrag", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void UndoDrag()
        {
            // Uses the drag saved by SlowObjects.
            this.rigidbody.drag = this.OriginalDrag;
        }

        private IEnumerator ResetDeleteFirstObjectsCounter()
        {
            yield return new WaitForSeconds(2f);
            _deletedObjectsCounter = 0;
        }
    }
}
