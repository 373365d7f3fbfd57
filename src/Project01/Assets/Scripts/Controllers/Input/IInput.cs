namespace Project01.Assets.Scripts.Controllers.Input
{
    /// <summary>
    /// The InputInterface interface.
    /// </summary>
    internal interface IInput
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether is fire pressed.
        /// </summary>
        bool IsFirePressed { get; set; }

        /// <summary>
        /// Gets or sets the horizontal movement.
        /// </summary>
        float HorizontalMovement { get; set; }

        /// <summary>
        /// Gets or sets the vertical movement.
        /// </summary>
        float VerticalMovement { get; set; }

        #endregion
    }
}
