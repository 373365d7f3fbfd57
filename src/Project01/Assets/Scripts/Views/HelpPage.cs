/*
 * Shows the how-to-play screens. It loads a Spanish or English help atlas depending on the system
 * language and shows the help images one at a time as the background, under a header. A More
 * button and a close button labeled "x" drive the page. Each More press advances one image and
 * hides More on the last one. Closing, or advancing past the end, unsubscribes both buttons,
 * unloads the atlas and returns to the mode-selection page.
 */
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Views
{
    using UnityEngine;
    using SmartLocalization;

    /// <summary>
    /// Game help page.
    /// </summary>
    public class HelpPage : FutilePage
    {
        /// <summary>
        /// Page background.
        /// </summary>
        private FSprite background;

        /// <summary>
        /// Page title.
        /// </summary>
        private FLabel headerLabel;

        /// <summary>
        /// Next button.
        /// </summary>
        private FButton nextButton;

        /// <summary>
        /// Ok button.
        /// </summary>
        private FButton okButton;

        /// <summary>
        /// Page counter.
        /// </summary>
        private int pageCounter;

        /// <summary>
        /// Help screen atlas name.
        /// </summary>
        private string helpAtlas;

        /// <summary>
        /// Atlas array.
        /// </summary>
        private readonly string[] helpImages = new string[] { Constants.HelpImagePrefix + "1_PC",
                                                              Constants.HelpImagePrefix + "2",
                                                              Constants.HelpImagePrefix + "3",
                                                              Constants.HelpImagePrefix + "4",
                                                             }; 

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpPage"/> class.
        /// </summary>
        public HelpPage()
        {
            // Change atlas depending on language.
            var supportedSystemLanguage = LanguageManager.Instance.GetSupportedSystemLanguage();
            // Only a supported language with code "es" selects Spanish. A null result or any other
            // code falls back to English.
            helpAtlas = supportedSystemLanguage != null && supportedSystemLanguage.languageCode == "es" ? Constants.AtlasHelpSpanishSmall : Constants.AtlasHelpEnglishSmall;
            // The atlas is loaded before the first FSprite below, which looks up its image by
            // name.
            Futile.atlasManager.LoadAtlas(helpAtlas); 

            // pageCounter starts at its default of 0, so the first name in helpImages is shown.
            this.background = new FSprite(helpImages[this.pageCounter]);
            this.AddChild(this.background);

            this.headerLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.HelpPage.HowToPlay"))
                               {
                                   anchorX = .5f,
                                   anchorY = 1,
                                   x = 0,
                                   y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
                               };
            this.AddChild(this.headerLabel);

            this.nextButton = new FButton(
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

            this.nextButton.AddLabel(
                Constants.FontNameMedium,
                LanguageManager.Instance.GetTextValue("Views.HelpPage.More"),
                Color.white);
            this.nextButton.SignalRelease += this.HandleButtonRelease;
            this.AddChild(this.nextButton);

            this.okButton =
                new FButton(
                    Constants.StandardSquaredButton_Normal,
                    Constants.StandardSquaredButton_Down,
                    Constants.StandardSquaredButton_Over,
                    Constants.ButtonClickSound)
                    {
                        x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                        y =
                            -Futile.screen.halfHeight + Constants.ScreenBorderForControls,
                        anchorX = 1f,
                        anchorY = 0f
                    };

            this.okButton.AddLabel(
                Constants.FontNameMedium,
                "x",
                Color.white);
            this.okButton.SignalRelease += this.HandleButtonRelease;
            this.AddChild(this.okButton);
        }

        /// <summary>
        /// Handle button released.
        /// </summary>
        /// <param name="button">Button instance.</param>
        private void HandleButtonRelease(FButton button)
        {
            // Remove current textures and images
            this.RemoveChild(this.headerLabel);
            // Both removals run for either button. The header is never added again, so it appears
            // only with the first image.
            this.RemoveChild(this.background);

            if (button == this.nextButton)
            {
                this.pageCounter++;
                // With four images, presses move the index 0→1→2→3, and reaching 3 hides More.
                if (this.pageCounter == helpImages.Length - 1)
                {
                    // Hide next button on the last page.
                    this.nextButton.isVisible = false;
                }

                // An index equal to the array length means no image is left, so the page closes
                // instead.
                if (this.pageCounter == helpImages.Length)
                {
                    this.ReturnToMainMenu();
                }
                else
                {
                    this.background = new FSprite(helpImages[this.pageCounter]);
                    AddChild(this.background);
                    // The new sprite was added last and would cover the buttons, so it is moved
                    // behind all other children.
                    this.background.MoveToBack();
                }
            }
            else if (button == this.okButton)
            {
                this.ReturnToMainMenu();
            }
        }

        private void ReturnToMainMenu()
        {
            // Both handlers are detached before the atlas is unloaded and the page switches, so
            // this page reacts to no further releases.
            this.okButton.SignalRelease -= this.HandleButtonRelease;
            this.nextButton.SignalRelease -= this.HandleButtonRelease;

            // Unload Help Atlas.
            Futile.atlasManager.UnloadAtlas(helpAtlas);

            Controllers.GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
        }
    }
}
