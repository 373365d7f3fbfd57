/*
 * Boots the game from Unity's Start. It records the first instance as the shared Instance,
 * switches to the system language only when that language is one of four listed codes, then sets
 * up and initialises Futile with resolution levels. It limits Futile's camera and stage to one
 * render layer, loads atlases, images and two fonts, and only then creates the title page. After
 * that, SwitchToNewPage is how pages change: it detaches the current page from the stage before
 * attaching and starting the new one.
 */
namespace Project01.Assets.Scripts.Controllers
{
    using JetBrains.Annotations;
    using Project01.Assets.Scripts.Models;
    using Project01.Assets.Scripts.Views;
    using SmartLocalization;
    using UnityEngine;

    /// <summary>
    /// This class is responsible for starting and creating the initial settings of the game.
    /// </summary>
    public class GameStarter : MonoBehaviour
    {
        /// <summary>
        /// Only the first GameStarter to run Start sets this; later instances leave it pointing at
        /// the first.
        /// </summary>
        public static GameStarter Instance;

        /// <summary>
        /// The camera culling mask and the stage both use this layer index, so the two must stay
        /// the same.
        /// </summary>
        internal static int FutileLayer = 14;

        private FutilePage currentPage;

        [UsedImplicitly]
        private void Start()
        {
            if (Instance == null)
            {
                Instance = this;
            }

            var systemLanguage = LanguageManager.Instance.GetSupportedSystemLanguage();
            // A null system language, or any code other than these four, leaves LanguageManager on
            // its current language.
            if (systemLanguage != null && (systemLanguage.languageCode == "es" || systemLanguage.languageCode == "de" || systemLanguage.languageCode == "pt" || systemLanguage.languageCode == "fr"))
            {
                LanguageManager.Instance.ChangeLanguage(systemLanguage);
            }

            var startingParams = new FutileParams(true, false, false, false);
            // The border is 1% of the screen width: an 800 px wide screen gives 8.
            Constants.ScreenBorderForControls = Screen.width / 100f;
               
            // Levels are listed in ascending order of the first value. The last argument is a
            // resource suffix, and the font file names below are built from Futile.resourceSuffix.
            startingParams.AddResolutionLevel(480f, 1f, 1f, "Low");
            startingParams.AddResolutionLevel(600f, 1.25f, 1.25f, "Low");
            startingParams.AddResolutionLevel(960f, 1.6f, 1.6f, "Medium");
            startingParams.AddResolutionLevel(1024f, 1.6f, 1.6f, "Medium");
            startingParams.AddResolutionLevel(1280f, 1.6f, 1.6f, "Medium");
            startingParams.AddResolutionLevel(2048f, 2f, 2f, "High");

            startingParams.origin = new Vector2(.5f, .5f);
            
            Futile.instance.Init(startingParams);

            // 1 << 14 is 16384, so this camera draws only objects on layer 14. Clearing only depth
            // keeps whatever colour was already drawn in the frame and draws over it.
            Futile.instance.camera.cullingMask = 1 << FutileLayer;
            Futile.instance.camera.clearFlags = CameraClearFlags.Depth;
            Futile.stage.layer = FutileLayer;

            Futile.atlasManager.LoadAtlas(Constants.AtlasFullScreenImages, false);
            Futile.atlasManager.LoadAtlas(Constants.AtlasSmallImages);
            Futile.atlasManager.LoadImage(Constants.ComingBonusImage, false);
            Futile.atlasManager.LoadImage(Constants.ScoreBoardImage, false);
            Futile.atlasManager.LoadImage(Constants.InactiveBackground, false);
            Futile.atlasManager.LoadImage(Constants.MinimapBackgroundTexture, false);
            // Each font gets a name, an element name and a config path with the resource suffix
            // appended, and zero offsets.
            Futile.atlasManager.LoadFont(
                Constants.FontNameSmall,
                Constants.FontNameSmall + Futile.resourceSuffix,
                Constants.AtlasFontConfigPath + Constants.FontNameSmall + Futile.resourceSuffix,
                0f,
                0f);
            Futile.atlasManager.LoadFont(
                Constants.FontNameMedium,
                Constants.FontNameMedium + Futile.resourceSuffix,
                Constants.AtlasFontConfigPath + Constants.FontNameMedium + Futile.resourceSuffix,
                0f,
                0f);

            // The page is created only after every asset above has been loaded.
            this.SwitchToNewPage(new TitlePage());
        }

        /// <summary>
        /// Removes the current page, if there is one, before adding the new one. Pages changed this
        /// way are never both on the stage at once.
        /// </summary>
        internal void SwitchToNewPage(FutilePage newPage)
        {
            if (this.currentPage != null)
            {
                Futile.stage.RemoveChild(this.currentPage);
            }

            this.currentPage = newPage;
            Futile.stage.AddChild(this.currentPage);
            // Start runs after AddChild, so the page is already on the stage when it starts.
            this.currentPage.Start();
        }
    }
}
