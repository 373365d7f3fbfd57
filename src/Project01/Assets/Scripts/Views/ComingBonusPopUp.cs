/*
 * Builds a popup listing up to three bonuses of the playing scenario. For each bonus it adds a
 * name label, a smaller description beneath it, and a 3D object from BonusManager. That object is
 * enlarged 50 times in x and y, turned 180 degrees about Y and placed left of the labels. The
 * objects are kept in scaledUpBonuses, and they stay enlarged until ResetBonuses undoes the scale,
 * parks them, sets their layers to 0 and forgets them.
 */
using System.Collections.Generic;
using System.Linq;
using Project01.Assets.Scripts.Controllers;
using SmartLocalization;
using UnityEngine;
using Math = System.Math;

namespace Project01.Assets.Scripts.Views
{
    using Models;

    /// <summary>
    /// Pop up showing the coming bonuses of a level.
    /// </summary>
    public class ComingBonusPopUp : FutilePage
    {
        #region Constants

        /// <summary>
        /// Scale factor for 3d bonuses.
        /// </summary>
        private const float BonusScaleFactor = 50;

        #endregion // Constants

        #region Properties

        /// <summary>
        /// Bonus counter.
        /// </summary>
        private readonly int bonusCounter;

        #endregion // Properties

        #region Fields

        /// <summary>
        /// Scaled up 3d bonuses.
        /// </summary>
        private readonly List<GameObject> scaledUpBonuses = new List<GameObject>();

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ComingBonusPopUp" /> class.
        /// </summary>
        /// <param name="sceneNumber">The scene number.</param>
        public ComingBonusPopUp(int sceneNumber)
        {
            // 1/5 of screen height.
            float heightPart = Futile.screen.height / 5;
            // Vertical spacing between bonuses.
            float bonusVerticalSpacing = Math.Min(65, heightPart);

            var background = new FSprite(Constants.InactiveBackground);
            AddChild(background);
             
            // Header
            var headerLabel = new FLabel(
                Constants.FontNameSmall,
                LanguageManager.Instance.GetTextValue("Views.ComingBonusPopUp.LevelNumber")
                + sceneNumber
                + LanguageManager.Instance.GetTextValue("Views.ComingBonusPopUp.Bonuses")
                )
                              {
                                  y = Futile.screen.halfHeight - Constants.ScreenBorderForControls * 5,
                                  anchorY = 1
                              };
            AddChild(headerLabel);

            // Header Y position plus the height of the header label.
            float bonusLabelY = headerLabel.y + headerLabel.textRect.height;

            // The list is taken from the lazily built Bonus table. An Id without a table leaves it
            // null, and ToList then throws ArgumentNullException.
            foreach (var bonus in History.Instance.PlayingScenario.Bonus.ToList())
            {
                // Generated tables hold exactly three entries, so this cap only matters for a
                // table assigned through the Bonus setter.
                if (bonusCounter == 3)
                {
                    break;
                }

                // The pre-increment places the first label one spacing below bonusLabelY. Spacing
                // is the smaller of 65 and a fifth of screen height: a 768-high screen gives 65,
                // 130 and 195 below, and a 300-high screen gives steps of 60.
                var bonusNameLabel = new FLabel(Constants.FontNameMedium, BonusManager.Instance.GetBonusName(bonus.Value))
                                     {
                                         anchorX = 0,
                                         x = -Futile.screen.width * .35f,
                                         y = bonusLabelY - bonusVerticalSpacing * ++bonusCounter,
                                         anchorY = 1
                                     };
                AddChild(bonusNameLabel);

                var bonusDescriptionLabel = new FLabel(Constants.FontNameSmall, BonusManager.Instance.GetBonusDescription(bonus.Value))
                {
                    anchorX = 0,
                    x = -Futile.screen.width * .35f,
                    y = bonusNameLabel.y - bonusNameLabel.textRect.height / 1.2f,
                    anchorY = 1
                };
                AddChild(bonusDescriptionLabel);

                // Instantiate 3d bonuses
                var bonusGameObject = BonusManager.Instance.Instantiate(bonus.Value);
                bonusGameObject.transform.localScale = new Vector3(
                    BonusScaleFactor * bonusGameObject.transform.localScale.x,
                    BonusScaleFactor * bonusGameObject.transform.localScale.y,
                    bonusGameObject.transform.localScale.z);
                // Each object sits a little below its name label's top, one label-height left of
                // the description's x.
                var yBonusPos = bonusNameLabel.y - bonusNameLabel.textRect.height / 1.5f;
                bonusGameObject.transform.position = new Vector3(bonusDescriptionLabel.x - bonusNameLabel.textRect.height, yBonusPos);
                bonusGameObject.transform.rotation = Quaternion.Euler(0, 180, 0);

                scaledUpBonuses.Add(bonusGameObject);
            }
        }

        #endregion // Constructor

        #region Methods

        internal void ResetBonuses()
        {
            foreach (var bonus in scaledUpBonuses)
            {
                // Only the object and its direct children get layer 0, because enumerating a
                // Transform yields direct children only.
                bonus.layer = 0;
                foreach (var child in bonus.transform)
                {
                    ((Transform)child).gameObject.layer = 0;
                }

                // Dividing by the same factor undoes the enlargement, provided the scale was not
                // changed in between.
                bonus.transform.localScale = new Vector3(
                    bonus.transform.localScale.x / BonusScaleFactor,
                    bonus.transform.localScale.y / BonusScaleFactor,
                    bonus.transform.localScale.z);

                bonus.transform.position = new Vector3(0, -5f, 0);
                bonus.transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // Clearing makes a second call do nothing.
            scaledUpBonuses.Clear();
        }

        #endregion // Methods
    }
}
