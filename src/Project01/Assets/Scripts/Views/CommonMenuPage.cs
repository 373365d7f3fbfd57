using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Views
{
    using UnityEngine;
    using SmartLocalization;

    /// <summary>
    /// Common page implementation.
    /// </summary>
    public class CommonMenuPage : FutilePage
    {
        #region Constants

        /// <summary>
        /// FLabel vertical spacing.
        /// </summary>
        protected const int FLabelVerticalSpacing = 35;

        /// <summary>
        /// Mini map prefix.
        /// </summary>
        protected const string TrackPreviewPrefix = "Images/Track previews/track ";

        /// <summary>
        /// Track preview resize divisor.
        /// </summary>
        protected const float TrackPreviewResizeDivisor = 768;

        #endregion // Constants

        #region Properties

        /// <summary>
        /// Page background sprite.
        /// </summary>
        protected FSprite background;

        /// <summary>
        /// Header label.
        /// </summary>
        protected FLabel headerLabel;

        /// <summary>
        /// High Scores label.
        /// </summary>
        protected FLabel highScoresLabel;

        /// <summary>
        /// Scenario ID label.
        /// </summary>
        protected FLabel scenarioIdLabel;

        /// <summary>
        /// Scenario name label.
        /// </summary>
        protected FLabel scenarioNameLabel;

        /// <summary>
        /// Back to menu button.
        /// </summary>
        protected FButton menuButton;

        /// <summary>
        /// Go to levels buton.
        /// </summary>
        protected FButton playButton;

        /// <summary>
        /// Mini map display.
        /// </summary>
        protected FSprite miniMap;

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonMenuPage"/> class.
        /// </summary>
        public CommonMenuPage()
        {
            // Unload last loaded atlas, if not null.
            if (History.Instance.LastTrackPreview != null)
            {
                Futile.atlasManager.UnloadImage(History.Instance.LastTrackPreview);
            }

            var trackPreviewName = TrackPreviewPrefix + (History.Instance.NextScenario.Id + 1);
            History.Instance.LastTrackPreview = trackPreviewName;
            Futile.atlasManager.LoadImage(trackPreviewName);
            this.miniMap = new FSprite(trackPreviewName)
                           {
                               y = 10,
                               scale = Futile.screen.height / TrackPreviewResizeDivisor
                           };
            AddChild(this.miniMap);

            this.headerLabel = new FLabel(Constants.FontNameMedium, string.Empty)
                               {
                                   anchorX = 0,
                                   anchorY = 1,
                                   x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
                                   y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
                               };
            AddChild(this.headerLabel);

            this.highScoresLabel = new FLabel(Constants.FontNameMedium, "High Scores")
                                   {
                                       anchorX = 1,
                                       anchorY = 1,
                                       x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                                       y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
                                   };
            AddChild(this.highScoresLabel);
        }

        #endregion // Constructor
    }
}
