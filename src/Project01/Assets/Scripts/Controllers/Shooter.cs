/*
 * Fires a colored ball from this object's position when fire is pressed, at most once every
 * FireRate seconds and only while SceneManager allows shooting. The next ball's color is picked in
 * advance and shown through SceneManager, so the player sees what will be fired. A Multicolor
 * bonus turns the next three shots into multicolor balls before random colors resume.
 */
using JetBrains.Annotations;
using Project01.Assets.Scripts.Controllers.Input;
using Project01.Assets.Scripts.Models;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
    public class Shooter : MonoBehaviour
    {
        public float ShotForce = 1000;
        public float FireRate = 0.7f;

        /// <summary>
        /// Created once per component from InputFactory; Update clears IsFirePressed after a shot
        /// so one press fires one ball.
        /// </summary>
        private readonly IInput input = InputFactory.GetInput();
        private int multicolorCounter;
        private float nextFire;
        private Texture nextTexture;
        private BallColor nextBallColor;

        [UsedImplicitly]
        private void OnEnable()
        {
            BonusManager.BonusEvent += ShooterEvent;
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            BonusManager.BonusEvent -= ShooterEvent;
        }

        [UsedImplicitly]
        private void Start()
        {
            // The color pool is set from the current scenario before the first color is drawn.
            ColorAssigner.MaxColorsToUse = History.Instance.PlayingScenario.TotalColors;
            AssignNextTexture();
        }

        [UsedImplicitly]
        private void Update()
        {
            if (input.IsFirePressed && Time.time > nextFire && SceneManager.Instance.IsShootingEnabled)
            {
                input.IsFirePressed = false;
                // Firing at 10.0 s with FireRate 0.7 blocks further shots until after 10.7 s.
                nextFire = Time.time + FireRate;
                var shotObject = Instantiate(Resources.Load(Constants.MediumQualityProjectilePrefab), transform.position, transform.rotation) as GameObject;
                if (shotObject != null)
                {
                    var projectile = shotObject.GetComponent<Projectile>();
                    projectile.BallColor = nextBallColor;
                    shotObject.renderer.material.mainTexture = nextTexture;
                    shotObject.rigidbody.AddForce(transform.forward * ShotForce);
                    FSoundManager.PlaySound(Constants.ShootSound);
                    // The counter holds the shots still to fire as multicolor: at 3 this shot is
                    // multicolor and 2 remain, and the last one switches the preview back to a
                    // random color.
                    if (multicolorCounter > 0)
                    {
                        projectile.IsMulticolor = true;
                        multicolorCounter--;
                        if (multicolorCounter > 0)
                        {
                            AssignMulticolorTexture();
                        }
                        else
                        {
                            AssignNextTexture();
                        }
                    }
                    else
                    {
                        AssignNextTexture();
                    }
                }
            }
        }

        private void AssignNextTexture()
        {
            nextBallColor = ColorAssigner.GetRandomBallColor();
            SceneManager.Instance.SetNextProjectile(nextBallColor);
            nextTexture = ItemTexture.GetProjectileTexture(nextBallColor);
        }

        private void ShooterEvent(object o, BonusEventArgs args)
        {
            if (args.Bonus == BonusTypes.Multicolor)
            {
                // A new bonus while multicolor shots remain resets the count to 3 rather than
                // adding to it.
                multicolorCounter = 3;
                AssignMulticolorTexture();
            }
        }

        private void AssignMulticolorTexture()
        {
            SceneManager.Instance.ScenePage.SetProjectileMulticolorTexture();
            nextTexture = Resources.Load(Constants.ProjectileMulticolor, typeof(Texture2D)) as Texture;
        }
    }
}
