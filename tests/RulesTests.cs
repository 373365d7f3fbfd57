/*
 * Pins the game rules kept in the singletons `GameInfo`, `History`, `SceneManager` and
 * `BonusManager`, and in the factories. They cover difficulty limits, high-score ranking, time
 * bonus, lives, bonus scheduling, colour choice, track and light prefabs, saved progress and music
 * order. Tests that need a running level go through `World.Play`, which composes a level and walks
 * the menus. The others set singleton fields directly and call a single method. `GameTest` resets
 * the singletons before each test, so values written here do not carry into the next one.
 */
using System;
using System.Linq;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Controllers.IO;
using Project01.Assets.Scripts.Models;
using Project01.Assets.Scripts.Models.Factories;
using UnityEngine;
using Xunit;

namespace Project01.Tests
{
    /// <summary>The rules that the game rests on, and its saved progress.</summary>
    public class RulesTests : GameTest
    {
        /// <summary>
        /// Each difficulty fixes three limits that GameInfo reports: hits needed, misses allowed
        /// and carts reaching the goal. For example, difficulty 2 gives 50, 5 and 5.
        /// </summary>
        [Theory]
        [InlineData(0, 30, 10, 15)]
        [InlineData(1, 40, 8, 10)]
        [InlineData(2, 50, 5, 5)]
        public void DifficultySetsTheLimits(int difficulty, int hits, int misses, int carts)
        {
            GameInfo.Instance.DifficultyLevel = difficulty;

            Assert.Equal(new[] { hits, misses, carts }, new[] { GameInfo.Instance.TotalHits, GameInfo.Instance.TotalMisses, GameInfo.Instance.TotalCartsToReachGoal });
        }

        [Theory]
        [InlineData(350, 1, new[] { 350, 300, 200 })]
        [InlineData(250, 2, new[] { 300, 250, 200 })]
        [InlineData(150, 3, new[] { 300, 200, 150 })]
        [InlineData(50, 0, new[] { 300, 200, 100 })]
        public void HighScoresRankTheScoreBonusHitsAndTimeBonus(int total, int rank, int[] highScores)
        {
            // The total ranked is Score + BonusHits + TimeBonus, here (total - 30) + 25 + 5 =
            // total. IsNewHighScore returns the 1-based place, or 0 when the total makes no place.
            // It inserts the total and drops the lowest: 250 against 300, 200, 100 takes place 2
            // and leaves 300, 250, 200.
            var scenario = History.Instance.Scenarios[0];
            History.Instance.PlayingScenario = scenario;
            scenario.HighScores = new[] { 300, 200, 100 };
            scenario.Score = total - 30;
            scenario.BonusHits = 25;
            scenario.TimeBonus = 5;

            Assert.Equal(rank, scenario.IsNewHighScore());
            // Reading the table through PlayingScenario checks that the insert lands on the
            // scenario being played.
            Assert.Equal(highScores, History.Instance.PlayingScenario.HighScores);
        }

        /// <summary>
        /// Two minutes are 120 seconds, so 45 taken leaves 75. With 150 taken the result is 0
        /// rather than -30, so the bonus stops at zero.
        /// </summary>
        [Theory]
        [InlineData(45, 75)]
        [InlineData(150, 0)]
        public void TimeBonusIsTheTimeLeftOfTwoMinutes(int secondsTaken, int timeBonus)
        {
            World.Play(0);
            // StartTime is a non-public instance property. It is set by reflection to move the
            // level's start back by secondsTaken.
            typeof(SceneManager).GetProperty("StartTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(SceneManager.Instance, DateTime.Now.AddSeconds(-secondsTaken));

            // Scoring TotalHits same-colour hits reaches the goal. That is when the time bonus is
            // written to the playing scenario.
            for (int i = 0; i < GameInfo.Instance.TotalHits; i++)
            {
                SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
            }

            Assert.Equal(timeBonus, History.Instance.PlayingScenario.TimeBonus);
        }

        [Fact]
        public void LivesAreCappedAndOnlyALossBelowZeroEndsTheGame()
        {
            World.Play(0);

            // AddLife takes the lives to 2, and each life shows as one "heart" sprite.
            BonusManager.Instance.Execute(BonusTypes.AddLife);
            Assert.Equal(2, SceneManager.Instance.Lives);
            Assert.Equal(2, World.Images().Count(i => i == "heart"));
            // Losing down to 0 lives does not end the game. Game Over appears only on the second
            // pair of losses, after a life was added back and the misses cleared.
            SceneManager.Instance.LoseLife("1");
            SceneManager.Instance.LoseLife("2");
            Assert.Equal(0, SceneManager.Instance.Lives);
            Assert.DoesNotContain("Game Over", World.Texts());
            BonusManager.Instance.Execute(BonusTypes.AddLife);
            Assert.Equal(1, World.Images().Count(i => i == "heart"));

            // One miss, then ClearMisses, brings the misses counter back to 0.
            SceneManager.Instance.AddMiss();
            BonusManager.Instance.Execute(BonusTypes.ClearMisses);
            Assert.Equal(0, SceneManager.Instance.Misses);
            SceneManager.Instance.LoseLife("3");
            SceneManager.Instance.LoseLife("4");
            Assert.Contains("Game Over", World.Texts());
        }

        /// <summary>
        /// Sets the scenario's falling-object counter and the lives. It then asks the factory for
        /// the next falling object's prefab, under a throwaway generator transform. A prefab
        /// without a Bonus component counts as None.
        /// </summary>
        private static BonusTypes NextObject(int counter, int lives)
        {
            History.Instance.PlayingScenario.FallingObjectsCounter = counter;
            SceneManager.Instance.Lives = lives;
            var launched = FallingObjectFactory.GetFallingObject().GetFallingObjectPrefab(new GameObject("Generator").transform);
            var bonus = launched.GetComponent<Bonus>();
            return bonus == null ? BonusTypes.None : bonus.BonusType;
        }

        [Fact]
        public void BonusScheduleFollowsTheScenarioThenTheLivesLeft()
        {
            // The calls below run in order and share state. Scenario 1 gives FreezeShooter at
            // count 60 but not at 61. At count 45, one life left gives nothing, while zero lives
            // give AddLife once, then ClearMisses once, then nothing. Those once-only flags are
            // the statics World.Restart clears.
            Level.Compose();
            History.Instance.PlayingScenario = History.Instance.Scenarios[1];

            Assert.Equal(BonusTypes.FreezeShooter, NextObject(60, 2));
            Assert.Equal(BonusTypes.None, NextObject(61, 2));
            Assert.Equal(BonusTypes.None, NextObject(45, 1));
            Assert.Equal(BonusTypes.AddLife, NextObject(45, 0));
            Assert.Equal(BonusTypes.ClearMisses, NextObject(45, 0));
            Assert.Equal(BonusTypes.None, NextObject(45, 0));
            // At count 55, DeleteFirstObjects comes with one life left, while the next call, with
            // zero lives, gives None.
            Assert.Equal(BonusTypes.DeleteFirstObjects, NextObject(55, 1));
            Assert.Equal(BonusTypes.None, NextObject(55, 0));
        }

        [Fact]
        public void ColoursComeFromTheScenariosColoursAndNoMoreThanTheTextures()
        {
            // With the colour cap at 4, fifty draws all fall in ids 0 to 3. Raising the cap to 6
            // throws.
            History.Instance.PlayingScenario = History.Instance.Scenarios[5];
            ColorAssigner.MaxColorsToUse = 4;

            Assert.All(Enumerable.Range(0, 50), i => Assert.InRange(ColorAssigner.GetRandomBallColor().Id, 0, 3));
            Assert.Throws<Exception>(() => ColorAssigner.MaxColorsToUse = 6);
        }

        /// <summary>
        /// Each case pairs a track number with the prefab clone name it gets and its child names,
        /// compared in order. Tracks 3 and 12 take their own "_B" prefabs with no children. Track
        /// 16 takes 001 with a tree, 22 takes 007 with obstructor 7, and 30 takes 015 with
        /// obstructor 15 and a tree.
        /// </summary>
        [Theory]
        [InlineData(3, "Pista 003_B", new string[0])]
        [InlineData(12, "Pista 012_B", new string[0])]
        [InlineData(16, "Pista 001_B", new[] { "Tree 1(Clone)" })]
        [InlineData(22, "Pista 007_B", new[] { "Obstructor 7(Clone)" })]
        [InlineData(30, "Pista 015_B", new[] { "Obstructor 15(Clone)", "Tree 1(Clone)" })]
        public void TracksAbove15AreReversedWithObstructorAndTree(int trackNumber, string name, string[] extras)
        {
            Level.Compose();
            History.Instance.PlayingScenario = History.Instance.Scenarios[trackNumber - 1];

            var track = TrackFactory.GetTrack(trackNumber).GetTrackPrefab();

            Assert.Equal(name + "(Clone)", track.name);
            Assert.Equal(extras, track.transform.Cast<Transform>().Select(t => t.name));
        }

        /// <summary>
        /// At detail level 2 the prefab name is "LightsSystem2" followed by a type chosen from the
        /// track number. For example, track 5 gets White with 4 lights and track 11 gets Sunrise
        /// with 8. Lights are counted among all children.
        /// </summary>
        [Theory]
        [InlineData(5, "White", 4)]
        [InlineData(10, "FullMoon", 7)]
        [InlineData(11, "Sunrise", 8)]
        [InlineData(20, "NightCloud", 7)]
        [InlineData(21, "Noon", 8)]
        [InlineData(30, "Sunset", 8)]
        public void LightsAreBuiltByTrackGroupOnMediumAndHighDetail(int trackNumber, string lightType, int lights)
        {
            GameInfo.Instance.GraphicsDetailLevel = 2;

            var system = SceneFactory.GetLights(trackNumber).GetLightsPrefab();

            Assert.Equal("LightsSystem2" + lightType, system.name);
            Assert.Equal(lights, system.GetComponentsInChildren<Light>().Length);
        }

        [Fact]
        public void LowDetailTakesTheLightsPrefab()
        {
            // At detail level 0, track 12 gets the single low-detail prefab instead of a group's
            // lights system.
            GameInfo.Instance.GraphicsDetailLevel = 0;

            Assert.Equal("LightSystem Low(Clone)", SceneFactory.GetLights(12).GetLightsPrefab().name);
        }

        [Fact]
        public void BonusManagerKeepsOneObjectATypeAndReplacesADestroyedOne()
        {
            // Start is needed so that Futile exists to parent the bonus object. While the first
            // object lives, GetBonusPrefab returns that same cached object. After Destroy,
            // Instantiate makes a new clone, parented to Futile's transform, on layer 14.
            World.Start();
            var first = BonusManager.Instance.Instantiate(BonusTypes.Nuclear);
            Assert.Same(first, BonusManager.Instance.GetBonusPrefab(BonusTypes.Nuclear));

            UnityEngine.Object.Destroy(first);
            var second = BonusManager.Instance.Instantiate(BonusTypes.Nuclear);

            Assert.NotSame(first, second);
            Assert.Equal("Bonus_nuclear(Clone)", second.name);
            Assert.Same(Futile.instance.transform, second.transform.parent);
            Assert.Equal(14, second.layer);
        }

        [Fact]
        public void ProgressOptionsAndUsageInfoComeBackAfterARestart()
        {
            // Three records are saved into player prefs. World.Restart drops the singletons but
            // keeps the prefs, so the loads rebuild them. Difficulty 2 comes back as 5 allowed
            // misses, AudioVolume 50 as listener loudness 0.5, and NextScenario by its Id.
            History.Instance.IsFirstRun = false;
            History.Instance.Scenarios[4].IsCompleted = true;
            History.Instance.Scenarios[4].HighScores = new[] { 9, 8, 7 };
            History.Instance.NextScenario = History.Instance.Scenarios[5];
            GameInfo.Instance.AudioVolume = 50;
            GameInfo.Instance.DifficultyLevel = 2;
            Persist.Instance.SaveHistory();
            Persist.Instance.SaveConfiguration();
            Persist.Instance.SaveUsageInfo();

            World.Restart();
            Persist.Instance.LoadHistory();
            Persist.Instance.LoadConfiguration();
            Persist.Instance.LoadUsageInfo();

            Assert.False(History.Instance.IsFirstRun);
            Assert.True(History.Instance.Scenarios[4].IsCompleted);
            Assert.Equal(new[] { 9, 8, 7 }, History.Instance.Scenarios[4].HighScores);
            Assert.Equal(5, History.Instance.NextScenario.Id);
            Assert.Equal(5, GameInfo.Instance.TotalMisses);
            Assert.Equal(0.5f, Loudness.OfListener, 4);
        }

        [Fact]
        public void MusicAlternatesBetweenTheTwoTracks()
        {
            // The first GetNextTrack call returns one track and leaves the other as the actual
            // one. Every later call alternates between the two.
            Assert.Equal("Run Amok", AudioManager.Instance.GetNextTrack());
            Assert.Equal("Batty McFaddin - Part", AudioManager.Instance.GetActualTrack());
            Assert.Equal("Batty McFaddin - Part", AudioManager.Instance.GetNextTrack());
            Assert.Equal("Run Amok", AudioManager.Instance.GetNextTrack());
        }

        [Theory]
        [InlineData("Jo Ann Smith", "Jo Ann")]
        [InlineData("Maria Lopez", "Maria")]
        [InlineData("Cher", "Cher")]
        public void UsernameIsTheFirstNameOrTheFirstTwoWhenTheFirstIsShort(string name, string username)
        {
            // The Username setter keeps the first word, or the first two when the first is short.
            // "Jo" yields "Jo Ann", and a single word is kept whole.
            Assert.Equal(username, new FacebookData { Username = name }.Username);
        }
    }
}
