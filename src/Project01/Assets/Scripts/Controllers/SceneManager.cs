/*
 * Keeps one game-wide tally of score, lives, misses and carts that reached the goal, and turns
 * hits, misses and bonuses into updates on ScenePage, which must be assigned before any counter
 * method runs. Shooter and other game objects report events through AddScore, AddMiss and
 * AddGoalReached. Each of these prints the new count, and reaching a GameInfo limit either
 * advances the track or costs a life. Only RestartGame and TryAgain reset the counters.
 */
using System;
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models;
using SmartLocalization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Project01.Assets.Scripts.Controllers
{
    public class SceneManager
    {
        private static SceneManager _instance;
        private DateTime endTime;

        internal Views.ScenePage ScenePage;

        internal int SceneCompletionTimeInSeconds;

        public delegate void TryAgainHandler(object o, BonusEventArgs args);
        public static event TryAgainHandler TryAgainEvent;

        internal int Score { get; set; }
        internal int ComboScore { get; set; }
        internal int Lives { get; set; }
        internal int Misses { get; set; }
        internal int GoalReaches { get; set; }
        internal bool IsShootingEnabled { get; set; }
        private int HitsCounter { get; set; }
        internal DateTime StartTime { get; private set; }

        /// <summary>
        /// Created on first access; the constructor loads color textures and subscribes to
        /// BonusEvent once.
        /// </summary>
        public static SceneManager Instance { get { return _instance ?? (_instance = new SceneManager()); } }

        private SceneManager()
        {
            ResourcesLoader.LoadColorTextures();
            Lives = Constants.TotalLives;
            IsShootingEnabled = true;
            BonusManager.BonusEvent += HandleBonusEvent;
        }

        /// <summary>
        /// Only AddLife and ClearMisses are handled here; other bonus types are left to other
        /// subscribers such as Shooter.
        /// </summary>
        private void HandleBonusEvent(object o, BonusEventArgs args)
        {
            switch (args.Bonus)
            {
                case BonusTypes.AddLife:
                    AddLife();
                    break;
                case BonusTypes.ClearMisses:
                    ClearMisses();
                    break;
            }
        }

        /// <summary>
        /// Refills lives before TryAgain resets the rest, then re-enables shooting and the
        /// generator when one exists.
        /// </summary>
        internal void RestartGame()
        {
            Lives = Constants.TotalLives;
            TryAgain();
            IsShootingEnabled = true;
            if (FallingObjectGenerator.Instance != null)
            {
                FallingObjectGenerator.Instance.IsStopped = false;
            }
        }

        /// <summary>
        /// Resets the per-track counters and the start time that AdvanceToNextTrack measures from,
        /// but leaves Lives untouched.
        /// </summary>
        internal void TryAgain()
        {
            HitsCounter = 0;
            Score = 0;
            ComboScore = 0;
            Misses = 0;
            GoalReaches = 0;
            History.Instance.PlayingScenario.FallingObjectsCounter = 0;
            ScenePage.PrintScore(Score + ComboScore, HitsCounter);
            ScenePage.PrintMisses(Misses);
            ScenePage.PrintGoalReaches(GoalReaches);
            SceneCompletionTimeInSeconds = Constants.TimeToEndSceneInSeconds;
            StartTime = DateTime.Now;
            if (TryAgainEvent != null) TryAgainEvent(null, null);
        }

        /// <summary>
        /// Bonus hits add 25 to ComboScore only and never count toward TotalHits; the display shows
        /// Score plus ComboScore.
        /// </summary>
        internal void AddScore(ScoreTypes scoreType)
        {
            switch (scoreType)
            {
                case ScoreTypes.SameColorBallHit:
                    HitsCounter++;
                    Score += 10;
                    ScenePage.PrintScore(Score + ComboScore, HitsCounter);
                    if (HitsCounter == GameInfo.Instance.TotalHits)
                    {
                        AdvanceToNextTrack();
                    }
                    break;

                case ScoreTypes.BonusHit:
                    ComboScore += 25;
                    ScenePage.PrintScore(Score + ComboScore);
                    break;
            }
        }

        internal void AddMiss()
        {
            Misses++;
            ScenePage.PrintMisses(Misses);
            // At the limit a life is lost and misses restart from zero; the message is the limit
            // followed by the localized text.
            if (Misses == GameInfo.Instance.TotalMisses)
            {
                LoseLife(GameInfo.Instance.TotalMisses + LanguageManager.Instance.GetTextValue("Controllers.SceneManager.LoseLife"));
                Misses = 0;
            }
        }

        internal void AddGoalReached()
        {
            GoalReaches++;
            ScenePage.PrintGoalReaches(GoalReaches);

            if (GoalReaches == GameInfo.Instance.TotalCartsToReachGoal)
            {
                LoseLife(LanguageManager.Instance.GetTextValue("Controllers.SceneManager.TryAgain"));
                ScenePage.PrintCartsFinished(GameInfo.Instance.TotalCartsToReachGoal);
                GoalReaches = 0;
            }
        }

        /// <summary>
        /// Play continues when Lives reaches zero; only dropping below zero ends the game, so a
        /// fresh game ends on loss number TotalLives plus one.
        /// </summary>
        internal void LoseLife(string message)
        {
            Lives--;
            if (Lives < 0)
            {
                GameOver();
            }
            else
            {
                ScenePage.EndScene(Lives, message);
                ScenePage.PrintMisses(Misses);
                ScenePage.PrintGoalReaches(GoalReaches);
            }
        }

        internal void GameOver()
        {
            ScenePage.GameOver();
        }

        internal void SetNextProjectile(BallColor nextBallColor)
        {
            ScenePage.UpdateProjectileTexture(nextBallColor);
        }

        /// <summary>
        /// Elapsed time is capped at the limit so TimeBonus never goes negative: with a 120 s
        /// limit, finishing in 45 s gives 75, while 150 s is capped to 120 and gives 0.
        /// </summary>
        private void AdvanceToNextTrack()
        {
            endTime = DateTime.Now;
            SceneCompletionTimeInSeconds = (int)endTime.Subtract(StartTime).TotalSeconds;
            if (SceneCompletionTimeInSeconds > Constants.TimeToEndSceneInSeconds)
                SceneCompletionTimeInSeconds = Constants.TimeToEndSceneInSeconds;
            History.Instance.PlayingScenario.TimeBonus = Constants.TimeToEndSceneInSeconds - SceneCompletionTimeInSeconds;
            ScenePage.AdvanceToNextTrack();
        }

        private void ClearMisses()
        {
            Misses = 0;
            ScenePage.PrintMisses(Misses);
        }

        private void AddLife()
        {
            // Lives never exceed the starting total; at full lives the bonus does nothing and
            // shows no message.
            if (Lives < Constants.TotalLives)
            {
                Lives++;
                ScenePage.PrintNewLife();
            }
        }
    }
}
