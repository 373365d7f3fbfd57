/*
 * Input whose values are pushed in through setters. Each setter scales the raw value by frame time
 * and a speed, so the getters return amounts already scaled for movement.
 */
namespace Project01.Assets.Scripts.Controllers.Input
{
    using Project01.Assets.Scripts.Models;
    using UnityEngine;

    internal class MultitouchableInput : IInput
    {
        private float horizontalMovement;
        private float verticalMovement;

        public bool IsFirePressed { get; set; }

        public float HorizontalMovement
        {
            get { return this.horizontalMovement; }
            set
            {
                // Uses Time.deltaTime from the frame in which the value is set. For example, 1 set
                // at deltaTime 0.02 stores 0.02 × RotationalSpeed.
                this.horizontalMovement = value * Time.deltaTime * GameInfo.Instance.RotationalSpeed;
            }
        }

        public float VerticalMovement
        {
            get { return this.verticalMovement; }
            set
            {
                this.verticalMovement = value * Time.deltaTime * Constants.ShooterVerticalSpeed;
            }
        }
    }
}
