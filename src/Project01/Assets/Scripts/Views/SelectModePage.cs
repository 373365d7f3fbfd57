/*
 * Runs the main mode-selection menu as a single shared instance created lazily by Instance. Start
 * adds the background and calls CenterControls to create the buttons. Only after that does it wire
 * their SignalRelease handlers and labels, since the button fields are null before CenterControls
 * runs. HandleButtonRelease sends each menu button to its page through GameStarter, or saves
 * progress and quits. The social path chains LoginCallback, OnLoggedIn, an FB.API request,
 * ApiCallback and ShowFacebookData, caching the data in UsageInfo.Instance.FacebookData.
 * EnableBackgroundControls hides the menu buttons while that path is busy.
 */
namespace Project01.Assets.Scripts.Views
{
    using System.Collections;
    using Facebook;
    using Project01.Assets.Scripts.Ads;
    using Project01.Assets.Scripts.Controllers;
    using Project01.Assets.Scripts.Controllers.IO;
    using Project01.Assets.Scripts.Controllers.Utils;
    using Project01.Assets.Scripts.Models;
    using SmartLocalization;
    using UnityEngine;

    public class SelectModePage : FutilePage
    {
        #region Fields

        /// <summary>
        /// The instance.
        /// </summary>
        private static SelectModePage _instance;

        /// <summary>
        /// The background.
        /// </summary>
        private FSprite background;

        /// <summary>
        /// The campaign button.
        /// </summary>
        private FButton campaignButton;
        
        /// <summary>
        /// The scenario button.
        /// </summary>
        private FButton scenarioButton;

        /// <summary>
        /// The options button.
        /// </summary>
        private FButton optionsButton;

        /// <summary>
        /// The help button.
        /// </summary>
        private FButton helpButton;

        /// <summary>
        /// The quit button.
        /// </summary>
        private FButton quitButton;

        /// <summary>
        /// The company button.
        /// </summary>
        private FButton companyButton;

        /// <summary>
        /// The facebook button.
        /// </summary>
        private FButton facebookButton;

        /// <summary>
        /// The welcome label.
        /// </summary>
        private FLabel welcomeLabel;

        /// <summary>
        /// The user label.
        /// </summary>
        private FLabel userLabel;

        /// <summary>
        /// The is first time.
        /// </summary>
        private bool isFirstTime = true;

        /// <summary>
        /// The canvas size.
        /// </summary>
        public Vector2 CanvasSize;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Prevents a default instance of the <see cref="SelectModePage"/> class. 
        /// </summary>
        private SelectModePage()
        {
        }

        #endregion

        #region Public Properties

		/// <summary>
		/// Gets Instance.
		/// </summary>
		public static SelectModePage Instance
		{
			get
			{
				// The first access creates the page and every later access returns the same
				// object, so fields such as isFirstTime keep their values across visits to this
				// menu.
				return _instance ?? (_instance = new SelectModePage());
			}
		}
		#endregion

        #region Public Methods and Operators

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public override void Start()
		{
			// Initialize Background
			this.background = new FSprite(Constants.MainMenuImage, true);
			// The background goes in first so the buttons and labels added later are drawn over
			// it.
			this.AddChild(this.background);

			// Center controls 
			this.CenterControls();

			// Campaign button
			this.campaignButton.SignalRelease += this.HandleButtonRelease;
			// Every menu button shares HandleButtonRelease and carries a localized white caption
			// in the medium font; each block relies on CenterControls having already created its
			// button.
			this.campaignButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.SelectModePage.Campaign"), Color.white);
			this.AddChild(this.campaignButton);

			// Scenario button
			this.scenarioButton.SignalRelease += this.HandleButtonRelease;
			this.scenarioButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.SelectModePage.Scenario"), Color.white);
			this.AddChild(this.scenarioButton);

			// Options button
			this.optionsButton.SignalRelease += this.HandleButtonRelease;
			this.optionsButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.SelectModePage.Options"), Color.white);
			this.AddChild(this.optionsButton);

			// Help button
			this.helpButton.SignalRelease += this.HandleButtonRelease;
			this.helpButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.SelectModePage.Help"), Color.white);
			this.AddChild(this.helpButton);

			// QUIT button
			this.quitButton.SignalRelease += this.HandleButtonRelease;
			this.quitButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.SelectModePage.Quit"), Color.white);
			this.AddChild(this.quitButton);

			// On builds other than PublicationTypes.Kongregate, a small bottom-right label shows
			// the Loading text only on the first Start, because isFirstTime is cleared a few lines
			// later; on later calls it starts empty. The same label is hidden by OnInitComplete
			// and later reused for the user name.
			if (Constants.publicationType != PublicationTypes.Kongregate)
			{
				// User Label
				this.userLabel = new FLabel(
					Constants.FontNameSmall,
					this.isFirstTime ? LanguageManager.Instance.GetTextValue("Views.SelectModePage.Loading") : string.Empty)
					{
						x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
						anchorX = 1f,
						y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
						anchorY = 0f
					};
				this.AddChild(this.userLabel);
			}

			// Company logo button
			this.companyButton.SignalRelease += this.HandleButtonRelease;
			this.AddChild(this.companyButton);

			// Cleared here, after the user label has read it.
			this.isFirstTime = false;

			// Facebook Login
			if (Constants.publicationType != PublicationTypes.Kongregate)
			{
				// The social button sits in the top-right corner and starts the login.
				this.facebookButton = new FButton(Constants.FacebookLoginImage, Constants.FacebookLoginImage, Constants.ButtonClickSound)
					{
						x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
						anchorX = 1f,
						y = Futile.screen.halfHeight - Constants.ScreenBorderForControls,
						anchorY = 1f
					};
				this.facebookButton.SignalRelease += this.HandleButtonRelease;
				this.AddChild(this.facebookButton);

				// FB.Init is called only when FB.IsInitialized is false, passing OnInitComplete.
				// That handler touches userLabel, which exists only on these same non-Kongregate
				// builds.
				if (!FB.IsInitialized)
				{
					FB.Init(this.OnInitComplete, null, null);
				}
			}
		}

		/// <summary>
		/// Centers the controls.
		/// </summary>
		private void CenterControls()
		{
			// Options button
			this.optionsButton = new FButton(
				Constants.BigRectangularButton_Normal,
				Constants.BigRectangularButton_Down,
				Constants.BigRectangularButton_Over,
				Constants.ButtonClickSound);

			// The buttons form a vertical column spaced by a sixth of the screen height, capped at
			// 60, and the options button keeps the default y of 0. On a 720-high screen the slot
			// is 120, so offset is 60 and the buttons sit at 120, 60, 0, -60 and -120; on a
			// 300-high screen offset is 50.
			var heightSlot = Futile.screen.height / 6f;
			var offset = Mathf.Min(60f, heightSlot);

			// Campaign button
			this.campaignButton = new FButton(
				Constants.BigRectangularButton_Normal,
				Constants.BigRectangularButton_Down,
				Constants.BigRectangularButton_Over,
				Constants.ButtonClickSound)
				{
					y = (2 * offset)
				};

			// Scenario button
			this.scenarioButton = new FButton(
				Constants.BigRectangularButton_Normal,
				Constants.BigRectangularButton_Down,
				Constants.BigRectangularButton_Over,
				Constants.ButtonClickSound)
				{
					y = (offset)
				};

			// Help button
			this.helpButton = new FButton(
				Constants.BigRectangularButton_Normal,
				Constants.BigRectangularButton_Down,
				Constants.BigRectangularButton_Over,
				Constants.ButtonClickSound)
				{
					y = (-offset)
				};

			// QUIT button
			this.quitButton = new FButton(
				Constants.BigRectangularButton_Normal,
				Constants.BigRectangularButton_Down,
				Constants.BigRectangularButton_Over,
				Constants.ButtonClickSound)
				{
					y = (-2 * offset)
				};

			// Company logo button
			this.companyButton = new FButton(Constants.CompanyLogoImage, Constants.CompanyLogoImage, Constants.ButtonClickSound)
				{
					x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
					anchorX = 0,
					y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
					anchorY = 0f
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
            // Buttons are matched by reference. Each page button builds a fresh page object and
            // hands it to GameStarter.Instance.SwitchToNewPage.
            if (button == this.campaignButton)
            {
                GameStarter.Instance.SwitchToNewPage(new CampaignPage());
            }
			else if (button == this.scenarioButton)
			{
				GameStarter.Instance.SwitchToNewPage(new ScenarioPage());
			}
            else if (button == this.optionsButton)
            {
                GameStarter.Instance.SwitchToNewPage(new OptionsPage());
            }
            else if (button == this.helpButton)
            {
                GameStarter.Instance.SwitchToNewPage(new HelpPage());
            }
            else if (button == this.facebookButton)
            {
                // Hides the menu and disables this button until LoginCallback answers, so a second
                // login cannot be started meanwhile.
                this.EnableBackgroundControls(false);
                this.facebookButton.isEnabled = false;
                FB.Login("public_profile,email,user_friends", this.LoginCallback);
            }
            else if (button == this.quitButton)
            {
                // Quitting stops the music and saves history and usage info before
                // Application.Quit, so the session's progress is written first; an external page
                // is opened just before quitting.
                FSoundManager.StopMusic();
                Persist.Instance.SaveHistory();
                Persist.Instance.SaveUsageInfo();
                Application.OpenURL("https://www.facebook.com/");
                Application.Quit();
            }
            else if (button == this.companyButton)
            {
                // The company logo takes the same save-and-quit path, differing only in the page
                // it opens.
                FSoundManager.StopMusic();
                Persist.Instance.SaveHistory();
                Persist.Instance.SaveUsageInfo();
                Application.OpenURL("http://jalbeto.blogspot.com.ar/");
                Application.Quit();
            }
        }

        /// <summary>
        /// The enable background controls.
        /// </summary>
        /// <param name="isEnabled">
        /// The is enabled.
        /// </param>
        private void EnableBackgroundControls(bool isEnabled)
        {
            // Only the visibility of the five menu buttons changes; the company logo and the
            // labels are left as they are.
            this.campaignButton.isVisible = isEnabled;
			this.scenarioButton.isVisible = isEnabled;
            this.optionsButton.isVisible = isEnabled;
            this.helpButton.isVisible = isEnabled;
            this.quitButton.isVisible = isEnabled;
        }
        
        /// <summary>
        /// The awake.
        /// </summary>
        private void Awake()
        {
            // Hands the ForceSeeBackgroundControls coroutine to a new Task, so the menu is made
            // visible after a delay even if no callback arrives.
            new Task(this.ForceSeeBackgroundControls(), true);
        }

        /// <summary>
        /// The on init complete.
        /// </summary>
        private void OnInitComplete()
        {
            FacebookUtil.Log("FB OnInitComplete");
            // When OnInitComplete runs, the menu is shown again and the user label, which held the
            // Loading text, is hidden.
            this.EnableBackgroundControls(true);
            this.userLabel.isVisible = false;
        }
        
        /// <summary>
        /// The on hide unity.
        /// </summary>
        /// <param name="isGameShown">
        /// The is game shown.
        /// </param>
        private void OnHideUnity(bool isGameShown)
        {
            FacebookUtil.Log("FB OnHideUnity");
            // Game time is frozen with timeScale 0 while the game is not shown, and set back to
            // normal speed 1 when it is.
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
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

            // An error is only logged; FB.IsLoggedIn alone decides between the logged-in path and
            // the retry state below.
            if (result.Error != null)
            {
                FacebookUtil.Log("FB Error Response in LoginCallback:\n" + result.Error);
            }

            if (FB.IsLoggedIn)
            {
                this.OnLoggedIn();
            }
            else
            {
                // On failure the menu comes back and the social button is enabled again so the
                // player can retry.
                this.EnableBackgroundControls(true);
                this.facebookButton.isEnabled = true;
            }
        }
        
        /// <summary>
        /// The on logged in.
        /// </summary>
        private void OnLoggedIn()
        {
            FacebookUtil.Log("FB Logged in. ID: " + FB.UserId);
            this.EnableBackgroundControls(true);

            // Once logged in, the social button is unsubscribed and removed, so it cannot start
            // another login.
            this.facebookButton.SignalRelease -= this.HandleButtonRelease;
            this.RemoveChild(this.facebookButton);

            // The request path asks for id, first name and up to 25 friends with their first name
            // and id; ApiCallback receives the reply.
            FB.API("/me?fields=id,first_name,friends.limit(25).fields(first_name,id)", HttpMethod.GET, this.ApiCallback);
        }

        /// <summary>
        /// The show facebook data.
        /// </summary>
        private void ShowFacebookData()
        {
            var facebookData = UsageInfo.Instance.FacebookData;

            // Shows the cached username, falling back to FB.UserId when no data or no username has
            // been stored.
            this.userLabel.text = facebookData == null || facebookData.Username == null ? FB.UserId : facebookData.Username;
            this.userLabel.isVisible = true;
            
            // The welcome line is right-aligned at the same bottom-right corner and lifted by the
            // user label's text height, so it sits directly above that label.
            this.welcomeLabel = new FLabel(
                Constants.FontNameSmall,
                LanguageManager.Instance.GetTextValue("Views.SelectModePage.Welcome"))
                {
                    x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                    anchorX = 1f,
                    y = -Futile.screen.halfHeight + Constants.ScreenBorderForControls + this.userLabel.textRect.height,
                    anchorY = 0f
                };
            this.AddChild(this.welcomeLabel);
            this.welcomeLabel.isVisible = true;
        }

        /// <summary>
        /// The api callback.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void ApiCallback(FBResult result)
        {
            FacebookUtil.Log("FB ApiCallback");
            // On error the identical request is sent again at once, with no delay or retry count,
            // and this call returns.
            if (result.Error != null)
            {
                Debug.LogError(result.Error);

                // Let's just try again
                FB.API("/me?fields=id,first_name,friends.limit(25).fields(first_name,id)", HttpMethod.GET, this.ApiCallback);
                return;
            }

            // The profile is always parsed but is used only when no FacebookData is cached yet; an
            // existing cached entry keeps its earlier username and friends.
            var profile = FacebookUtil.DeserializeJSONProfile(result.Text);
			var facebookData = UsageInfo.Instance.FacebookData;
			if (facebookData == null)
			{
	            facebookData = new FacebookData()
		                    {
			                    Profile = profile, 
								Friends = FacebookUtil.DeserializeJSONFriends(result.Text)
		                    };
	            // Username is taken from the profile's first_name entry.
	            facebookData.Username = facebookData.Profile["first_name"];
			}

            // Some basic debugging operations
            Debug.Log("First Name: " + facebookData.Username);
            // Every friend in the stored list is logged.
            foreach (var friend in facebookData.Friends)
            {
                Debug.Log("Friend: " + friend);
            }

            // Written to UsageInfo before ShowFacebookData runs, because that method reads the
            // data from there.
            UsageInfo.Instance.FacebookData = facebookData;
            this.ShowFacebookData();
        }
        
        /// <summary>
        /// The force see background controls.
        /// </summary>
        /// <returns>
        /// The object itself.
        /// </returns>
        private IEnumerator ForceSeeBackgroundControls()
        {
            // WaitForSeconds counts scaled time, so while OnHideUnity holds timeScale at 0 the
            // delay does not elapse.
            yield return new WaitForSeconds(3f);
            this.EnableBackgroundControls(true);
        }

        /// <summary>
        /// The set fullscreen mode.
        /// </summary>
        /// <param name="isFullScreenModeOn">
        /// The is full screen mode on.
        /// </param>
        private void SetFullscreenMode(bool isFullScreenModeOn)
        {
            // Fullscreen uses the monitor's current resolution; windowed mode uses CanvasSize
            // truncated to whole pixels, so 800.7 by 600.2 becomes 800 by 600.
            if (isFullScreenModeOn)
            {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }
            else
            {
                Screen.SetResolution((int)this.CanvasSize.x, (int)this.CanvasSize.y, false);
            }
        }

		#endregion
	}
}
