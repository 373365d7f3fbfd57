namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    /// Defines the BonusTypes.
    /// </summary>
    public enum BonusTypes
    {
        /// <summary>
        /// The none.
        /// </summary>
        None,

        /// <summary>
        /// The add life.
        /// </summary>
        AddLife,

        /// <summary>
        /// The explosive.
        /// </summary>
        Explosive,

        /// <summary>
        /// The portal.
        /// </summary>
        Portal,

        /// <summary>
        /// The multicolor.
        /// </summary>
        Multicolor,

        /// <summary>
        /// The freeze objects.
        /// </summary>
        FreezeObjects,

        /// <summary>
        /// The invisible objects.
        /// </summary>
        InvisibleObjects,

        /// <summary>
        /// The freeze shooter.
        /// </summary>
        FreezeShooter,

        /// <summary>
        /// The nuclear.
        /// </summary>
        Nuclear,

        /// <summary>
        /// The delete first objects.
        /// </summary>
        DeleteFirstObjects,

        /// <summary>
        /// The night vision.
        /// </summary>
        NightVision,

        /// <summary>
        /// The slow objects.
        /// </summary>
        SlowObjects,

        /// <summary>
        /// The upside down.
        /// </summary>
        UpsideDown,

        /// <summary>
        /// The next level.
        /// </summary>
        NextLevel,

        /// <summary>
        /// The clear misses.
        /// </summary>
        ClearMisses,

        /// <summary>
        /// The blur.
        /// </summary>
        Blur,

        /// <summary>
        /// The pulse.
        /// </summary>
        Pulse,
    }
}
