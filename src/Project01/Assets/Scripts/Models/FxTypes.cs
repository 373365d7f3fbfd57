namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    /// Defines the FxTypes.
    /// </summary>
    public enum FxTypes
    {
        /// <summary>
        /// The hit.
        /// </summary>
        Hit,  

        /// <summary>
        /// The wrong hit.
        /// </summary>
        WrongHit,

        /// <summary>
        /// The sparks.
        /// </summary>
        Sparks,

        /// <summary>
        /// The explosion.
        /// </summary>
        Explosion,

        /// <summary>
        /// The portal.
        /// </summary>
        Portal,

        /// <summary>
        /// The flash.
        /// </summary>
        Flash
    }
}
