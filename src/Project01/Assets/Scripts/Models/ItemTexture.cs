/*
 * Resolves the textures and sprites the game draws with. Ball-colour lookups index arrays handed
 * in once through Initialize, so Initialize must run before any of them and each BallColor Id must
 * be a valid index. Bonus, track, floor and scenery lookups instead pick a resource path from
 * Constants and load it with Resources.Load. The last three of these choose by
 * History.Instance.PlayingScenario.Id in blocks of five scenarios.
 */
using Project01.Assets.Scripts.Controllers;
using UnityEngine;

namespace Project01.Assets.Scripts.Models {
    /// <summary>
    /// Static, so one set of arrays serves the whole game and there is no per-instance state.
    /// </summary>
    public static class ItemTexture
    {
        private static Texture[] CartTextures { get; set; }
        private static Texture[] ProjectileTextures { get; set; }
        private static FSprite[] NextBallSprites { get; set; }

        /// <summary>
        /// Stores the arrays by reference, so later changes the caller makes to them show up in
        /// every lookup.
        /// </summary>
        internal static void Initialize(Texture[] cartTextures, Texture[] projectileTextures, FSprite[] nextBallSprites)
        {
            CartTextures = cartTextures;
            ProjectileTextures = projectileTextures;
            NextBallSprites = nextBallSprites;
        }

        /// <summary>
        /// Throws NullReferenceException if Initialize has not run, and IndexOutOfRangeException
        /// when the colour's Id is not below the length of the array passed in.
        /// </summary>
        internal static Texture GetCartTexture(BallColor ballColor)
        {
            return CartTextures[ballColor.Id];
        }

        /// <summary>
        /// Reads the cart array, so a falling ball of a given colour uses the same texture as a
        /// cart of that colour.
        /// </summary>
        internal static Texture GetFallingBallTexture(BallColor ballColor)
        {
            return CartTextures[ballColor.Id];
        }

        /// <summary>
        /// Uses its own projectile array, so every colour Id in use must fit both this array and
        /// the cart array.
        /// </summary>
        internal static Texture GetProjectileTexture(BallColor ballColor)
        {
            return ProjectileTextures[ballColor.Id];
        }

        /// <summary>
        /// Returns the stored sprite itself, so every call for a colour yields the same FSprite
        /// object.
        /// </summary>
        internal static FSprite GetNextBallSprite(BallColor ballColor)
        {
            return NextBallSprites[ballColor.Id];
        }

        /// <summary>
        /// Public, unlike the other lookups, and it loads from Resources on every call instead of
        /// reading a cached array.
        /// </summary>
        public static Texture GetFlatBonusTexture(BonusTypes type) {
            string bonusTexture;

            // Each case only picks a Constants path; loading happens once after the switch.
            switch (type) {
                    case BonusTypes.AddLife:
                    bonusTexture = Constants.TextureBonusAddLife;
                    break;
                    case BonusTypes.Multicolor:
                    bonusTexture = Constants.TextureBonusMulticolor;
                    break;
                    case BonusTypes.UpsideDown:
                    bonusTexture = Constants.TextureBonusUpsideDown;
                    break;
                    case BonusTypes.ClearMisses:
                    bonusTexture = Constants.TextureBonusDeleteMisses;
                    break;
                    case BonusTypes.Explosive:
                    bonusTexture = Constants.TextureBonusExplosive;
                    break;
                    case BonusTypes.Portal:
                    bonusTexture = Constants.TextureBonusPortal;
                    break;
                    case BonusTypes.FreezeObjects:
                    bonusTexture = Constants.TextureBonusFreeze;
                    break;
                    case BonusTypes.InvisibleObjects:
                    bonusTexture = Constants.TextureBonusGhost;
                    break;
                    case BonusTypes.FreezeShooter:
                    bonusTexture = Constants.TextureBonusHandcuffs;
                    break;
                    case BonusTypes.Nuclear:
                    bonusTexture = Constants.TextureBonusNuclear;
                    break;
                    case BonusTypes.Blur:
                    bonusTexture = Constants.TextureBonusBlur;
                    break;
                    case BonusTypes.DeleteFirstObjects:
                    bonusTexture = Constants.TextureBonusDeleteFirstCarts;
                    break;
                    case BonusTypes.NightVision:
                    bonusTexture = Constants.TextureBonusSmoke;
                    break;
                    case BonusTypes.SlowObjects:
                    bonusTexture = Constants.TextureBonusSnail;
                    break;
                    case BonusTypes.NextLevel:
                    bonusTexture = Constants.TextureBonusKey;
                    break;
                    // Any type not listed falls back to the explosive texture, so a path is always
                    // chosen before loading.
                    default:
                    bonusTexture = Constants.TextureBonusExplosive;
                    break;
            }

            // Resources.Load returns null when no Texture2D exists at the path, and the as cast
            // then also yields null.
            var texture = Resources.Load(bonusTexture, typeof(Texture2D)) as Texture;
            return (texture);
        }

        /// <summary>
        /// Maps scenario Ids 0 to 29 onto six texture sets, five Ids per set: Id 12 falls in 10 to
        /// 14 and loads TrackTexture3. Ids outside 0 to 29 fall back to set 1. Throws
        /// NullReferenceException when no scenario is playing.
        /// </summary>
        internal static Texture GetTrackTexture() {
            // Logs the scenario Id on every call, which is once per StandardTrack construction
            // when the material loads.
            Debug.Log("History.Instance.PlayingScenario.Id: " +  History.Instance.PlayingScenario.Id);
            string textureName;
            switch (History.Instance.PlayingScenario.Id) {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                textureName = Constants.TrackTexture1;
                break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                textureName = Constants.TrackTexture2;
                break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                textureName = Constants.TrackTexture3;
                break;
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                textureName = Constants.TrackTexture4;
                break;
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                textureName = Constants.TrackTexture5;
                break;
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                textureName = Constants.TrackTexture6;
                break;
                default:
                textureName = Constants.TrackTexture1;
                break;
            }

            return (Resources.Load(textureName, typeof (Texture2D)) as Texture);
        }

        /// <summary>
        /// Uses the same five-per-set grouping as GetTrackTexture, so a scenario's floor comes from
        /// the same set number as its track; Id 27 gets FloorTexture6.
        /// </summary>
        internal static Texture GetFloorTexture() {
            string textureName;
            switch (History.Instance.PlayingScenario.Id) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    textureName = Constants.FloorTexture1;
                    break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    textureName = Constants.FloorTexture2;
                    break;
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    textureName = Constants.FloorTexture3;
                    break;
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    textureName = Constants.FloorTexture4;
                    break;
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    textureName = Constants.FloorTexture5;
                    break;
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    textureName = Constants.FloorTexture6;
                    break;
                    default:
                    textureName = Constants.FloorTexture1;
                    break;
            }

            return (Resources.Load(textureName, typeof (Texture2D)) as Texture);
        }

        /// <summary>
        /// Uses the same grouping again. isFrontBackground picks the set's inner scenery texture
        /// when true and the outer one when false, so Id 7 with false loads OuterSceneryTexture2.
        /// </summary>
        internal static Texture GetSceneryTexture(bool isFrontBackground) {
            string textureName;
            switch (History.Instance.PlayingScenario.Id) {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture1 : Constants.OuterSceneryTexture1;
                break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture2 : Constants.OuterSceneryTexture2;
                break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture3 : Constants.OuterSceneryTexture3;
                break;
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture4 : Constants.OuterSceneryTexture4;
                break;
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture5 : Constants.OuterSceneryTexture5;
                break;
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture6 : Constants.OuterSceneryTexture6;
                break;
                default:
                textureName = isFrontBackground ? Constants.InnerSceneryTexture1 : Constants.OuterSceneryTexture1;
                break;
            }

            // The as cast turns a missing asset into null rather than an exception, so callers
            // receive null for an absent texture.
            return (Resources.Load(textureName, typeof (Texture2D)) as Texture);
        }
    }
}
