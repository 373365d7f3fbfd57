/*
 * Saves and restores the game's three singleton models, History, GameInfo and UsageInfo, in Unity
 * PlayerPrefs, each under its own Constants key. Every save serializes the current Instance with
 * BinaryFormatter into memory and stores it as Base64 text. Every load reverses that and hands the
 * decoded object to the model's static Instance setter, so a reference taken before the load still
 * points at the old object. SaveStatistics copies the scene's score into the playing scenario
 * before saving the history, so PlayingScenario must already be set.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Project01.Assets.Scripts.Models;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers.IO {
    internal sealed class Persist {
        //Singleton pattern, thread-safe
        private Persist() {}

        /// <summary>
        /// Created eagerly when the type initializes, so Instance never returns null.
        /// </summary>
        private static readonly Persist _instance = new Persist();

        internal static Persist Instance { get { return _instance; } }

        internal void SaveHistory() {
            var binaryFormatter = new BinaryFormatter();
                
            var memoryStream = new MemoryStream();
            binaryFormatter.Serialize(memoryStream, History.Instance);

            PlayerPrefs.SetString(Constants.PlayerInfoFile, Convert.ToBase64String(memoryStream.GetBuffer()));
        }

        internal void LoadHistory() {
            var serializedString = PlayerPrefs.GetString(Constants.PlayerInfoFile);

            // GetString yields an empty string for a key that was never written, so on a first
            // launch nothing is replaced and the lazily built default History stays in use.
            if (!string.IsNullOrEmpty(serializedString)) {
                var binaryFormatter = new BinaryFormatter();
                var memoryStream = new MemoryStream(Convert.FromBase64String(serializedString));
                History.Instance = (History) binaryFormatter.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Returns the value IsNewHighScore reports after the new score is copied in but before the
        /// history is written.
        /// </summary>
        internal int SaveStatistics() {
             
            //Salva a pontuação do cenário atual no histórico
            History.Instance.PlayingScenario.Score = SceneManager.Instance.Score;
            History.Instance.PlayingScenario.BonusHits = SceneManager.Instance.ComboScore;

            var newHighScore = History.Instance.PlayingScenario.IsNewHighScore();

            // The scenario Id serves as the list index, which holds for the 30 scenarios History
            // builds with Ids 0 to 29. Replacing the entry leaves the list and PlayingScenario
            // pointing at the same object.
            History.Instance.Scenarios[History.Instance.PlayingScenario.Id] = History.Instance.PlayingScenario;

            Debug.Log("Saved scenario as " + History.Instance.Scenarios[History.Instance.PlayingScenario.Id]);

            //Salva o arquivo de usuário
            Instance.SaveHistory();

            return (newHighScore);
        }

        internal void SaveConfiguration() {
            var binaryFormatter = new BinaryFormatter();

            var memoryStream = new MemoryStream();
            binaryFormatter.Serialize(memoryStream, GameInfo.Instance);

            PlayerPrefs.SetString(Constants.GameInfoFile, Convert.ToBase64String(memoryStream.GetBuffer()));
       }

        internal void LoadConfiguration() {
            var serializedString = PlayerPrefs.GetString(Constants.GameInfoFile);

            if (!string.IsNullOrEmpty(serializedString)) {
                var binaryFormatter = new BinaryFormatter();
                var memoryStream = new MemoryStream(Convert.FromBase64String(serializedString));
                GameInfo.Instance = (GameInfo) binaryFormatter.Deserialize(memoryStream);

                // Applied only when saved settings exist. An AudioVolume of 80 gives a listener
                // loudness of 0.8.
                Loudness.OfListener = GameInfo.Instance.AudioVolume/100f;
            }

        }

        internal void SaveUsageInfo() {
            var binaryFormatter = new BinaryFormatter();

            var memoryStream = new MemoryStream();
            binaryFormatter.Serialize(memoryStream, UsageInfo.Instance);

            PlayerPrefs.SetString(Constants.UsageInfoFile, Convert.ToBase64String(memoryStream.GetBuffer()));
        }

        internal void LoadUsageInfo() {
            var serializedString = PlayerPrefs.GetString(Constants.UsageInfoFile);

            if (!string.IsNullOrEmpty(serializedString)) {
                var binaryFormatter = new BinaryFormatter();
                var memoryStream = new MemoryStream(Convert.FromBase64String(serializedString));
                UsageInfo.Instance = (UsageInfo) binaryFormatter.Deserialize(memoryStream);
            }
        }


    }
}
