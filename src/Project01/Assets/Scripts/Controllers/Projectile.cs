/*
 * Scores a fired shot against whatever it strikes, and turns it into a centre of bonus explosions
 * while it exists. OnCollisionEnter sorts hits by collider tag: ball hits go to HitSameColor or
 * HitWrongColor, bonus hits run the bonus through BonusManager, and track hits make sparks. While
 * enabled, the projectile listens to the static BonusManager.BonusEvent, so every live projectile
 * pushes nearby objects when an Explosive or Nuclear bonus fires. The Start coroutine destroys the
 * object after TimeBeforeDisappear seconds, and the resulting OnDisable removes the listener.
 */
using System.Collections;
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
    /// <summary>
    /// Class used by the ship to fire missiles with
    /// </summary>
    public class Projectile : MonoBehaviour
    {
        /// <summary>
        /// Compared by Id against a cart's colour, and as a whole object against a loose
        /// FallingBall's colour.
        /// </summary>
        internal BallColor BallColor;
        /// <summary>
        /// When true, any cart ball counts as a same-colour hit; the loose-ball branch does not
        /// read it.
        /// </summary>
        internal bool IsMulticolor;
        /// <summary>
        /// Set on the first FallingBall contact, so only one ball hit per projectile is scored;
        /// later ball contacts are ignored and track sparks stop.
        /// </summary>
        private bool isFirstHit;
        public float TimeBeforeDisappear = 4.0f;

        //////////////////////////////////////////////////////////////////////////
        /// UnityMethods
        //////////////////////////////////////////////////////////////////////////

        [UsedImplicitly]
        private void OnEnable()
        {
            // Listen to BonusEvents
            BonusManager.BonusEvent += ExplosionEvent;
        }

        /// <summary>
        /// Pairs with OnEnable; without it the static event would keep calling handlers on
        /// destroyed projectiles.
        /// </summary>
        [UsedImplicitly]
        private void OnDisable()
        {
            // Unsubscribe on BonusEvents
            BonusManager.BonusEvent -= ExplosionEvent;
        }

        [UsedImplicitly]
        private IEnumerator Start()
        {
            // Example: with the default 4.0, the projectile lives about four seconds unless
            // something else destroys it first.
            yield return new WaitForSeconds(TimeBeforeDisappear);
            Destroy(gameObject);
        }

        [UsedImplicitly]
        private void OnCollisionEnter(Collision collision)
        {
            // A NullReferenceException anywhere below, for example a bonus collider with no
            // parent, is only logged, and the rest of this hit is skipped.
            try
            {
                if (collision.collider.tag == "FallingBall")
                {
                    if (!isFirstHit)
                    {
                        // Set before the colour check, so the first ball contact is used up even
                        // when no Cart or FallingBall component is found.
                        isFirstHit = true;
                        // ball was cart
                        if (collision.collider.gameObject.transform.parent != null)
                        {
                            var cart = collision.collider.gameObject.transform.parent
                                .GetComponent<Cart>();

                            if (cart != null)
                            {
                                if (cart.BallColor.Id == BallColor.Id || IsMulticolor)
                                {
                                    // A matching hit turns off the cart's kinematic flag; a wrong
                                    // hit leaves it and calls cart.WrongHit instead.
                                    cart.IsUsingKinematic = false;
                                    HitSameColor();
                                }
                                else
                                {
                                    cart.WrongHit();
                                    HitWrongColor();
                                }
                            }

                        }
                        else
                            // ball was loose
                        {
                            var fallingBall = collision.collider.gameObject.GetComponent<FallingBall>();
                            if (fallingBall != null)
                            {
                                if (fallingBall.BallColor == BallColor)
                                {
                                    HitSameColor();
                                }
                                else
                                {
                                    HitWrongColor();
                                }
                            }
                        }
                    }
                }
                else if (collision.collider.tag == "Bonus")
                {
                    var bonus = collision.collider.gameObject.transform.parent
                        .GetComponent<Bonus>();

                    // The bonus score is added before the component check, so it is counted even
                    // when no Bonus is found.
                    SceneManager.Instance.AddScore(ScoreTypes.BonusHit);

                    if (bonus != null)
                    {
                        FSoundManager.PlaySound(bonus.IsGood ? Constants.BonusGoodSound : Constants.BonusBadSound);
                        FxManager.Instance.InstantiateEffectsPrefab(ConvertToFxType(bonus.BonusType),
                            transform.position);
                        // Raises the bonus; Explosive and Nuclear bonuses come back to every live
                        // projectile through ExplosionEvent.
                        BonusManager.Instance.Execute(bonus.BonusType);
                    }
                    else
                    {
                        Debug.Log("bonus is null when asked for BonusComponent in collider");
                    }

                    // Removes the bonus's parent object whether or not a Bonus component was
                    // found.
                    Destroy(collision.collider.transform.parent.gameObject);
                }
                else if (collision.collider.tag == "Track")
                {
                    if (!isFirstHit)
                    {
                        FxManager.Instance.InstantiateEffectsPrefab(FxTypes.Sparks, transform.position);
                    }
                }
                else
                {
                    Debug.Log("Projectile OnCollisionEnter w/ collision.collider.tag: " + collision.collider.tag);
                }
            }
            catch (System.NullReferenceException err)
            {
                Debug.Log(err);
            }
        }

        /// <summary>
        /// Converts BonusTypes into FxTypes.
        /// </summary>
        /// <param name="bonusType">Type of bonus to convert into FxTypes.</param>
        private FxTypes ConvertToFxType(BonusTypes bonusType)
        {
            // Bonus types not listed below keep this Flash default.
            var fxType = FxTypes.Flash;
            switch (bonusType)
            {
                case BonusTypes.Explosive:
                case BonusTypes.Nuclear:
                    fxType = FxTypes.Explosion;
                    break;
                case BonusTypes.Portal:
                    fxType = FxTypes.Portal;
                    break;
            }

            return fxType;
        }

        /// <summary>
        /// Adds SameColorBallHit ScoreType into SceneManager, plays "Right Hit" on FSoundManager and instantiates Hit FX.
        /// </summary>
        private void HitSameColor()
        {
            SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
            FSoundManager.PlaySound(Constants.RightHitSound);
            FxManager.Instance.InstantiateEffectsPrefab(FxTypes.Hit, transform.position);
        }

        /// <summary>
        /// Adds Miss ScoreType into SceneManager, plays "Wrong Hit" on FSoundManager and instantiates WrongHit FX.
        /// </summary>
        private void HitWrongColor()
        {
            SceneManager.Instance.AddMiss();
            FSoundManager.PlaySound(Constants.WrongHitSound);
            FxManager.Instance.InstantiateEffectsPrefab(FxTypes.WrongHit, transform.position);
        }

        //////////////////////////////////////////////////////////////////////////
        /// Event Handling
        //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Handles bonus events.
        /// </summary>
        private void ExplosionEvent(object o, BonusEventArgs args)
        {
            // Runs on every live projectile, so each one is a separate explosion centre.
            switch (args.Bonus)
            {
                case BonusTypes.Explosive:
                    ExplodeNormal();
                    break;
                case BonusTypes.Nuclear:
                    ExplodeNuclear();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pushes balls and bonuses within radius 4 and scores each one, with no colour check: two
        /// balls and one bonus in range add two SameColorBallHit and one BonusHit.
        /// </summary>
        private void ExplodeNormal()
        {
            var explosionCollider = Physics.OverlapSphere(transform.position, 4.0f);
            foreach (var collider in explosionCollider)
            {
                // Objects without a rigidbody can't take force, so they are skipped and not scored
                // either.
                if (collider.rigidbody == null)
                    continue;

                var hit = false;

                if (collider.tag == "FallingBall")
                {
                    SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
                    hit = true;
                }

                if (collider.tag == "Bonus")
                {
                    SceneManager.Instance.AddScore(ScoreTypes.BonusHit);
                    hit = true;
                }

                if (hit)
                {
                    // Impulse of 10 falling off over the 4-unit radius, with no upward modifier.
                    collider.rigidbody.AddExplosionForce(10.0f, transform.position, 4.0f, 0.0f, ForceMode.Impulse);
                }
            }
        }

        /// <summary>
        /// Three times the normal radius (12 instead of 4) and the same impulse, but this method
        /// adds no score.
        /// </summary>
        private void ExplodeNuclear()
        {
            var explosionCollider = Physics.OverlapSphere(transform.position, 12.0f);
            foreach (var collider in explosionCollider)
            {
                if (collider.rigidbody == null)
                    continue;

                if (collider.tag == "FallingBall" || collider.tag == "Bonus")
                {
                    collider.rigidbody.AddExplosionForce(10.0f, transform.position, 12.0f, 0.0f, ForceMode.Impulse);
                }
            }
        }
    }
}
