/*
 * Names six lighting moods, from plain white and full moon through sunrise, noon and sunset.
 */
namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    /// Defines the LightTypes.
    /// </summary>
    public enum LightTypes
    {
        White,

        FullMoon,

        Sunrise,

        NightCloud,

        Noon,

        Sunset
    }
}
