/*
 * Gives each falling ball a random color when it starts, keeps that record in BallColor and
 * applies the matching falling-ball texture to its renderer.
 */
using UnityEngine;
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Controllers
{
    public class FallingBall : MonoBehaviour
    {
        internal BallColor BallColor;

        internal bool HasReachedGoal { get; set; }

        [UsedImplicitly]
        void Start()
        {
            BallColor = ColorAssigner.GetRandomBallColor();
            transform.renderer.material.mainTexture = ItemTexture.GetFallingBallTexture(BallColor);
        }
    }
}
