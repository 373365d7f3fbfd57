namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    /// Values stored, that affect the score the user gains.
    /// </summary>
    public enum ScoreTypes
    {
        /// <summary>
        /// The same color ball hit count.
        /// </summary>
        SameColorBallHit = 0,

        /// <summary>
        /// The bonus hit count.
        /// </summary>
        BonusHit = 1
    }
}
