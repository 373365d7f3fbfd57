/*
 * Reads Unity's input manager on every get. Fire1 reports true only in the frame the button went
 * down, and the axes are scaled by frame time and the rotation or vertical speed.
 */
namespace Project01.Assets.Scripts.Controllers.Input
{
    using Project01.Assets.Scripts.Models;
    using UnityEngine;

    internal class PcInput : IInput
    {
        public bool IsFirePressed
        {
            get { return UnityEngine.Input.GetButtonDown("Fire1"); }
            // The setters ignore their value, so this input can't be driven from outside.
            set { }
        }

        public float HorizontalMovement
        {
            get { return UnityEngine.Input.GetAxis("Horizontal") * Time.deltaTime * GameInfo.Instance.RotationalSpeed; }
            set { }
        }

        public float VerticalMovement
        {
            get { return UnityEngine.Input.GetAxis("Vertical") * Time.deltaTime * Constants.ShooterVerticalSpeed; }
            set { }
        }
    }
}
