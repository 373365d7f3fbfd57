/*
 * Shows the title screen and decides where the start button leads. The constructor loads
 * configuration, usage info and history, so GameInfo and History hold saved values before the
 * button handler reads them. The first press on a first run goes to the help page; every other
 * press shows the shared SelectModePage instance.
 */
namespace Project01.Assets.Scripts.Views
{
    using Project01.Assets.Scripts.Controllers;
    using Project01.Assets.Scripts.Controllers.IO;
    using Project01.Assets.Scripts.Models;
    using SmartLocalization;
    using UnityEngine;

    public class TitlePage : FutilePage
    {
        #region Fields

        /// <summary>
        /// The background.
        /// </summary>
        private FSprite background;

        /// <summary>
        /// The start button.
        /// </summary>
        private FButton startButton;

        /// <summary>
        /// The is first run today.
        /// </summary>
        private bool isFirstRunToday = true;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TitlePage"/> class.
        /// </summary>
        public TitlePage()
        {
            // Loading happens in the constructor, before Start, so values such as the music volume
            // are ready when the button is pressed.
            Persist.Instance.LoadConfiguration();
            Persist.Instance.LoadUsageInfo();
            Persist.Instance.LoadHistory();
        }

        #endregion

        #region Public Methods and Operators

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public override void Start()
		{
			// Background
			this.background = new FSprite(Constants.IntroImage, true);
			this.AddChild(this.background);

			// Start button
			this.startButton = new FButton(Constants.StandardRectangularButton_Normal, Constants.StandardRectangularButton_Down, Constants.StandardRectangularButton_Over, Constants.ButtonClickSound)
				{
					y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
					anchorY = 0
				};

			this.startButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.TitlePage.Start"), Color.white);

			this.AddChild(this.startButton);
			this.startButton.SignalRelease += this.HandleButtonRelease;
		}

		/// <summary>
		/// The handle button release.
		/// </summary>
		/// <param name="button">
		/// The button.
		/// </param>
		private void HandleButtonRelease(FButton button)
		{
			// Music volume is stored as a percentage, so 80 becomes 0.8.
			FSoundManager.PlayMusic(AudioManager.Instance.GetNextTrack(), GameInfo.Instance.MusicVolume / 100f);

			// detect first run so prepare for tutorial.
			if (History.Instance.IsFirstRun)
			{
				// The first press on a first run opens the help page and then clears
				// History.Instance.IsFirstRun; isFirstRunToday stops this page instance from
				// sending the player to help twice.
				if (this.isFirstRunToday)
				{
					this.isFirstRunToday = false;
					GameStarter.Instance.SwitchToNewPage(new HelpPage());
					History.Instance.IsFirstRun = false;
				}
				else
				{
					GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
				}
			}
			else
			{
				GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
			} 
		}

		#endregion
	}
}
