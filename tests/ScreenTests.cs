/*
 * Drives the menus the way a player would. `World.Start` builds the Futile and GameStarter
 * objects, and `World.Tap` presses a button by its caption and steps the engine. The asserts then
 * read the captions, label texts and sprite names shown on Futile's stage. Tests that depend on
 * culture set CurrentUICulture before Start and restore it in finally, so later tests run in
 * English. Some tests save options or progress, call `World.Restart`, and check that the values
 * are loaded back from player prefs.
 */
using System.Globalization;
using System.Linq;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Controllers.IO;
using Project01.Assets.Scripts.Models;
using UnityEngine;
using Xunit;

namespace Project01.Tests
{
    /// <summary>The menus, driven by the host's taps.</summary>
    public class ScreenTests : GameTest
    {
        [Fact]
        public void StartSetsUpFutileAndShowsTheTitle()
        {
            // Start sets Futile to medium resources and a centred origin. The camera culls
            // everything but layer 14, where the stage sits. Two atlases, four images and two
            // fonts are loaded, and the intro image shows with one button.
            World.Start();

            Assert.Equal("Medium", Futile.resourceSuffix);
            Assert.Equal(new Vector2(.5f, .5f), Futile.instance.origin);
            Assert.Equal(1 << 14, Futile.instance.camera.cullingMask);
            Assert.Equal(14, Futile.stage.layer);
            Assert.Equal(new[] { "Atlases/FullScreenImagesLow", "Atlases/SmallImages" }, Futile.atlasManager.atlases.OrderBy(a => a));
            Assert.Equal(4, Futile.atlasManager.images.Count);
            Assert.Equal(new[] { "GILLUBCDMedium", "GILLUBCDSmall" }, Futile.atlasManager.fonts.OrderBy(f => f));
            Assert.Equal(new[] { "Intro" }, World.Images());
            Assert.Equal(new[] { "Start" }, World.Captions());
        }

        /// <summary>
        /// German ships, so Help reads "Hilfe". Italian does not, so the captions fall back to
        /// English.
        /// </summary>
        [Theory]
        [InlineData("de", "Hilfe")]
        [InlineData("it", "Help")]
        public void StartTakesTheSystemLanguageOnlyWhenItShips(string systemLanguage, string helpCaption)
        {
            var uiCulture = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo(systemLanguage);
                World.Start();
                // The start caption is read rather than written out because it is localised. The
                // "x" closes the first-run help.
                Futile.Tap(World.Captions().Single());
                World.Tap("x");
            }
            finally
            {
                CultureInfo.CurrentUICulture = uiCulture;
            }

            Assert.Contains(helpCaption, World.Captions());
        }

        [Fact]
        public void TitleLoadsSavedOptionsAndProgressAndStartOpensTheMenuAtTheSavedVolume()
        {
            // Music volume 50 is saved, and IsFirstRun is set false. Start then goes straight to
            // the menu, whose music plays at 0.5.
            GameInfo.Instance.MusicVolume = 50;
            Persist.Instance.SaveConfiguration();
            History.Instance.IsFirstRun = false;
            Persist.Instance.SaveHistory();
            World.Restart();

            World.Start();
            World.Tap("Start");

            Assert.Equal("Run Amok", FSoundManager.currentMusicName);
            Assert.Equal(0.5f, FSoundManager.musicVolume);
            Assert.Equal(new[] { "Campaign", "Scenario", "Options", "Help", "Quit" }, World.Captions());
        }

        [Fact]
        public void HelpShowsFourPagesAndReturnsToTheMenu()
        {
            // A fresh run opens help after Start, with the English help atlas loaded.
            World.Start();
            World.Tap("Start");

            Assert.Contains("Atlases/HelpImagesLowEn", Futile.atlasManager.atlases);
            Assert.Equal("Help1_PC", World.Images().Single());
            World.Tap("More");
            World.Tap("More");
            // "More" is still offered on page 3 and is gone on page 4. Closing help returns to the
            // menu and unloads the help atlas.
            Assert.Contains("More", World.Captions());
            World.Tap("More");
            Assert.Equal("Help4", World.Images().Single());
            Assert.DoesNotContain("More", World.Captions());

            World.Tap("x");
            Assert.Contains("Campaign", World.Captions());
            Assert.DoesNotContain("Atlases/HelpImagesLowEn", Futile.atlasManager.atlases);
        }

        [Fact]
        public void HelpTakesTheSpanishAtlasOnASpanishSystem()
        {
            var uiCulture = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("es");
                World.Start();
                // "Empezar" is the Spanish Start caption, and tapping it opens help in Spanish.
                World.Tap("Empezar");
            }
            finally
            {
                CultureInfo.CurrentUICulture = uiCulture;
            }

            Assert.Contains("Atlases/HelpImagesLowEs", Futile.atlasManager.atlases);
            Assert.Contains("Cómo jugar", World.Texts());
        }

        [Fact]
        public void MainMenuOpensItsPagesAndQuitSavesAndQuits()
        {
            // Each page is opened from the menu and closed with its own button: Menu, ok or x.
            World.StartToMenu();

            World.Tap("Campaign");
            Assert.Contains("Campaign", World.Texts());
            World.Tap("Menu");
            World.Tap("Scenario");
            Assert.Contains("Scenario", World.Texts());
            World.Tap("Menu");
            World.Tap("Options");
            Assert.Contains("Music volume", World.Texts());
            World.Tap("ok");
            World.Tap("Help");
            Assert.Contains("How to play", World.Texts());
            World.Tap("x");
            World.Tap("Quit");

            // Quit stops the music and quits the application. It leaves both the player info and
            // the usage info saved in player prefs.
            Assert.Null(FSoundManager.currentMusicName);
            Assert.True(Application.hasQuit);
            Assert.NotEmpty(PlayerPrefs.GetString(Constants.PlayerInfoFile));
            Assert.NotEmpty(PlayerPrefs.GetString(Constants.UsageInfoFile));
        }

        [Fact]
        public void CampaignPageShowsTheNextScenarioAndPlaysItWithFullLives()
        {
            // Scenario index 3 is shown as "Scenario 4". The campaign page lists its three high
            // scores, its name and its numbered preview image.
            History.Instance.Scenarios[3].IsEnabled = true;
            History.Instance.Scenarios[3].HighScores = new[] { 300, 200, 100 };
            History.Instance.NextScenario = History.Instance.Scenarios[3];
            World.StartToMenu();
            World.Tap("Campaign");

            Assert.Equal(new[] { "Campaign", "High Scores", "300", "200", "100", "Scenario 4", "Annabelle" }, World.Texts());
            Assert.Contains("Images/Track previews/track 4", World.Images());

            // Lives are set to 0 first, to show that Play refills them to Constants.TotalLives.
            // Play also sets campaign mode and opens the coming-bonuses page.
            SceneManager.Instance.Lives = 0;
            World.Tap("Play");
            Assert.True(History.Instance.IsCampaignSelected);
            Assert.Equal(Constants.TotalLives, SceneManager.Instance.Lives);
            Assert.Contains("Level 4 - coming bonuses", World.Texts());
        }

        [Fact]
        public void ScenarioPageBrowsesWithWrapAroundAndHidesPlayWhenLocked()
        {
            World.StartToMenu();
            World.Tap("Scenario");

            // On fresh progress the page starts at scenario 1. "<" wraps to scenario 30, which is
            // locked, so its preview is the locked image and Play is hidden.
            World.Tap("<");
            Assert.Contains("Scenario 30", World.Texts());
            Assert.Contains("Katrina", World.Texts());
            Assert.Contains("Images/Track previews/track 30_locked", World.Images());
            Assert.DoesNotContain("Play", World.Captions());

            // ">" wraps back to scenario 1, which plays with Id 0 outside campaign mode.
            World.Tap(">");
            Assert.Contains("Scenario 1", World.Texts());
            World.Tap("Play");
            Assert.False(History.Instance.IsCampaignSelected);
            Assert.Equal(0, History.Instance.PlayingScenario.Id);
            Assert.Contains("Level 1 - coming bonuses", World.Texts());
        }

        [Fact]
        public void OptionsStepAndWrapAndComeBackAfterARestart()
        {
            World.StartToMenu();
            World.Tap("Options");

            // Rows with the same button captions are picked by index: row 0 is music volume, row 1
            // is listener loudness, row 2 is the third option. Three presses on row 0 wrap the
            // music volume round to 0.
            World.Tap("+", 0);
            World.Tap("+", 0);
            World.Tap("+", 0);
            Assert.Equal(0f, FSoundManager.musicVolume);
            World.Tap("-", 1);
            Assert.Equal(0.9f, Loudness.OfListener, 4);
            for (int i = 0; i < 5; i++)
            {
                World.Tap("+", 2);
            }

            World.Tap(">");
            // Labels on the page run as title, then name and value pairs. Keeping the even indices
            // above 0 therefore keeps only the values.
            Assert.Equal(new[] { "0", "90", "50", "Hard" }, World.Texts().Where((t, i) => i % 2 == 0 && i > 0));
            World.Tap("ok");
            // ok applies the Hard difficulty, so 50 hits are needed.
            Assert.Equal(50, GameInfo.Instance.TotalHits);

            World.Restart();
            World.StartToMenu();
            World.Tap("Options");
            Assert.Equal(new[] { "0", "90", "50", "Hard" }, World.Texts().Where((t, i) => i % 2 == 0 && i > 0));
        }

        [Fact]
        public void ComingBonusesNameTheLevelsBonusesAndOkPutsTheirObjectsBack()
        {
            World.StartToMenu();
            World.Tap("Scenario");
            World.Tap("Play");

            // Scenario 1's coming-bonuses page lists three bonuses, each as a name followed by its
            // description.
            Assert.Equal(
                new[] { "Level 1 - coming bonuses", "Rainbow", "Your next 3 shots hit any colour", "Upside Down", "Turns the view upside down for 10 seconds", "Bomb", "Blows up the carts around your shots" },
                World.Texts());
            var bomb = BonusManager.Instance.Instantiate(BonusTypes.Explosive);
            // The bonus object is shown at scale 50 while the page is open.
            Assert.Equal(50f, bomb.transform.localScale.x);

            // ok sets the object back to scale 1, position (0, -5, 0) and layer 0, then starts the
            // level with "GO!".
            World.Tap("ok");
            Assert.Equal(1f, bomb.transform.localScale.x);
            Assert.Equal(new Vector3(0, -5, 0), bomb.transform.position);
            Assert.Equal(0, bomb.layer);
            Assert.Contains("GO!", World.Texts());
        }

        [Fact]
        public void SocialButtonsAskForALoginAndARefusedLoginDisablesThem()
        {
            // The publication type is set before StartToMenu so that the social set-up runs at
            // start. The user label stays hidden until a login. Tapping the login image leaves the
            // menu in place.
            Constants.publicationType = PublicationTypes.Facebook;
            World.StartToMenu();
            var userLabel = Futile.stage.VisitAll(false).OfType<FLabel>().Single(l => l.text == "Loading...");
            Assert.True(FB.IsInitialized);
            Assert.False(userLabel.isVisible);
            World.Tap(Constants.FacebookLoginImage);
            Assert.Contains("Campaign", World.Captions());

            World.Play(0);
            for (int i = 0; i < GameInfo.Instance.TotalHits; i++)
            {
                SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
            }

            // The level is won by reaching TotalHits, and 3.5 seconds then pass so the end page
            // shows.
            Engine.Run(3.5f);
            // The social buttons are the label-less buttons in the page's last child container.
            // With the login refused, tapping share disables both of them.
            var social = ((FContainer)World.Page.children.Last()).children.OfType<FButton>().Where(b => b.label == null).ToArray();
            Assert.Equal(new[] { Constants.FacebookInviteImage, Constants.FacebookShareImage }, social.Select(b => b.upElementName));
            World.Tap(Constants.FacebookShareImage);
            Assert.All(social, b => Assert.False(b.isEnabled));
        }
    }
}
