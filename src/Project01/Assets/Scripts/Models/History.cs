/*
 * Keeps the player's campaign progress as a lazily created, serializable singleton that Persist
 * saves and reloads by replacing Instance. A fresh instance marks the first run and builds 30
 * scenarios whose Ids equal their list positions, with only the first enabled. NextScenario and
 * Campaign fill themselves in on first read, while PlayingScenario stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Project01.Assets.Scripts.Models {
    [Serializable]
    public class History {
        //non-persisted properties
        [NonSerialized] internal string LastTrackPreview;

        /// <summary>
        /// Static, so BinaryFormatter skips it; only the instance fields form the saved data.
        /// </summary>
        private static History _instance;
        private List<Scenario> scenarios;
        internal bool IsCampaignSelected;
        private Campaign campaign;
        private Scenario nextScenario;
        private Scenario playingScenario;

        private History() {
            IsFirstRun = true;

            // Ids must match list positions because Persist.SaveStatistics writes back through
            // Scenarios[Id]. Colour counts rise from 3 for Ids 0 to 4, to 4 for Ids 5 to 14, to 5
            // for Ids 15 to 29.
            var s = new List<Scenario>();
            s.Add(new Scenario() {Id = 0, Name = "Eve", IsEnabled = true, TotalColors = 3});
            s.Add(new Scenario() {Id = 1, Name = "Sarah", IsEnabled = false, TotalColors = 3});
            s.Add(new Scenario() {Id = 2, Name = "Olivia", IsEnabled = false, TotalColors = 3});
            s.Add(new Scenario() {Id = 3, Name = "Annabelle", IsEnabled = false, TotalColors = 3});
            s.Add(new Scenario() {Id = 4, Name = "Rebecca", IsEnabled = false, TotalColors = 3});
            s.Add(new Scenario() {Id = 5, Name = "Mabel", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 6, Name = "Linda", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 7, Name = "Lorena", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 8, Name = "Alexandra", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 9, Name = "Martina", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 10, Name = "Destiny", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 11, Name = "Oriana", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 12, Name = "Giselle", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 13, Name = "Zoe", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 14, Name = "Vanity", IsEnabled = false, TotalColors = 4});
            s.Add(new Scenario() {Id = 15, Name = "Jessica", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 16, Name = "Isabella", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 17, Name = "Rose", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 18, Name = "Angelina", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 19, Name = "Cassandra", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 20, Name = "Sonya", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 21, Name = "Meryl", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 22, Name = "Samantha", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 23, Name = "Barbara", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 24, Name = "Michelle", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 25, Name = "Desiree", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 26, Name = "Cheryl", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 27, Name = "Evelyn", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 28, Name = "Noelia", IsEnabled = false, TotalColors = 5});
            s.Add(new Scenario() {Id = 29, Name = "Katrina", IsEnabled = false, TotalColors = 5});

            scenarios = s;
        }

        internal bool IsFirstRun { get; set; }

        /// <summary>
        /// Persist.LoadHistory swaps in a new object through this setter, so a reference cached
        /// before a load keeps pointing at the old one.
        /// </summary>
        internal static History Instance {
            get { return _instance ?? (_instance = new History()); }
            set { _instance = value; }
        }

        internal Campaign Campaign {
            get {
                if (campaign == null) {
                    campaign = new Campaign();
                }

                return campaign;
            }
            set { campaign = value; }
        }

        internal Scenario NextScenario {
            get {
                // Defaults to the first scenario. After a load it is whatever object was saved,
                // and BinaryFormatter keeps it the same object as its list entry when the two were
                // shared.
                return (nextScenario ?? (nextScenario = scenarios[0]));
            }
            set { nextScenario = value; }
        }

        /// <summary>
        /// Never defaulted. Persist.SaveStatistics and the ItemTexture lookups dereference it, so
        /// it must be set before a level is saved or textured.
        /// </summary>
        internal Scenario PlayingScenario {
            get { return playingScenario; }
            set { playingScenario = value; }
        }

        internal List<Scenario> Scenarios { get { return scenarios; } set { scenarios = value; }}

    }
}
