/*
 * Drives one cart on the belt: at start it takes a cart model from CartFactory, parents that
 * model's object under itself and gives it a random ball color and matching texture. Each physics
 * step the visible cart copies the position of its physics ball child. On the belt it faces the
 * ball's spin axis, or the ball's negative right axis while touching another cart. After WrongHit
 * it copies the ball's rotation and is destroyed 1.5 seconds later. While enabled it listens to
 * BonusManager and hides itself for ten seconds on InvisibleObjects.
 */
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models;
using Project01.Assets.Scripts.Models.Factories;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
    public class Cart : MonoBehaviour
    {
        /// <summary>
        /// Seconds between hiding the cart and the scheduled call that shows it again.
        /// </summary>
        private const float TimeBeforeEffectEnds = 10.0f;

        #region Variables

        internal BallColor BallColor;
        /// <summary>
        /// True while the cart rides the belt; WrongHit sets it to false, and nothing here sets it
        /// back.
        /// </summary>
        internal bool IsUsingKinematic = true;
        private GameObject cartInside;
        private AbstractCart cart;
        private Transform cartTransform;
        private Transform physicsBall;          // Physics ball
        private PhysicsBallInsideCollisionDetector collisionDetector;

        /// <summary>
        /// Starts true so the first FixedUpdate after WrongHit calls ChangeBallToHitState, which
        /// clears it; Destroy is therefore scheduled only once.
        /// </summary>
        private bool isRecentHit = true;

        #endregion

        #region Properties

        internal bool HasReachedGoal { get; set; }
        internal int Id { get; private set; }
        /// <summary>
        /// Static, so it is shared by all carts; each Start takes the current value as its Id and
        /// then increments it, giving ids 0, 1, 2 in start order.
        /// </summary>
        internal static int CartCounter { get; set; }

        #endregion

        #region Accessing methods

        #region Eventhandling

        /// <summary>
        /// Because the event is static, removing the handler in OnDisable keeps disabled or
        /// destroyed carts from still receiving broadcasts.
        /// </summary>
        [UsedImplicitly]
        private void OnEnable()
        {
            BonusManager.BonusEvent += CartEvent;
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            BonusManager.BonusEvent -= CartEvent;
        }

        private void CartEvent(object o, BonusEventArgs args)
        {
            BonusTypes bonusType = args.Bonus;

            switch (bonusType)
            {
                case BonusTypes.InvisibleObjects:
                    SetInvisibleObjects();
                    break;
                default:
                    break;
            }
        }

        #endregion
        #region Bonuses

        /// <summary>
        /// Invoke finds SetVisibleObjects by its name string, so renaming that method also means
        /// changing this string.
        /// </summary>
        private void SetInvisibleObjects()
        {
            cart.SetInvisibleCharacter(true);
            Invoke("SetVisibleObjects", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void SetVisibleObjects()
        {
            cart.SetInvisibleCharacter(false);
        }

        #endregion

        [UsedImplicitly]
        private void Start()
        {
            Id = CartCounter++;
            cart = CartFactory.GetCart();
            cartInside = cart.GetCartPrefab(transform);

            // When GetCartPrefab returns null, none of these fields are set; cartTransform stays
            // null and FixedUpdate does nothing for this cart.
            if (cartInside != null)
            {
                // Child 0 of this object is taken as the physics ball, and FixedUpdate uses both
                // its rigidbody and its PhysicsBallInsideCollisionDetector.
                physicsBall = transform.GetChild(0);
                cartTransform = cartInside.transform;
                cartTransform.parent = transform;
                collisionDetector = physicsBall.GetComponent<PhysicsBallInsideCollisionDetector>();
                BallColor = ColorAssigner.GetRandomBallColor();
                cart.SetCartColorTexture(ItemTexture.GetCartTexture(BallColor));
            }
        }

        [UsedImplicitly]
        private void FixedUpdate()
        {
            if (cartTransform != null)
            {
                if (IsUsingKinematic)   // Cart is inside belt
                {
                    cartTransform.position = physicsBall.transform.position;  // Updates position to match Physics ball (all in one Rigid body) to get them to collision-detect properly.
                    // Normalizing a zero vector gives zero in Unity, so a ball that is not
                    // spinning fails the check below and the cart keeps its last rotation rather
                    // than calling LookRotation with a zero direction.
                    Vector3 angularVelocityDirection = physicsBall.rigidbody.angularVelocity.normalized;

                    if (angularVelocityDirection != Vector3.zero)
                    {
                        Vector3 forward;                    // up direction of the Cart GameObject

                        if (!collisionDetector.IsCollisioningAnotherCart)
                        {
                            forward = angularVelocityDirection;
                        }
                        else
                        {
                            // While another cart is being touched, facing the negative of the
                            // ball's local right axis replaces the spin direction.
                            forward = -physicsBall.right;
                        }

                        Quaternion newRotation = Quaternion.LookRotation(forward);
                        cartTransform.rotation = newRotation;
                    }
                }
                else   // Cart is hit the belt
                {
                    // Runs once, in the first physics step after WrongHit; later steps only copy
                    // the ball's pose.
                    if (this.isRecentHit)
                    {
                        ChangeBallToHitState();
                    }

                    cartTransform.position = physicsBall.transform.position;   // position follows Physics Ball
                    cartTransform.rotation = physicsBall.transform.rotation;   // Rotate to somewhat follow Physics Ball
                }
            }
        }

        #endregion

        internal void WrongHit()
        {
            IsUsingKinematic = false;
        }

        private void ChangeBallToHitState()
        {
            isRecentHit = false;
            // Destroying this root object also removes its children, the physics ball and the cart
            // model; the 1.5 second delay lets the cart fall visibly first.
            Destroy(gameObject, 1.5f);   // Destroy everything (Carts and Physics Ball)
        }
    }
}
