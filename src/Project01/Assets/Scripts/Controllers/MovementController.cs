/*
 * Moves the shooter each frame from the shared input and keeps its height between two limits. It
 * also applies bonus effects that last a set time. Each bonus turns on its effect and a flag, then
 * schedules its end method by name with Invoke after 10 s. Each end method checks its flag, so a
 * second call does nothing. A try-again event puts the starting position and rotation back,
 * cancels every pending Invoke, and ends each active effect at once. Both event handlers subscribe
 * in OnEnable and unsubscribe in OnDisable.
 */
namespace Project01.Assets.Scripts.Controllers
{
    using Aubergine;
    using JetBrains.Annotations;
    using Project01.Assets.Scripts.Controllers.Input;
    using UnityEngine;

    public class MovementController : MonoBehaviour
    {
        private const float TimeBeforeEffectEnds = 10f;
        /// <summary>
        /// Every controller gets the one shared object from InputFactory, currently a PcInput.
        /// </summary>
        private readonly IInput input = InputFactory.GetInput();
        /// <summary>
        /// Multiplies both turning and moving. It is -1 while the camera is upside down, which
        /// reverses both controls.
        /// </summary>
        private float rotationModifier = 1f;

        private Vector3 initialPosition;
        private Quaternion initialRotation;
        
        /// <summary>
        /// Update checks this flag to stop movement. isFreezeShooterEnabled records that the freeze
        /// bonus is active. The two are set and cleared together.
        /// </summary>
        private bool isShooterFreezed;
        private bool isUpsideDownEnabled;
        
        private PP_DreamBlurColor blurEffect;
        private PP_NightVisionV2 nightVisionEffect;
        private PP_Pulse pulseEffect;

        private bool isNightVisionEnabled;
        private bool isPulseVisionEnabled;
        private bool isCameraBlurEnabled;
        private bool isFreezeShooterEnabled;

        /// <summary>
        /// The inspector ranges only limit editing. Update is what clamps the y position between
        /// these two values.
        /// </summary>
        [Range(0.15f, 0.5f)]
        public float MinimumHeight = 0.15f;

        [Range(0.1f, 7f)]
        public float MaximumHeight = 6.5f;

        [UsedImplicitly]
        private void OnEnable()
        {
            BonusManager.BonusEvent += this.CameraEvent;
            SceneManager.TryAgainEvent += this.HandleTryAgainEvent;
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            BonusManager.BonusEvent -= this.CameraEvent;
            SceneManager.TryAgainEvent -= this.HandleTryAgainEvent;
        }
        
        [UsedImplicitly]
        private void Start()
        {
            // Stored once so that a try-again event can restore them.
            this.initialPosition = this.transform.position;
            this.initialRotation = this.transform.rotation;
            this.rotationModifier = 1;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!this.isShooterFreezed)
            {
                float horizontalInput = this.input.HorizontalMovement;
                float verticalInput = this.input.VerticalMovement;

                // Horizontal input turns the shooter about its up vector, and vertical input moves
                // it along that vector.
                this.transform.Rotate(this.transform.up * horizontalInput * this.rotationModifier);
                this.transform.Translate(this.transform.up * verticalInput * this.rotationModifier);

                // For example, with MaximumHeight 6.5, a y of 7 snaps to 6.5. x and z are kept.
                if (this.transform.position.y < this.MinimumHeight)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.MinimumHeight, this.transform.position.z);
                }

                if (this.transform.position.y > this.MaximumHeight)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.MaximumHeight, this.transform.position.z);
                }
            }
        }

        private void CameraEvent(object o, BonusEventArgs args)
        {
            // Bonus types not listed here are ignored by this component.
            switch (args.Bonus)
            {
                case Models.BonusTypes.UpsideDown:
                    this.RotateCameraUpsideDown();
                    break;
                case Models.BonusTypes.Blur:
                    this.BlurCamera();
                    break;
                case Models.BonusTypes.FreezeShooter:
                    this.FreezeShooter();
                    break;
                case Models.BonusTypes.NightVision:
                    this.CreateNightVision();
                    break;
                case Models.BonusTypes.Pulse:
                    this.CreatePulseVision();
                    break;
            }
        }

        private void HandleTryAgainEvent(object o, BonusEventArgs args)
        {
            this.transform.position = this.initialPosition;
            this.transform.rotation = this.initialRotation;
            // Pending end calls are cancelled first, so a timer from the last round can't fire
            // after the reset. The flags below then end each active effect right away.
            this.CancelInvoke();

            if (this.isNightVisionEnabled)
            {
                this.EndNightVision();
            }

            if (this.isPulseVisionEnabled)
            {
                this.EndPulseVision();
            }

            if (this.isCameraBlurEnabled)
            {
                this.UnBlurCamera();
            }

            if (this.isUpsideDownEnabled)
            {
                this.RotateBackCamera();
            }

            if (this.isFreezeShooterEnabled)
            {
                this.UnFreezeShooter();
            }
        }

        private void CreateNightVision()
        {
            this.isNightVisionEnabled = true;
            // The effect component is looked up on this object's camera each time the bonus fires.
            this.nightVisionEffect = camera.GetComponent<PP_NightVisionV2>();
            this.nightVisionEffect.enabled = true;
            // Invoke finds the method by name, so renaming EndNightVision breaks this call without
            // a compile error. For example, with bonuses at 0 s and 6 s, the first end at 10 s
            // turns the effect off, and the one at 16 s finds the flag cleared and does nothing.
            this.Invoke("EndNightVision", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void EndNightVision()
        {
            // Because of the flag check, a scheduled end and a reset end can both run without
            // harm.
            if (this.isNightVisionEnabled)
            {
                this.isNightVisionEnabled = false;
                this.nightVisionEffect.enabled = false;
            }
        }

        private void CreatePulseVision()
        {
            this.isPulseVisionEnabled = true;
            this.pulseEffect = this.camera.GetComponent<PP_Pulse>();
            this.pulseEffect.enabled = true;
            this.Invoke("EndPulseVision", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void EndPulseVision()
        {
            if (this.isPulseVisionEnabled)
            {
                this.isPulseVisionEnabled = false;
                this.pulseEffect.enabled = false;
            }
        }

        private void BlurCamera()
        {
            this.isCameraBlurEnabled = true;
            this.blurEffect = this.camera.GetComponent<PP_DreamBlurColor>();
            this.blurEffect.enabled = true;
            this.Invoke("UnBlurCamera", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void UnBlurCamera()
        {
            if (this.isCameraBlurEnabled)
            {
                this.isCameraBlurEnabled = false;
                this.blurEffect.enabled = false;
            }
        }

        private void RotateCameraUpsideDown()
        {
            this.isUpsideDownEnabled = true;
            // Rolls the camera 180° about z and keeps its yaw. x is set to 0.
            this.camera.transform.eulerAngles = new Vector3(0, this.camera.transform.eulerAngles.y, 180);
            this.rotationModifier = -1f;
            // As with the other effects, the method name in the string must match
            // RotateBackCamera.
            this.Invoke("RotateBackCamera", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void RotateBackCamera()
        {
            if (this.isUpsideDownEnabled)
            {
                this.isUpsideDownEnabled = false;
                // Sets z back to 0 and keeps the yaw. x stays 0.
                this.camera.transform.eulerAngles = new Vector3(0, this.camera.transform.eulerAngles.y, 0);
                this.rotationModifier = 1f;
            }
        }

        private void FreezeShooter()
        {
            this.isFreezeShooterEnabled = true;
            this.isShooterFreezed = true;

            this.Invoke("UnFreezeShooter", TimeBeforeEffectEnds);
        }

        [UsedImplicitly]
        private void UnFreezeShooter()
        {
            if (this.isFreezeShooterEnabled)
            {
                this.isFreezeShooterEnabled = false;
                this.isShooterFreezed = false;
            }
        }
    }
}
