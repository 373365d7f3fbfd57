/*
 * Holds the player's settings as a lazily created, serializable singleton that Persist stores and
 * reloads. A fresh instance picks graphics detail and screen size from the Futile screen width and
 * sets default volumes, difficulty and rotation speed. Changing DifficultyLevel recomputes the
 * hit, miss and cart targets from Constants.
 */
using System;

namespace Project01.Assets.Scripts.Models {
    [Serializable]
    public class GameInfo {
        private static GameInfo _instance;
        private int difficultyLevel;
        private int rotationalSpeed;

        private GameInfo() {
            // Widths below 600 give level 0, widths above 1024 give level 2, and widths from 600
            // to 1024 inclusive give level 1.
            if (Futile.screen.width < 600) {
                GraphicsDetailLevel = 0;
                ScreenSizeLevel = 0;
            }
            else if (Futile.screen.width > 1024) {
                GraphicsDetailLevel = 2;
                ScreenSizeLevel = 2;
            }
            else {
                GraphicsDetailLevel = 1;
                ScreenSizeLevel = 1;
            }

            MusicVolume = 80;
            AudioVolume = 100;
            // Assigned through the property rather than the field, so the derived totals are
            // filled in as well.
            DifficultyLevel = 1;
            rotationalSpeed = Constants.ShooterRotateSpeed;
        }

        internal int ScreenSizeLevel { get; set; }
        internal int GraphicsDetailLevel { get; set; }
        internal int MusicVolume { get; set; }
        internal int AudioVolume { get; set; }

        internal int DifficultyLevel {
            get { return (difficultyLevel); }
            set {
                difficultyLevel = value;

                // Level 2, for example, adds 20 to TotalHits, subtracts 5 from TotalMisses and
                // subtracts 10 from TotalCartsToReachGoal. Values other than 0 to 2 are stored but
                // leave the totals unchanged.
                switch (value) {
                    case 0:
                    TotalHits = Constants.TotalHits;
                    TotalMisses = Constants.TotalMisses;
                    TotalCartsToReachGoal = Constants.TotalCartsToReachGoal;
                    break;

                    case 1:
                    TotalHits = Constants.TotalHits + 10;
                    TotalMisses = Constants.TotalMisses - 2;
                    TotalCartsToReachGoal = Constants.TotalCartsToReachGoal - 5;
                    break;

                    case 2:
                    TotalHits = Constants.TotalHits + 20;
                    TotalMisses = Constants.TotalMisses - 5;
                    TotalCartsToReachGoal = Constants.TotalCartsToReachGoal - 10;
                    break;
                }
            }
        }

        internal int RotationalSpeed {
            get { return (rotationalSpeed); }
            set { rotationalSpeed = value; }
        }

        internal int TotalHits { get; private set; }
        internal int TotalMisses { get; private set; }
        internal int TotalCartsToReachGoal { get; private set; }

        internal static GameInfo Instance {
            get { return _instance ?? (_instance = new GameInfo()); }
            set { _instance = value; }
        }
    }
}
