/*
 * Holds the game's shared settings and asset names in one place: sound names, limits such as
 * lives, hits, misses and the time limit, save file names, and paths for atlases, prefabs,
 * textures, materials and buttons, grouped by quality tier or color index. The const strings are
 * fixed when compiling, while the static fields can be reassigned at runtime, and any change is
 * then seen by every reader. A small FacebookData class sits alongside, holding profile and
 * friends data and returning a shortened form of the stored user name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    /// Every member is const or static, so the class is used without an instance and each value is
    /// shared by all code in the process.
    /// </summary>
    public class Constants
    {
		/// <summary>
		/// The sound names are const, so their values are copied into each call site when
		/// compiling; changing one means rebuilding every assembly that refers to it.
		/// </summary>
		public const string GameMusic1 = @"Run Amok";
		public const string GameMusic2 = @"Batty McFaddin - Part";
		public const string VictorySound = @"Win Sound";
		public const string LoseSound = @"Lose Sound";
		public const string BonusGoodSound = @"Bonus Good";
		public const string BonusBadSound = @"Bonus Bad";
		public const string ButtonClickSound = @"ButtonClick";
		public const string RightHitSound = @"Right Hit";
		public const string WrongHitSound = @"Wrong Hit";
		public const string CartReachesGoalSound = @"Cart Reaches Goal";
		public const string ShootSound = @"Shoot";
		
		/// <summary>
		/// Internal and reassignable; it starts as Kongregate until some code sets another value.
		/// </summary>
		internal static PublicationTypes publicationType = PublicationTypes.Kongregate;

        /// <summary>
        /// These limits are mutable static ints rather than const, so code may change them at
        /// runtime and any later reader sees the new value; nothing here keeps them positive.
        /// </summary>
        public static int TotalLives = 2;
		/// <summary>
		/// Each numbered color group below (falling-object textures, projectile textures, next-ball
		/// sprites) has five entries, matching this default; a value above five has no matching
		/// name in this class.
		/// </summary>
		public static int MaxColors = 5;
        public static int TotalHits = 30;
        public static int TotalMisses = 10;
        public static int TotalCartsToReachGoal = 15;

        /// <summary>
        /// Whole seconds, so 120 means two minutes.
        /// </summary>
        public static int TimeToEndSceneInSeconds = 120;
        public static int ShooterRotateSpeed = 80;
        public static int ShooterVerticalSpeed = 5;

		/// <summary>
		/// Each file name begins with a slash, so appending it to a folder path that has no
		/// trailing separator gives exactly one separator between them.
		/// </summary>
		public static string PlayerInfoFile = @"/PlayerInfo.dat";
		public static string GameInfoFile = @"/GameInfo.dat";
		public static string UsageInfoFile = @"/UsageInfo.dat";

		public static float ScreenBorderForControls = 5.0f;


		public static string FontNameMedium = "GILLUBCDMedium";
		public static string FontNameSmall = "GILLUBCDSmall";
		
		/// <summary>
		/// All atlas entries share the "Atlases/" prefix; the config path is only that prefix,
		/// while the others name one atlas inside it.
		/// </summary>
		public static string AtlasFontConfigPath = @"Atlases/";
		public static string AtlasFullScreenImages = @"Atlases/FullScreenImagesLow";
		public static string AtlasSmallImages = @"Atlases/SmallImages";
		public static string AtlasHelpEnglishSmall = @"Atlases/HelpImagesLowEn";
		public static string AtlasHelpSpanishSmall = @"Atlases/HelpImagesLowEs";

		/// <summary>
		/// These names have no folder part, while the last three entries in this group include an
		/// "Images/" folder.
		/// </summary>
		public static string IntroImage = @"Intro";
		public static string MainMenuImage = @"MainMenu";
		public static string CampaignImage = @"Campaign";
		public static string ScenarioImage = @"Scenario";
		public static string HelpImagePrefix = @"Help";
        public static string ScoreBoardImage = @"Images/ScoreBoard";
        public static string ComingBonusImage = @"Images/ComingBonuses";
        public static string InactiveBackground = @"Images/InactiveBackground";

		public static string CrosshairsDay = @"CrosshairsBlack";
		public static string CrosshairsNight = @"CrosshairsGreen";
		public static string CheckeredFlag = @"CheckeredFlag";

		public static string Cart = @"Cart";
		public static string Cross = @"cross";
		public static string Heart = @"heart";
		
		public static string CompanyLogoImage = "gartazo color fn 1620";
		public static string FacebookLoginImage = "FacebookButtonLogin";
		public static string FacebookShareImage = "FacebookButtonShare";
		public static string FacebookInviteImage = "FacebookButtonInvite";
		public static string FacebookLikeImage = "FacebookButtonLike";

        /// <summary>
        /// All three quality tiers point at the same falling-object prefab, so the tier choice
        /// makes no difference to the path.
        /// </summary>
        public static string LowQualityFallingObjectPrefab = @"Prefabs/FallingCart";
        public static string MediumQualityFallingObjectPrefab = @"Prefabs/FallingCart";
        public static string HighQualityFallingObjectPrefab = @"Prefabs/FallingCart";
        public static string FallingBallObjectPrefab = @"Prefabs/Physics_FallingBall";

		/// <summary>
		/// Cart and projectile prefabs are the groups whose paths differ per tier, plus an extra
		/// low-tier cart variant.
		/// </summary>
		public static string LowQualitySameTextureAtlasCartPrefab = "Prefabs/Carts/personaje low same material";
        public static string LowQualityCartPrefab = @"Prefabs/Carts/personaje";
        public static string MediumQualityCartPrefab = @"Prefabs/Carts/personaje medium";
        public static string HighQualityCartPrefab = @"Prefabs/Carts/personaje high";
        
		public static string FallingBonusPrefab = @"Prefabs/FallingBonus";
		
		public static string FlatBonusPrefab = @"Prefabs/Bonus/FlatBonus";

		/// <summary>
		/// Same path as FlatBonusPrefab, so the two names are interchangeable.
		/// </summary>
		public static string StandardQualityBonusPrefab = @"Prefabs/Bonus/FlatBonus";
        public static string LowQualityProjectilePrefab = @"Prefabs/Spheres/ProjectileLow";
        public static string MediumQualityProjectilePrefab = @"Prefabs/Spheres/ProjectileMedium";
        public static string HighQualityProjectilePrefab = @"Prefabs/Spheres/ProjectileHigh";
        /// <summary>
        /// The scene, scenery and light groups each repeat one path for all three tiers.
        /// </summary>
        public static string LowQualityScenePrefab = @"Prefabs/SceneStandard";
        public static string MediumQualityScenePrefab = @"Prefabs/SceneStandard";
        public static string HighQualityScenePrefab = @"Prefabs/SceneStandard";
        public static string LowQualitySceneryPrefab = @"Prefabs/Sceneries/Scenery";
        public static string MediumQualitySceneryPrefab = @"Prefabs/Sceneries/Scenery";
        public static string HighQualitySceneryPrefab = @"Prefabs/Sceneries/Scenery";


		public static string LowQualityLightsPrefab = @"Prefabs/Sceneries/LightSystem Low";
        public static string MediumQualityLightsPrefab = @"Prefabs/Sceneries/LightSystem Low";
        public static string HighQualityLightsPrefab = @"Prefabs/Sceneries/LightSystem Low";

        /// <summary>
        /// Colors keep the same order in every numbered group, as the file names show (blue, green,
        /// red, violet, yellow), so index n picks the matching color across falling objects,
        /// projectiles and next-ball sprites.
        /// </summary>
        public static string FallingObjectTexture1 = @"Textures/Cart/CartBlue128";
        public static string FallingObjectTexture2 = @"Textures/Cart/CartGreen128";
        public static string FallingObjectTexture3 = @"Textures/Cart/CartRed128";
        public static string FallingObjectTexture4 = @"Textures/Cart/CartViolet128";
        public static string FallingObjectTexture5 = @"Textures/Cart/CartYellow128";

		public static string ProjectileTexture1 = @"Textures/Projectile/ProjectileBlue4";
        public static string ProjectileTexture2 = @"Textures/Projectile/ProjectileGreen4";
        public static string ProjectileTexture3 = @"Textures/Projectile/ProjectileRed4";
        public static string ProjectileTexture4 = @"Textures/Projectile/ProjectileViolet4";
        public static string ProjectileTexture5 = @"Textures/Projectile/ProjectileYellow4";
        /// <summary>
        /// The multicolor entries sit outside the numbered 1-to-5 color range.
        /// </summary>
        public static string ProjectileMulticolor = @"Textures/Projectile/ProjectileMulticolor64";
        
		public static string NextBallSprite1 = @"NextCartBlue";
        public static string NextBallSprite2 = @"NextCartGreen";
        public static string NextBallSprite3 = @"NextCartRed";
        public static string NextBallSprite4 = @"NextCartViolet";
        public static string NextBallSprite5 = @"NextCartYellow";
        public static string NextBallSpriteMulticolor = @"NextCartMulticolor";


        /// <summary>
        /// The texture and prefab bonus lists do not pair one to one: the prefab list adds
        /// night-vision and magnifying-glass entries, and the blur texture file name differs from
        /// the blur prefab file name.
        /// </summary>
        public static string TextureBonusExplosive = @"Textures/Bonus/Bonus_bomb";
        public static string TextureBonusAddLife = @"Textures/Bonus/Bonus_heart";
        public static string TextureBonusMulticolor = @"Textures/Bonus/Bonus_rainbow";
		public static string TextureBonusPortal = @"Textures/Bonus/Bonus_portal";
        public static string TextureBonusFreeze = @"Textures/Bonus/Bonus_freeze";
        public static string TextureBonusGhost = @"Textures/Bonus/Bonus_ghost";
        public static string TextureBonusHandcuffs = @"Textures/Bonus/Bonus_handcuffs";
        public static string TextureBonusNuclear = @"Textures/Bonus/Bonus_nuclear";
        public static string TextureBonusBlur = @"Textures/Bonus/Bonus_warp";
        public static string TextureBonusDeleteMisses = @"Textures/Bonus/Bonus_rubber_misses";
        public static string TextureBonusDeleteFirstCarts = @"Textures/Bonus/Bonus_rubber_carts";
        public static string TextureBonusSmoke = @"Textures/Bonus/Bonus_smoke";
        public static string TextureBonusSnail = @"Textures/Bonus/Bonus_snail";
        public static string TextureBonusUpsideDown = @"Textures/Bonus/Bonus_upsideDown";
        public static string TextureBonusKey = @"Textures/Bonus/Bonus_key";

        public static string PrefabBonusExplosive = @"Prefabs/Bonus/Bonus_bomb";
        public static string PrefabBonusAddLife = @"Prefabs/Bonus/Bonus_heart";
        public static string PrefabBonusMulticolor = @"Prefabs/Bonus/Bonus_rainbow";
		public static string PrefabBonusPortal = @"Prefabs/Bonus/Bonus_portal";
        public static string PrefabBonusFreeze = @"Prefabs/Bonus/Bonus_freeze";
        public static string PrefabBonusGhost = @"Prefabs/Bonus/Bonus_ghost";
        public static string PrefabBonusHandcuffs = @"Prefabs/Bonus/Bonus_handcuffs";
        public static string PrefabBonusNuclear = @"Prefabs/Bonus/Bonus_nuclear";
        public static string PrefabBonusBlur = @"Prefabs/Bonus/Bonus_lens";
        public static string PrefabBonusDeleteMisses = @"Prefabs/Bonus/Bonus_rubber_misses";
        public static string PrefabBonusDeleteFirstCarts = @"Prefabs/Bonus/Bonus_rubber_carts";
        public static string PrefabBonusSmoke = @"Prefabs/Bonus/Bonus_smoke";
        public static string PrefabBonusNightVision = @"Prefabs/Bonus/Bonus_night_vision";
        public static string PrefabBonusSnail = @"Prefabs/Bonus/Bonus_snail";
        public static string PrefabBonusUpsideDown = @"Prefabs/Bonus/Bonus_upsideDown";
        public static string PrefabBonusKey = @"Prefabs/Bonus/Bonus_key";
        public static string PrefabBonusPulse = @"Prefabs/Bonus/Bonus_magnifying_glass";
		
        public static string InsideTrackTextureMaterial = @"Materials/TrackInside";
        public static string OutsideTrackTextureMaterial = @"Materials/TrackOutsideDiffuse";

        public static string TrackTexture1 = @"Textures/Tracks/lineas amarillas";
        public static string TrackTexture2 = @"Textures/Tracks/lineas violeta";
        public static string TrackTexture3 = @"Textures/Tracks/lineas naranja";
        public static string TrackTexture4 = @"Textures/Tracks/lineas cian";
        public static string TrackTexture5 = @"Textures/Tracks/lineas amarillas oscuras";
        public static string TrackTexture6 = @"Textures/Tracks/lineas magenta";
		
		public static string InnerSceneryTextureMaterial = @"Materials/FrontBackground";
		public static string OuterSceneryTextureMaterial = @"Materials/BackBackground";
		public static string FloorTextureMaterial = @"Materials/Floor";

        /// <summary>
        /// Same path as ProjectileTexture5.
        /// </summary>
        public static string MinimapBackgroundTexture = @"Textures/Projectile/ProjectileYellow4";

        /// <summary>
        /// Six textures per scenery layer; each even-numbered entry is the preceding odd-numbered
        /// file name with a "_noche" suffix, so pairs (1,2), (3,4) and (5,6) share a base name.
        /// </summary>
        public static string OuterSceneryTexture1 = @"Textures/Scenery/fondo 1";
        public static string OuterSceneryTexture2 = @"Textures/Scenery/fondo 1_noche";
        public static string OuterSceneryTexture3 = @"Textures/Scenery/fondo 2";
        public static string OuterSceneryTexture4 = @"Textures/Scenery/fondo 2_noche";
        public static string OuterSceneryTexture5 = @"Textures/Scenery/fondo 3";
        public static string OuterSceneryTexture6 = @"Textures/Scenery/fondo 3_noche";
        public static string InnerSceneryTexture1 = @"Textures/Scenery/yuyos adelante 1";
        public static string InnerSceneryTexture2 = @"Textures/Scenery/yuyos adelante 1_noche";
        public static string InnerSceneryTexture3 = @"Textures/Scenery/yuyos adelante 2";
        public static string InnerSceneryTexture4 = @"Textures/Scenery/yuyos adelante 2_noche";
        public static string InnerSceneryTexture5 = @"Textures/Scenery/yuyos adelante 3";
        public static string InnerSceneryTexture6 = @"Textures/Scenery/yuyos adelante 3_noche";
        public static string FloorTexture1 = @"Textures/Scenery/piso 1";
        public static string FloorTexture2 = @"Textures/Scenery/piso 1_noche";
        public static string FloorTexture3 = @"Textures/Scenery/piso 2";
        public static string FloorTexture4 = @"Textures/Scenery/piso 2_noche";
        public static string FloorTexture5 = @"Textures/Scenery/piso 3";
        public static string FloorTexture6 = @"Textures/Scenery/piso 3_noche";

		/// <summary>
		/// For every button size, the _Over name equals the _Down name, so hover and pressed states
		/// map to the same image name.
		/// </summary>
		public static string BigRectangularButton_Normal = "ButtonNormal140x40";
		public static string BigRectangularButton_Down = "ButtonDown140x40";
		public static string BigRectangularButton_Over = "ButtonDown140x40";
		
		public static string StandardRectangularButton_Normal = "ButtonNormal120x40";
		public static string StandardRectangularButton_Down = "ButtonDown120x40";
		public static string StandardRectangularButton_Over = "ButtonDown120x40";
		
		public static string SmallRectangularButton_Normal = "ButtonNormal100x40";
		public static string SmallRectangularButton_Down = "ButtonDown100x40";
		public static string SmallRectangularButton_Over = "ButtonDown100x40";
		
		public static string StandardSquaredButton_Normal = "ButtonNormal40x40";
		public static string StandardSquaredButton_Down = "ButtonDown40x40";
		public static string StandardSquaredButton_Over = "ButtonDown40x40";
}
    /// <summary>
    /// The empty constructor leaves Profile, Friends and the user name null until they are
    /// assigned.
    /// </summary>
    class FacebookData
    {
        /// <summary>
        /// The value is kept exactly as assigned; only the getter shortens it.
        /// </summary>
        string username;
        public FacebookData() { }
        internal Dictionary<string, string> Profile { get; set; }
        public List<object> Friends { get; set; }
        public String Username
        {
            // Splits on single spaces. With two or more parts, it returns the first part alone if
            // that part has more than two characters, and otherwise the first two parts joined by
            // a space. A single part returns the stored value unchanged. For example, "Ana Maria
            // Lopez" gives "Ana" and "Al Smith" gives "Al Smith". Reading while the value is null
            // throws, because Split runs on it.
            get
            {
                string[] names = username.Split(' ');
                if (names.Length > 1)
                {
                    // A leading space makes the first part empty, so " Bob" splits into "" and
                    // "Bob" and comes back as " Bob" through the else branch.
                    if (names[0].Length > 2)
                        return names[0];
                    else
                        return names[0] + " " + names[1];
                }
                return username;
            }
            set { username = value; }
        }
    }
}
