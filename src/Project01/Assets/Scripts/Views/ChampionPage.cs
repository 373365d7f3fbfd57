/*
 * Shows the end-of-game screen: the intro image as background, a header centered at the top, and a
 * game-complete label just below center. The label is scaled to 1.5 over two seconds and back,
 * repeating without limit in ping-pong loops. The page has no buttons or handlers of its own.
 */
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Views
{
    using UnityEngine;
    using SmartLocalization;
    using Controllers;

    /// <summary>
    /// Champion page implementation.
    /// </summary>
    public class ChampionPage : FutilePage
    {
        /// <summary>
        /// Background.
        /// </summary>
        private FSprite background;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChampionPage"/> class.
        /// </summary>
        public ChampionPage()
        {
            background = new FSprite(Constants.IntroImage);
            AddChild(background);

            var header = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.ChampionPage.Header"))
                         {
                             anchorX = 0.5f, anchorY = 1, y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
                         };
            AddChild(header);

            var gameCompleteLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.ChampionPage.GameComplete"))
                              {
                                  anchorX = 0.5f,
                                  anchorY = 0.5f,
                                  y = -Constants.ScreenBorderForControls
                              };
            AddChild(gameCompleteLabel);
            // An iteration count of -1 with PingPong keeps the label growing and shrinking for as
            // long as it exists.
            Go.to(gameCompleteLabel, 2, new TweenConfig().floatProp("scale", 1.5f).setEaseType(EaseType.BackIn).setIterations(-1, LoopType.PingPong));
        }
    }
}
