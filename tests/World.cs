/*
 * Harness shared by every test class. `GameTest` points player prefs at a temp file, wipes it and
 * calls `World.Restart` before each test. `World` rebuilds the engine and static state, and offers
 * helpers that start the main scene, walk the menus by tapping captions, and read what the stage
 * shows. The assembly attribute turns off parallel runs, because all tests share the same statics,
 * engine and prefs file. The tap helpers assert that the button exists, then Step the engine so
 * the tap's effects appear.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Models;
using Project01.Assets.Scripts.Models.Factories;
using Project01.Assets.Scripts.Views;
using SmartLocalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project01.Tests
{
    /// <summary>Each test starts from a fresh world: engine objects, the game's singletons, player prefs.</summary>
    public abstract class GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. Deleting all
        /// prefs makes each test start as a first run.
        /// </summary>
        protected GameTest()
        {
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "Project01.Tests", "PlayerPrefs.json");
            PlayerPrefs.DeleteAll();
            World.Restart();
        }
    }

    internal static class World
    {
        /// <summary>As when the program starts again: a new engine world and new singletons, the player prefs kept.</summary>
        internal static void Restart()
        {
            Engine.Reset();
            History.Instance = null;
            GameInfo.Instance = null;
            UsageInfo.Instance = null;
            GameStarter.Instance = null;
            Cart.CartCounter = 0;
            Constants.publicationType = PublicationTypes.Kongregate;
            SetStatic(typeof(SceneManager), "_instance", null);
            SetStatic(typeof(SceneManager), "TryAgainEvent", null);
            SetStatic(typeof(BonusManager), "BonusEvent", null);
            SetStatic(typeof(SelectModePage), "_instance", null);
            SetStatic(typeof(AudioManager), "_instance", null);
            SetStatic(typeof(FallingObjectGenerator), "<Instance>k__BackingField", null);
            SetStatic(typeof(FallingObject), "_isLifeBonusGiven", false);
            SetStatic(typeof(FallingObject), "_isClearMissesBonusGiven", false);
            SetStatic(typeof(PhysicsBallInsideCollisionDetector), "_deletedObjectsCounter", 0);
            SetStatic(typeof(FB), "<IsInitialized>k__BackingField", false);
            ((IDictionary)typeof(BonusManager).GetField("bonusObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BonusManager.Instance)).Clear();
            LanguageManager.Instance.ChangeLanguage(new SmartCultureInfo("en"));
            FSoundManager.StopMusic();
            FSoundManager.soundsPlayed.Clear();
        }

        internal static void SetStatic(Type type, string name, object value)
        {
            // A name that matches no field makes GetField return null and this call throw.
            type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>The main scene's objects, as the engine starts them: the title page shows.</summary>
        internal static void Start()
        {
            // One Step runs the start logic of both objects, which shows the title page.
            new GameObject("Futile").AddComponent<Futile>();
            new GameObject("GameStarter").AddComponent<GameStarter>();
            Engine.Step();
        }

        /// <summary>From the title to the main menu, past help on a first run.</summary>
        internal static void StartToMenu()
        {
            Start();
            Tap("Start");
            // Help opens after Start only on a first run and offers "x". Later runs go straight to
            // the menu.
            if (Captions().Contains("x"))
            {
                Tap("x");
            }
        }

        /// <summary>A scenario picked on the scenario page, past its coming bonuses, with the level composed.</summary>
        internal static void Play(int scenarioId)
        {
            // The level is composed before the menus are walked. The chosen scenario is enabled
            // and made NextScenario before the scenario page opens.
            Level.Compose();
            StartToMenu();
            History.Instance.Scenarios[scenarioId].IsEnabled = true;
            History.Instance.NextScenario = History.Instance.Scenarios[scenarioId];
            Tap("Scenario");
            Tap("Play");
            // ok closes the coming-bonuses page, and the final Step lets the level begin.
            Tap("ok");
            Engine.Step();
        }

        internal static void Tap(string caption)
        {
            Assert.True(Futile.Tap(caption), "no button reads " + caption);
            Engine.Step();
        }

        internal static void Tap(string caption, int index)
        {
            // The index here is zero-based, while Futile.Tap takes a 1-based occurrence.
            Assert.True(Futile.Tap(caption, index + 1), "no button reads " + caption + " #" + (index + 1));
            Engine.Step();
        }

        internal static FButton[] Buttons()
        {
            // Only buttons with a label are kept, so image-only buttons never appear among the
            // captions. The social test passes false to VisitAll to reach a hidden label.
            return Futile.stage.VisitAll(true).OfType<FButton>().Where(b => b.label != null).ToArray();
        }

        internal static string[] Captions()
        {
            return Buttons().Select(b => b.label.text).ToArray();
        }

        /// <summary>The visible labels' texts, button captions aside.</summary>
        internal static string[] Texts()
        {
            // Labels inside a button are excluded, so Texts and Captions never repeat each other.
            return Futile.stage.VisitAll(true).OfType<FLabel>().Where(l => !(l.container is FButton)).Select(l => l.text).ToArray();
        }

        internal static string[] Images()
        {
            return Futile.stage.VisitAll(true).OfType<FSprite>().Select(s => s.elementName).ToArray();
        }

        internal static ScenePage Page
        {
            // The current scene page. The social test searches its children for the share buttons.
            get { return SceneManager.Instance.ScenePage; }
        }
    }
}
