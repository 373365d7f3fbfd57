/*
 * Builds the campaign screen for the scenario History holds as next. The constructor makes it the
 * playing scenario, swaps the single cached track-preview image, and lays out a square mini map on
 * a slightly larger frame. It also places a header at top left, one label per stored high score at
 * top right, and the 1-based scenario number and name at the bottom. Menu and Play buttons share
 * one release handler: Menu returns to the mode-selection page, while Play marks campaign mode,
 * restores lives and opens ScenePage.
 */
#region

using Project01.Assets.Scripts.Models;
using SmartLocalization;
using UnityEngine;

#endregion

namespace Project01.Assets.Scripts.Views
{
    /// <summary>
    ///     Campaign menu page implementation.
    /// </summary>
    public class CampaignPage : FutilePage
    {
        #region Constants

        /// <summary>
        ///     FLabel vertical spacing.
        /// </summary>
        private const int FLabelVerticalSpacing = 35;

        /// <summary>
        ///     Mini map assets prefix.
        /// </summary>
        private const string TrackPreviewPrefix = "Images/Track previews/track ";

        #endregion // Constants

        #region Properties

        /// <summary>
        /// Only menuButton and playButton are read after construction, by HandleButtonRelease. The
        /// other fields just hold the children created in the constructor.
        /// </summary>
        private FSprite background;

        private FLabel headerLabel;

        private FLabel highScoresLabel;

        private FLabel scenarioIdLabel;

        private FLabel scenarioNameLabel;

        private FButton menuButton;

        private FButton playButton;

        private FSprite miniMap;

        #endregion // Properties

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="CampaignPage" /> class.
        /// </summary>
        public CampaignPage()
        {
            // Everything below that reads PlayingScenario therefore uses the scenario set as next:
            // the high scores shown and the Id passed to ScenePage when Play is pressed.
            History.Instance.PlayingScenario = History.Instance.NextScenario;

            // Added first so that every later child draws over it.
            this.background = new FSprite(Constants.CampaignImage);
            this.AddChild(this.background);

            // Unload last loaded atlas, if not null.
            if (History.Instance.LastTrackPreview != null)
            {
                // Only one preview image stays loaded across pages. The name recorded by the
                // previous page is unloaded before this one is loaded and recorded in its place.
                Futile.atlasManager.UnloadImage(History.Instance.LastTrackPreview);
            }

            // Preview files are numbered from 1 while Ids start at 0, so Id 4 loads "Images/Track
            // previews/track 5".
            var trackPreviewName = TrackPreviewPrefix + (History.Instance.NextScenario.Id + 1);
            History.Instance.LastTrackPreview = trackPreviewName;
            Futile.atlasManager.LoadImage(trackPreviewName);
            // Square at 60% of screen height, raised by a twentieth of it. Example: a
            // 768-pixel-high screen gives a 460.8 square centered 38.4 above the middle.
            this.miniMap = new FSprite(trackPreviewName)
                           {
                               y = Futile.screen.height / 20f,
                               height = Futile.screen.height * .6f,
                               width = Futile.screen.height * .6f
                           };

            // Shares the mini map's center and is larger by a fiftieth of screen height in each
            // dimension. On a 768-pixel screen that is 15.36 more, about 7.7 per side. It is added
            // before miniMap so the map draws on top.
            var miniMapBackground = new FSprite(Constants.MinimapBackgroundTexture)
                                    {
                                        y = Futile.screen.height / 20f,
                                        height = this.miniMap.height
                                                 + Futile.screen.height / 50f,
                                        width = this.miniMap.width
                                                + Futile.screen.height / 50f
                                    };

            this.AddChild(miniMapBackground);
            this.AddChild(this.miniMap);

            this.headerLabel =
                new FLabel(
                    Constants.FontNameMedium,
                    LanguageManager.Instance.GetTextValue("Views.CampaignPage.CampaignMode"))
                    {
                        anchorX = 0,
                        anchorY = 1,
                        x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
                        y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
                    };
            this.AddChild(this.headerLabel);

            this.highScoresLabel =
                new FLabel(
                    Constants.FontNameMedium,
                    LanguageManager.Instance.GetTextValue("Views.CommonPage.HighScores"))
                    {
                        anchorX = 1,
                        anchorY = 1,
                        x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                        y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
                    };
            this.AddChild(this.highScoresLabel);

            var highScores = History.Instance.PlayingScenario.HighScores;
            // One right-aligned label per stored score, stepping 35 downward. Index 0 sits 35
            // below the header line and index 2 sits 105 below.
            for (int i = 0; i < highScores.Length; i++)
            {
                var scoreLabel =
                    new FLabel(Constants.FontNameMedium, string.Empty + highScores[i])
                    {
                        anchorX = 1,
                        anchorY = 1,
                        x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                        y =
                            Futile.screen.halfHeight - Constants.ScreenBorderForControls
                            - FLabelVerticalSpacing * (i + 1)
                    };
                this.AddChild(scoreLabel);
            }

            this.menuButton = new FButton(
                Constants.SmallRectangularButton_Normal,
                Constants.SmallRectangularButton_Down,
                Constants.SmallRectangularButton_Over,
                Constants.ButtonClickSound)
                              {
                                  x = -Futile.screen.halfWidth
                                      + Constants.ScreenBorderForControls,
                                  y = -Futile.screen.halfHeight
                                      + Constants.ScreenBorderForControls,
                                  anchorX = 0f,
                                  anchorY = 0f
                              };
            this.menuButton.AddLabel(
                Constants.FontNameMedium,
                LanguageManager.Instance.GetTextValue("Views.CommonPage.Menu"),
                Color.white);
            // Both buttons use the same handler, which tells them apart by reference.
            this.menuButton.SignalRelease += this.HandleButtonRelease;
            this.AddChild(this.menuButton);

            this.playButton =
                new FButton(
                    Constants.SmallRectangularButton_Normal,
                    Constants.SmallRectangularButton_Down,
                    Constants.SmallRectangularButton_Over,
                    Constants.ButtonClickSound)
                    {
                        x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                        y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
                        anchorX = 1f,
                        anchorY = 0f
                    };

            this.playButton.AddLabel(
                Constants.FontNameMedium,
                LanguageManager.Instance.GetTextValue("Views.CommonPage.Play"),
                Color.white);
            this.playButton.SignalRelease += this.HandleButtonRelease;
            this.AddChild(this.playButton);

            // Shows Id + 1, matching the preview number. Its bottom edge sits 30 above the screen
            // bottom, and the name label sits flush with the bottom.
            this.scenarioIdLabel =
                new FLabel(
                    Constants.FontNameMedium,
                    LanguageManager.Instance.GetTextValue("Views.CommonPage.ScenarioNumber")
                    + (History.Instance.NextScenario.Id + 1))
                    {
                        anchorY = 0f,
                        y = -Futile.screen.halfHeight + 30f
                    };
            this.AddChild(this.scenarioIdLabel);

            this.scenarioNameLabel = new FLabel(
                Constants.FontNameMedium, History.Instance.NextScenario.Name)
                                     {
                                         anchorY = 0f,
                                         y = -Futile.screen.halfHeight
                                     };
            this.AddChild(this.scenarioNameLabel);
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        ///     Handle button released.
        /// </summary>
        /// <param name="button">Button instance.</param>
        private void HandleButtonRelease(FButton button)
        {
            if (button == this.menuButton)
            {
              Controllers.GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
            }
            else if (button == this.playButton)
            {
                // Sets the campaign flag and full lives before the page switch. ScenePage receives
                // the 1-based scenario number.
                History.Instance.IsCampaignSelected = true;
                Controllers.SceneManager.Instance.Lives = Constants.TotalLives;
                Controllers.GameStarter.Instance.SwitchToNewPage(
                    new ScenePage(History.Instance.PlayingScenario.Id + 1));
            }
        }

        #endregion // Methods
    }
}
