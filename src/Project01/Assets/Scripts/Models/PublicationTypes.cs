namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    /// Defines the PublicationTypes.
    /// </summary>
    public enum PublicationTypes
    {
        /// <summary>
        /// The mobile.
        /// </summary>
        Mobile,
        /// <summary>
        /// The android.
        /// </summary>
        Android, 
        /// <summary>
        /// The iOS
        /// </summary>
        iOS, 
        /// <summary>
        /// The desktop.
        /// </summary>
        Desktop, 
        /// <summary>
        /// The web.
        /// </summary>
        Web,
        /// <summary>
        /// The facebook.
        /// </summary>
        Facebook,
        /// <summary>
        /// The kongregate.
        /// </summary>
        Kongregate 
    }
}
