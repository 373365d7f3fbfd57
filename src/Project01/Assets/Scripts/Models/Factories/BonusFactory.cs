/*
 * Returns a new StandardQualityBonus on every call, whatever the graphics detail level.
 */
namespace Project01.Assets.Scripts.Models.Factories
{
    static class BonusFactory
    {
        internal static AbstractBonus GetBonus()
        {
            return new StandardQualityBonus();
        }

    }
}
