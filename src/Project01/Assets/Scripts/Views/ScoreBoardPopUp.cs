/*
 * Builds the end-of-level score board from the finished scenario and offers invite and share
 * buttons. The constructor calls CenterControls first. That method reads
 * History.Instance.PlayingScenario, GameInfo and localized strings into a stack of labels, which
 * are then added over the background image. Both social buttons go to HandleButtonRelease, which
 * remembers the pressed button in buttonPressed. If FB.IsLoggedIn is false it calls FB.Login, and
 * LoginCallback later resumes through HandleButtonPressed, so the pending action survives the
 * asynchronous login.
 */
namespace Project01.Assets.Scripts.Views
{
    using System.Collections.Generic;
    using Project01.Assets.Scripts.Ads;
    using Project01.Assets.Scripts.Controllers.IO;
    using Project01.Assets.Scripts.Models;
    using SmartLocalization;
    using UnityEngine;

    public class ScoreBoardPopUp : FutilePage
    {
        #region Fields

        /// <summary>
        /// The facebook share button.
        /// </summary>
        private FButton facebookShareButton;

        /// <summary>
        /// The facebook invite button.
        /// </summary>
        private FButton facebookInviteButton;

        /// <summary>
        /// The button pressed.
        /// </summary>
        private FButton buttonPressed;

        /// <summary>
        /// The stats label.
        /// </summary>
        private FLabel statsLabel;

        /// <summary>
        /// The level label.
        /// </summary>
        private FLabel levelLabel;

        /// <summary>
        /// The points label.
        /// </summary>
        private FLabel pointsLabel;

        /// <summary>
        /// The points count label.
        /// </summary>
        private FLabel pointsCountLabel;

        /// <summary>
        /// The combos label.
        /// </summary>
        private FLabel combosLabel;

        /// <summary>
        /// The combos count label.
        /// </summary>
        private FLabel combosCountLabel;

        /// <summary>
        /// The time label.
        /// </summary>
        private FLabel timeLabel;

        /// <summary>
        /// The time count label.
        /// </summary>
        private FLabel timeCountLabel;

        /// <summary>
        /// The difficulty label.
        /// </summary>
        private FLabel difficultyLabel;

        /// <summary>
        /// The difficulty level label.
        /// </summary>
        private FLabel difficultyLevelLabel;

        /// <summary>
        /// The total score label.
        /// </summary>
        private FLabel totalScoreLabel;

        /// <summary>
        /// The total score count label.
        /// </summary>
        private FLabel totalScoreCountLabel;

        /// <summary>
        /// The labels offset.
        /// </summary>
        private int labelsOffset = 100;

        /// <summary>
        /// The separator.
        /// </summary>
        private float separator = 27f;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreBoardPopUp"/> class.
        /// </summary>
        public ScoreBoardPopUp()
        {
            // Must run before the AddChild calls below, because it is what creates every label;
            // the label fields are null until it returns.
            this.CenterControls();

            // Added first so the labels and buttons added afterwards are drawn over it.
            var background = new FSprite(Constants.ScoreBoardImage, true);
            this.AddChild(background);

            this.AddChild(this.statsLabel);
            this.AddChild(this.levelLabel);
            this.AddChild(this.pointsLabel);
            this.AddChild(this.pointsCountLabel);

            this.AddChild(this.combosLabel);
            this.AddChild(this.combosCountLabel);

            this.AddChild(this.timeLabel);
            this.AddChild(this.timeCountLabel);

            this.AddChild(this.difficultyLabel);
            this.AddChild(this.difficultyLevelLabel);

            this.AddChild(this.totalScoreLabel);
            this.AddChild(this.totalScoreCountLabel);

            // The invite and share buttons are created only when the publication type is not
            // PublicationTypes.Kongregate; on that build both fields stay null.
            if (Constants.publicationType != PublicationTypes.Kongregate)
            {
	            // Pinned bottom-left: anchorX 0 makes x the button's left edge, one border in from
	            // the screen edge, and anchorY 0 makes y its bottom edge, four borders above the
	            // screen bottom.
	            this.facebookInviteButton = new FButton(Constants.FacebookInviteImage, Constants.FacebookInviteImage, Constants.ButtonClickSound)
		            {
			            x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
			            anchorX = 0f,
			            y = -Futile.screen.halfHeight + (4 * Constants.ScreenBorderForControls),
			            anchorY = 0f
		            };
	            // Both buttons share one handler, which tells them apart by reference.
	            this.facebookInviteButton.SignalRelease += this.HandleButtonRelease;
	            this.AddChild(this.facebookInviteButton);

	            // Mirror of the invite button on the bottom-right: anchorX 1 makes x the button's
	            // right edge, at the same height.
	            this.facebookShareButton = new FButton(Constants.FacebookShareImage, Constants.FacebookShareImage, Constants.ButtonClickSound)
		            {
			            x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
			            anchorX = 1f,
			            y = -Futile.screen.halfHeight + (4 * Constants.ScreenBorderForControls),
			            anchorY = 0f
		            };
	            this.facebookShareButton.SignalRelease += this.HandleButtonRelease;
	            this.AddChild(this.facebookShareButton);
            }
        }

        #endregion

		#region Methods

		/// <summary>
		/// Centers the controls.
		/// </summary>
		private void CenterControls()
		{
			string fontName;
			// Screens of at least 800 units on either side get the medium font and a wider column
			// offset of 150; smaller ones keep the small font and 100. For example, 1280x720
			// qualifies through its width, while 640x480 does not.
			if ((Futile.screen.height >= 800f) || (Futile.screen.width >= 800f))
			{
				fontName = Constants.FontNameMedium;
				this.labelsOffset = 150;
			}
			else
			{
				fontName = Constants.FontNameSmall;
			}

			// Statistics Label
			this.statsLabel = new FLabel(fontName, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.Statistics"))
				{
					y = (Futile.screen.halfHeight - (Constants.ScreenBorderForControls * 4)),
					anchorY = 1f
				};

			// Row spacing is the measured height of the statistics title in the chosen font, so
			// rows scale with the font. The level row sits one separator below heightOffset; the
			// hit points, bonus hits, time bonus and difficulty rows sit 2 to 5 separators below,
			// plus 8 units; the total sits 6 separators below, plus 12. With heightOffset 300 and
			// separator 30, the hit points row is at 232 and the total at 108.
			this.separator = this.statsLabel.textRect.height;
			// The level label below shows PlayingScenario.Id plus one, so Id 0 is displayed as
			// level 1.
			var heightOffset = this.statsLabel.y;

			// Level Label
			this.levelLabel = new FLabel(
				fontName,
				LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.LEVELNumber") + (1 + History.Instance.PlayingScenario.Id))
				{
					y = heightOffset - this.separator,
					anchorY = 1f,
					scale = 0.75f
				};

			// Hit Points Label
			this.pointsLabel = new FLabel(fontName, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.HitPoints"))
					               {
						               x = -this.labelsOffset,
						               y = heightOffset - 8f - (2 * this.separator),
						               anchorX = 0,
						               anchorY = 1f
					               };

			// Hit Points Count Label
			var hitPointsCount = History.Instance.PlayingScenario.Score;
			// Each name label is left-anchored at -labelsOffset and each count is right-anchored
			// at +labelsOffset, giving two columns that span the centre. The count is kept in a
			// local because the total row adds it to bonus hits and time bonus, so 120 + 30 + 15
			// shows 165.
			this.pointsCountLabel = new FLabel(fontName, hitPointsCount.ToString())
				{
					x = this.labelsOffset,
					y = heightOffset - 8f - (2 * this.separator),
					anchorX = 1f,
					anchorY = 1f
				};

			// Bonus Points  Label
			this.combosLabel = new FLabel(fontName, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.BonusHits"))
				{
					x = -this.labelsOffset,
					y = heightOffset - 8f - (3 * this.separator),
					anchorX = 0f,
					anchorY = 1f
				};

			// Bonus Points Count Label
			var bonusPointsCount = History.Instance.PlayingScenario.BonusHits;
			this.combosCountLabel = new FLabel(fontName, bonusPointsCount.ToString())
				{
					x = this.labelsOffset,
					y = heightOffset - 8f - (3 * this.separator),
					anchorX = 1f,
					anchorY = 1f
				};

			// Time Bonus  Label
			this.timeLabel = new FLabel(fontName, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.TimeBonus"))
				{
					x = -this.labelsOffset,
					y = heightOffset - 8f - (4 * this.separator),
					anchorX = 0f,
					anchorY = 1f
				};

			// Time Bonus Count Label
			var timeBonusCount = History.Instance.PlayingScenario.TimeBonus;
			// The difficulty count below shows GameInfo.Instance.DifficultyLevel times 50, so
			// level 2 reads 100. The total row, drawn at scale 1.25, is the sum of the hit point,
			// bonus hit and time bonus counts.
			this.timeCountLabel = new FLabel(fontName, timeBonusCount.ToString())
				{
					x = this.labelsOffset,
					y = heightOffset - 8f - (4 * this.separator),
					anchorX = 1f,
					anchorY = 1f
				};

			// Difficulty Label
			this.difficultyLabel = new FLabel(fontName, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.Difficulty"))
				{
					x = -this.labelsOffset,
					y = heightOffset - 8f - (5 * this.separator),
					anchorX = 0f,
					anchorY = 1f
				};

			// Difficulty Level Count Label
			this.difficultyLevelLabel = new FLabel(fontName, (GameInfo.Instance.DifficultyLevel * 50).ToString())
				{
					x = this.labelsOffset,
					y = heightOffset - 8f - (5 * this.separator),
					anchorX = 1f,
					anchorY = 1f
				};

			// Total Score Label
			this.totalScoreLabel = new FLabel(fontName, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.Total"))
				{
					x = -this.labelsOffset,
					y = heightOffset - 12f - (6 * this.separator),
					anchorX = 0f,
					anchorY = 1f,
					scale = 1.25f
				};

			// Total Score Count Label
			this.totalScoreCountLabel = new FLabel(fontName, (hitPointsCount + bonusPointsCount + timeBonusCount).ToString())
				{
					x = this.labelsOffset,
					y = heightOffset - 12f - (6 * this.separator),
					anchorX = 1f,
					anchorY = 1f,
					scale = 1.25f
				};
		}

		/// <summary>
		/// The handle button release.
		/// </summary>
		/// <param name="button">
		/// The button.
		/// </param>
		private void HandleButtonRelease(FButton button)
        {
            // Stored because the login path is asynchronous: LoginCallback runs later, and
            // HandleButtonPressed reads this field to know which action to perform.
            this.buttonPressed = button;
            // When already logged in the action runs at once; otherwise FB.Login is called with
            // the permission list and the action resumes in LoginCallback.
            if (!FB.IsLoggedIn)
            {
                FB.Login("public_profile,email,user_friends", this.LoginCallback);
            }
            else
            {
                this.HandleButtonPressed();
            }
        }

        /// <summary>
        /// The handle button pressed.
        /// </summary>
        private void HandleButtonPressed()
        {
            // Buttons are matched by reference; any other value in buttonPressed falls through and
            // nothing happens.
            if (this.buttonPressed == this.facebookInviteButton)
            {
                this.EnableBackgroundControls(false);
                // The invite button is hidden after one use so the request cannot be sent again
                // from this popup; nothing in this class shows it again.
                this.facebookInviteButton.isVisible = false;
                // The request message and title come from localized strings, and
                // AppRequestCallback receives the result.
                FB.AppRequest(LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.FbAppRequestMessage"), null, null, null, 50, string.Empty, LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.FbAppRequestTitle"), this.AppRequestCallback);
            }
            else if (this.buttonPressed == this.facebookShareButton)
            {
                this.EnableBackgroundControls(false);
                // The share button follows the same one-use rule.
                this.facebookShareButton.isVisible = false;
                // The feed text is a localized prefix, then the displayed level number, then a
                // localized postfix; with scenario Id 4 the middle part reads 5.
                FB.Feed(
                    string.Empty,
                    "https://play.google.com/store/apps/details?id=com.jalbeto.CartShooter/",
                    LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.FbAppRequestTitle"),
                    LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.FbFeedMessagePrefix") + (1 + History.Instance.PlayingScenario.Id) + LanguageManager.Instance.GetTextValue("Views.ScoreBoardPopUp.FbFeedMessagePostfix"),
                    string.Empty,
                    "http://1.bp.blogspot.com/-uU0REjELAas/VBAv2fvKn5I/AAAAAAAAAEU/XD7XrBonVBw/s320/icono%2Bcart%2Bshooter%2Balta%2Bresolucion%2B32%2Bbits.png",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);
            }
        }

        /// <summary>
        /// The app request callback.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void AppRequestCallback(FBResult result)
        {
            FacebookUtil.Log("FB AppRequestCallback");
            // A null result is ignored without logging.
            if (result != null)
            {
                // The response text is parsed as JSON, and anything that is not a dictionary
                // becomes null through the as-cast and takes the null-response branch.
                var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;

                object obj;
                if (responseObject != null)
                {
                    // The cancelled key is checked before request, so a response holding both
                    // counts as cancelled; a response holding neither logs nothing.
                    if (responseObject.TryGetValue("cancelled", out obj))
                    {
                        FacebookUtil.Log("FB Request cancelled");
                    }
                    else if (responseObject.TryGetValue("request", out obj))
                    {
                        FacebookUtil.Log("FB Request sent");
                    }
                }
                else
                {
                    FacebookUtil.Log("FB Request Response is null");
                }
            }
        }

        /// <summary>
        /// The login callback.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void LoginCallback(FBResult result)
        {
            FacebookUtil.Log("FB LoginCallback");

            // An error is only logged; the outcome is still decided by FB.IsLoggedIn below.
            if (result.Error != null)
            {
                FacebookUtil.Log("FB Error Response in LoginCallback:\n" + result.Error);
            }

            // On success the action remembered in buttonPressed is carried out.
            if (FB.IsLoggedIn)
            {
                this.HandleButtonPressed();
            }
            else
            {
                // On failure both social buttons are disabled, and nothing in this class enables
                // them again.
                this.facebookInviteButton.isEnabled = false;
                this.facebookShareButton.isEnabled = false;
                FacebookUtil.Log("FB Cannot login. Usually no connection available.");
            }

            this.EnableBackgroundControls(true);
        }

        /// <summary>
        /// The enable background controls.
        /// </summary>
        /// <param name="isEnabled">
        /// The is enabled.
        /// </param>
        private void EnableBackgroundControls(bool isEnabled)
        {
        }

		#endregion
	}
}
