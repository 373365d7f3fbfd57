/*
 * Describes one ball color by its id and the texture paths for projectile and cart.
 */
namespace Project01.Assets.Scripts.Models
{
    public class BallColor
    {
        internal int Id { get; set; }
        internal string ProjectileTexturePath { get; set; }
        internal string CartTexturePath { get; set; }
    }
}
