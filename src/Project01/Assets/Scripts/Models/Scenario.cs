/*
 * Holds one scenario's data: its identity, color count, enable and completion flags, the current
 * run's score parts and a top-three score table. The bonus table is not serialized. The Bonus
 * getter rebuilds it on first read from a fixed switch on Id. The high-score array is also created
 * on first read, as three zeros. IsNewHighScore adds Score, BonusHits and TimeBonus into one
 * total, ranks it into that array in place, and hands the array to the scenario History marks as
 * playing. Assigning 0 to the falling-object counter also clears Cart's static counter.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Project01.Assets.Scripts.Controllers;

#endregion

namespace Project01.Assets.Scripts.Models
{
    /// <summary>
    ///     Scenario representation.
    ///     Defines objects limit.
    /// </summary>
    [Serializable]
    public class Scenario
    {
        #region Constructor

        #endregion

        #region Properties

        /// <summary>
        /// Scenario identifier.
        /// </summary>
        internal int Id { get; set; }

        /// <summary>
        /// Scenario name.
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// Total colors for this scenario.
        /// </summary>
        internal int TotalColors { get; set; }

        /// <summary>
        /// Is enabled for selection.
        /// </summary>
        internal bool IsEnabled { get; set; }

        /// <summary>
        /// Is completed.
        /// </summary>
        internal bool IsCompleted { get; set; }

        /// <summary>
        /// Score.
        /// </summary>
        internal int Score { get; set; }

        /// <summary>
        /// Bonus hits.
        /// </summary>
        internal int BonusHits { get; set; }

        /// <summary>
        /// Time bonus.
        /// </summary>
        internal int TimeBonus { get; set; }

        /// <summary>
        /// Offset to skip objects indexes from applying bonuses.
        /// </summary>
        internal int BonusOffset { get; set; }

        #region Bonuses

        /// <summary>
        /// Bonus dictionary.
        /// </summary>
        [NonSerialized]
        private Dictionary<int, BonusTypes> bonus;

        /// <summary>
        /// Gets or sets the bonus.
        /// </summary>
        /// <value>
        /// The bonus.
        /// </value>
        internal Dictionary<int, BonusTypes> Bonus
        {
            // Reads are built lazily. When the backing field is null, GenerateBonuses runs and its
            // result is stored. The table is therefore built once per instance and, because the
            // field is [NonSerialized], rebuilt from Id after deserialization.
            get
            {
                // For an Id with no table, GenerateBonuses returns null. Null is then stored and
                // returned, and the next read tries to build again, so callers must be ready for a
                // null table.
                return this.bonus ?? (this.bonus = this.GenerateBonuses());
            }

            // Assigning replaces the generated table. Assigning null makes the next read rebuild
            // the default table for the current Id. Changing Id later does not refresh a table
            // that is already cached.
            set
            {
                this.bonus = value;
            }
        }

        /// <summary>
        /// Generates the bonuses.
        /// </summary>
        private Dictionary<int, BonusTypes> GenerateBonuses()
        {
            // Each Id from 0 to 29 has its own literal table of three entries. The table is built
            // fresh on every call, so edits to a returned dictionary never reach later calls. Even
            // Ids use keys 25, 50 and 75, and odd Ids use 30, 60 and 85. Keys inside one table
            // must stay distinct: a collection initializer calls Add, so a repeated key throws
            // ArgumentException when that case runs.
            switch (this.Id)
            {
                // Id 0, which CampaignPage shows as scenario 1, uses the even-Id keys 25, 50 and
                // 75.
                case 0:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Multicolor
                               },
                               {
                                   50, BonusTypes.UpsideDown
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                // Id 1 shows the odd-Id pattern, with keys shifted to 30, 60 and 85.
                case 1:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Explosive
                               },
                               {
                                   60, BonusTypes.FreezeShooter
                               },
                               {
                                   85, BonusTypes.Multicolor
                               }
                           };
                case 2:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.SlowObjects
                               },
                               {
                                   50, BonusTypes.UpsideDown
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                case 3:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Explosive
                               },
                               {
                                   60, BonusTypes.InvisibleObjects
                               },
                               {
                                   85, BonusTypes.Multicolor
                               }
                           };
                case 4:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.FreezeObjects
                               },
                               {
                                   50, BonusTypes.FreezeShooter
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                case 5:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Multicolor
                               },
                               {
                                   60, BonusTypes.UpsideDown
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                case 6:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Explosive
                               },
                               {
                                   50, BonusTypes.FreezeShooter
                               },
                               {
                                   75, BonusTypes.Multicolor
                               }
                           };
                case 7:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.SlowObjects
                               },
                               {
                                   60, BonusTypes.Blur
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                case 8:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Nuclear
                               },
                               {
                                   50, BonusTypes.InvisibleObjects
                               },
                               {
                                   75, BonusTypes.Multicolor
                               }
                           };
                case 9:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.FreezeObjects
                               },
                               {
                                   60, BonusTypes.NightVision
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                // Id 10 has the same entries as Id 0. The tables from Id 10 on are not all copies
                // of the first ten, though (Id 12 ends with Nuclear where Id 2 has Explosive), so
                // each case has to be read on its own.
                case 10:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Multicolor
                               },
                               {
                                   50, BonusTypes.UpsideDown
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                case 11:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Explosive
                               },
                               {
                                   60, BonusTypes.FreezeShooter
                               },
                               {
                                   85, BonusTypes.Multicolor
                               }
                           };
                case 12:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.SlowObjects
                               },
                               {
                                   50, BonusTypes.Blur
                               },
                               {
                                   75, BonusTypes.Nuclear
                               }
                           };
                case 13:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Explosive
                               },
                               {
                                   60, BonusTypes.InvisibleObjects
                               },
                               {
                                   85, BonusTypes.Multicolor
                               }
                           };
                case 14:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.FreezeObjects
                               },
                               {
                                   50, BonusTypes.Pulse
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                case 15:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Multicolor
                               },
                               {
                                   60, BonusTypes.UpsideDown
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                case 16:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Explosive
                               },
                               {
                                   50, BonusTypes.FreezeShooter
                               },
                               {
                                   75, BonusTypes.Multicolor
                               }
                           };
                case 17:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.SlowObjects
                               },
                               {
                                   60, BonusTypes.Blur
                               },
                               {
                                   85, BonusTypes.Nuclear
                               }
                           };
                case 18:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Explosive
                               },
                               {
                                   50, BonusTypes.InvisibleObjects
                               },
                               {
                                   75, BonusTypes.Multicolor
                               }
                           };
                case 19:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.FreezeObjects
                               },
                               {
                                   60, BonusTypes.NightVision
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                // Ids 20 to 29 repeat the tables of Ids 10 to 19 entry for entry. Editing only one
                // copy makes the two ranges differ.
                case 20:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Multicolor
                               },
                               {
                                   50, BonusTypes.UpsideDown
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                case 21:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Explosive
                               },
                               {
                                   60, BonusTypes.FreezeShooter
                               },
                               {
                                   85, BonusTypes.Multicolor
                               }
                           };
                case 22:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.SlowObjects
                               },
                               {
                                   50, BonusTypes.Blur
                               },
                               {
                                   75, BonusTypes.Nuclear
                               }
                           };
                case 23:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Explosive
                               },
                               {
                                   60, BonusTypes.InvisibleObjects
                               },
                               {
                                    85, BonusTypes.Multicolor
                               }
                           };
                case 24:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.FreezeObjects
                               },
                               {
                                   50, BonusTypes.Pulse 
                               },
                               {
                                   75, BonusTypes.Explosive
                               }
                           };
                case 25:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.Multicolor
                               },
                               {
                                   60, BonusTypes.UpsideDown
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                case 26:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Explosive
                               },
                               {
                                   50, BonusTypes.FreezeShooter
                               },
                               {
                                   75, BonusTypes.Multicolor
                               }
                           };
                case 27:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.SlowObjects
                               },
                               {
                                   60, BonusTypes.Blur
                               },
                               {
                                   85, BonusTypes.Nuclear
                               }
                           };
                case 28:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   25, BonusTypes.Explosive
                               },
                               {
                                   50, BonusTypes.InvisibleObjects
                               },
                               {
                                   75, BonusTypes.Multicolor
                               }
                           };
                case 29:
                    return new Dictionary<int, BonusTypes>()
                           {
                               {
                                   30, BonusTypes.FreezeObjects
                               },
                               {
                                   60, BonusTypes.NightVision
                               },
                               {
                                   85, BonusTypes.Explosive
                               }
                           };
                // Any other Id, negatives included, gets no table. ComingBonusPopUp calls ToList
                // on this table, so it needs an Id from 0 to 29.
                default:
                    return null;
            }
        }
        #endregion // Bonuses


        /// <summary>
        /// Object counter for this scenario.
        /// </summary>
        private int fallingObjectsCounter;

        /// <summary>
        /// Faling objects counter.
        /// </summary>
        internal int FallingObjectsCounter
        {
            get
            {
                return this.fallingObjectsCounter;
            }

            set
            {
                this.fallingObjectsCounter = value;
                // Reset cart counter
                if (value == 0)
                {
                    // Any assignment of exactly 0 also clears the static Cart.CartCounter, whether
                    // it is a reset or a count lowered to 0. That counter is not kept per
                    // scenario. Other values, negatives included, leave it unchanged.
                    Cart.CartCounter = 0;
                }
            }
        }

        /// <summary>
        /// High scores.
        /// </summary>
        private int[] highScores;

        /// <summary>
        /// High scores.
        /// </summary>
        internal int[] HighScores
        {
            get
            {
                // The first read creates three zeros. A fresh scenario therefore ranks any
                // positive total in first place, while a total of 0 never ranks, because
                // IsNewHighScore compares with strict greater-than.
                return this.highScores ?? (this.highScores = new[]
                                         {
                                             0, 0, 0
                                         });
            }

            // Any array is accepted, and null makes the next read recreate three zeros.
            // IsNewHighScore touches positions 0 to 2 only, so an array shorter than three makes
            // it throw IndexOutOfRangeException on every path, and entries past index 2 are never
            // read or written.
            set { this.highScores = value; }
        }

        #endregion // Peroperties

        #region Methods

        /// <summary>
        /// Check if a new high score has been achieved for this scenario.
        /// </summary>
        /// <returns>
        /// > 0 if a new high score has been achieved. defined as the position number [1,3].
        /// 0 if the player did not achieve a high score.
        /// </returns>
        internal int IsNewHighScore()
        {
            // Starts at 0, the "no place" result. Each branch below sets the 1-based place it
            // filled, so isHighScore is true exactly when this ends nonzero.
            int highScoreIndex = 0;
            // Flag to know if a new high score has been generated.
            bool isHighScore = false;
            // Define valuation.
            int playerScore = this.Score + this.BonusHits + this.TimeBonus;

            // Search for the first place.
            if (playerScore > this.HighScores[0])
            {
                // The condition above read through the HighScores getter, so the backing array
                // exists here and the field can be written directly. Entries shift from the bottom
                // up so nothing is overwritten before it is copied, and the old third place is
                // dropped. Example: [100, 80, 50] with a total of 120 becomes [120, 100, 80] and
                // returns 1.
                this.highScores[2] = this.highScores[1];
                this.highScores[1] = this.highScores[0];
                this.highScores[0] = playerScore;
                isHighScore = true;
                highScoreIndex = 1;
            }
            else 
            {
                // Search for the second place.
                if (playerScore > this.HighScores[1])
                {
                    // Only the old second place moves down. Example: [100, 80, 50] with a total of
                    // 90 becomes [100, 90, 80] and returns 2. A total of exactly 80 fails this
                    // strict test and falls through to third place, giving [100, 80, 80] and 3.
                    this.highScores[2] = this.highScores[1];
                    this.highScores[1] = playerScore;
                    isHighScore = true;
                    highScoreIndex = 2;
                }
                else
                {
                    // Search for the third place.
                    if (playerScore > this.HighScores[2])
                    {
                        // Third place overwrites the lowest entry without shifting, and a total
                        // not above it leaves the array unchanged with 0 returned. Because the
                        // array changes in place, a second call for the same run ranks the total
                        // again: [100, 90, 80] from a total of 90, then 90 again, gives [100, 90,
                        // 90] and returns 3.
                        this.highScores[2] = playerScore;
                        isHighScore = true;
                        highScoreIndex = 3;
                    }
                }
            }

            // Save high scores.
            if (isHighScore)
            {
                // This hands over the same array reference, not a copy. The two scenarios then
                // share one array, and later in-place changes show in both.
                History.Instance.PlayingScenario.HighScores = this.highScores;
            }

            return highScoreIndex;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only identity, color count and the two flags are printed, one per line. Score,
            // BonusHits, TimeBonus, BonusOffset, the falling-object counter and the bonus table
            // are left out.
            var sb = new StringBuilder();
            sb.AppendLine("Id " + this.Id);
            sb.AppendLine("Name " + this.Name);
            sb.AppendLine("TotalColors " + this.TotalColors);
            sb.AppendLine("IsEnabled " + this.IsEnabled);
            sb.AppendLine("IsCompleted " + this.IsCompleted);
            sb.AppendLine("High Scores: ");
            // This reads through the getter, so a scenario with no scores yet prints 0 0 0 and
            // keeps that new array. Each score is followed by a space, leaving a trailing space
            // and no final newline.
            foreach (int score in this.HighScores)
            {
                sb.Append(score + " ");
            }

            return sb.ToString();
        }

        #endregion // Methods
    }
}
