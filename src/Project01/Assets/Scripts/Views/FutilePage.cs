namespace Project01.Assets.Scripts.Views
{
    /// <summary>
    /// Futile main page.
    /// </summary>
    public class FutilePage : FContainer
    {
        #region Constructor
        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Start game.
        /// </summary>
        public virtual void Start()
        { 
        }

        #endregion // Methods
    }
}
