/*
 * Runs one gameplay screen: Start builds a heads-up display (score, hit, goal and miss counters,
 * hearts), hides it, and shows a coming-bonus popup whose ok button calls InitiateScene to load
 * the 3D scene, track, goal and crosshairs and restart the SceneManager. While playing,
 * controllers reach this page through SceneManager.Instance.ScenePage (set in the constructor) and
 * call the internal Print* methods to update counters. EndScene, AdvanceToNextTrack and GameOver
 * stop falling objects and shooting, clear the dynamic objects and show a zooming label whose
 * tween callback chains to the next step: restart, score popup, or menu. Scenery and lights are
 * static, so they outlive a page and are reloaded only when the track moves to another group of
 * five. All buttons share HandleButtonRelease; the pause button toggles Time.timeScale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Controllers.IO;
using Project01.Assets.Scripts.Models;
using SmartLocalization;
using UnityEngine;
using static UnityEngine.Object;

namespace Project01.Assets.Scripts.Views
{
    public class ScenePage : FutilePage, FMultiTouchableInterface
    {
        /// <summary>
        /// Index of the current group of five tracks, computed as (trackNumber - 1) / 5: tracks 1-5
        /// give 0, 6-10 give 1. It is static, together with _scenery and _lights, so a new
        /// ScenePage can reuse scenery loaded by an earlier one when the group has not changed.
        /// </summary>
        private static int _lastLevelRange;
        /// <summary>
        /// Set to false in Start and to true by ContinueToNextScreen, so only tracks reached after
        /// the first one restart the falling-object generator when their coming-bonus popup is
        /// dismissed.
        /// </summary>
        private bool isSceneRestarting;
        private static GameObject _scenery;
        private static GameObject _lights;

        /// <summary>
        /// scene and goal are loaded only while null and kept across tracks; track is loaded on
        /// every InitiateScene call and destroyed when the score popup is dismissed.
        /// </summary>
        private GameObject scene;
        private GameObject track;
        private GameObject goal;

        private FButton menuButton;
        private FButton pauseButton;
        private FButton okScoreButton;
        private FButton okComingBonusButton;
        private FButton returnFromChampionPageButton;

        private FLabel pauseLabel;
        private FLabel scoreLabel;
        private FLabel scorePointsLabel;
        private FLabel hitsCountLabel;
        private FLabel goalCountLabel;
        private FLabel missesCountLabel;
        private FLabel cartsFinishedLabel;

        private List<FSprite> heartSprites;
        private FSprite nextBall;
        private FSprite inactiveBackground;
        private FSprite cartIcon;
        private FSprite goalFlagIcon;
        private FSprite missesIcon;
        private FSprite crosshairs;

        private ScoreBoardPopUp scoreBoardPopUp;
        private ComingBonusPopUp comingBonusPopUp;
        private ChampionPage championPage;

        /// <summary>
        /// Vertical distance between the right-hand HUD rows, the cart icon height plus 5; set in
        /// Start and reused by PrintNewLife.
        /// </summary>
        private float separator;
        /// <summary>
        /// Time scale saved when pausing and restored on resume, so a scale other than 1 set
        /// elsewhere survives a pause.
        /// </summary>
        private float lastTimeScale = 1;
        private bool isGamePaused;
        /// <summary>
        /// One-based track index; ContinueToNextScreen sets it to 1 + the next scenario's Id.
        /// </summary>
        private int trackNumber;

        /// <summary>
        /// Resets the falling-object counter and registers this page with SceneManager. Until Start
        /// runs, the HUD fields are null; of the Print* methods, only PrintScore(int) checks for
        /// that.
        /// </summary>
        public ScenePage(int trackNumber)
        {
            this.trackNumber = trackNumber;
            History.Instance.PlayingScenario.FallingObjectsCounter = 0;
            SceneManager.Instance.ScenePage = this;
        }

        /// <summary>
        /// Builds the HUD. The right column stacks rows at 30, 30 + separator, 30 + 2 * separator
        /// and 30 + 3 * separator below the top border, for carts, goal flag, misses and hearts.
        /// For example, an icon height of 40 gives a separator of 45, so the rows sit at 30, 75,
        /// 120 and 165.
        /// </summary>
        public override void Start()
        {
            menuButton = new FButton(Constants.SmallRectangularButton_Normal,
                Constants.SmallRectangularButton_Down,
                Constants.SmallRectangularButton_Over,
                Constants.ButtonClickSound)
            {
                anchorX = 0,
                anchorY = 1, scale = 0.85f,
                x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
            };
            menuButton.SignalRelease += HandleButtonRelease;
            menuButton.AddLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.CommonPage.Menu"), Color.white);
            AddChild(menuButton);

            pauseButton = new FButton(Constants.StandardSquaredButton_Normal,
                Constants.StandardSquaredButton_Down,
                Constants.StandardSquaredButton_Over,
                Constants.ButtonClickSound)
            {
                anchorY = 1,
                scale = 0.85f,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls
            };
            pauseButton.SignalRelease += HandleButtonRelease;
            pauseButton.AddLabel(Constants.FontNameMedium, "||", Color.white, 2);
            AddChild(pauseButton);

            cartIcon = new FSprite(Constants.Cart)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30
            };
            AddChild(cartIcon);
            // The cart icon's height sets the spacing of all rows and the label offset, so the
            // other icons are expected to have about the same size.
            var iconSize = cartIcon.height;
            separator = iconSize + 5;

            goalFlagIcon = new FSprite(Constants.CheckeredFlag)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - separator
            };
            AddChild(goalFlagIcon);

            missesIcon = new FSprite(Constants.Cross)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - Constants.ScreenBorderForControls,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - 2 * separator
            };
            AddChild(missesIcon);

            heartSprites = new List<FSprite>();
            // Counters start as "0/total". Each label sits one icon width plus a border to the
            // left of its icon and is lowered by a quarter of the icon height so it lines up with
            // the icon.
            hitsCountLabel = new FLabel(Constants.FontNameMedium, "0/" + GameInfo.Instance.TotalHits)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - 2 * Constants.ScreenBorderForControls - iconSize,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - iconSize / 4
            };
            AddChild(hitsCountLabel);

            goalCountLabel = new FLabel(Constants.FontNameMedium, "0/" + GameInfo.Instance.TotalCartsToReachGoal)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - 2 * Constants.ScreenBorderForControls - iconSize,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - separator - iconSize / 4
            };
            AddChild(goalCountLabel);

            missesCountLabel = new FLabel(Constants.FontNameMedium, "0/" + GameInfo.Instance.TotalMisses)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - 2 * Constants.ScreenBorderForControls - iconSize,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - 2 * separator - iconSize / 4
            };
            AddChild(missesCountLabel);

            // Score caption and points go on the left edge, reusing the y of the goal and misses
            // rows so the two sides line up.
            scoreLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.ScenePage.Score"))
            {
                anchorX = 0,
                anchorY = 0,
                x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
                y = goalCountLabel.y
            };
            AddChild(scoreLabel);

            scorePointsLabel = new FLabel(Constants.FontNameMedium, "0")
            {
                anchorX = 0,
                anchorY = 0,
                x = -Futile.screen.halfWidth + Constants.ScreenBorderForControls,
                y = missesCountLabel.y
            };
            AddChild(scorePointsLabel);

            // One heart per life, each shifted left by one icon width: with 3 lives the hearts end
            // at 0, iconSize and 2 * iconSize from the right border.
            for (var i = 0; i < SceneManager.Instance.Lives; i++)
            {
                var heartSprite = new FSprite(Constants.Heart)
                {
                    anchorX = 1,
                    anchorY = 0,
                    x = Futile.screen.halfWidth - Constants.ScreenBorderForControls - i * iconSize,
                    y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - 3 * separator
                };
                heartSprites.Add(heartSprite);
                AddChild(heartSprite);
            }

            // HUD and pause button stay hidden until the coming-bonus popup is dismissed.
            // EnableBackgroundControls needs the fields built above, and it skips the crosshairs,
            // which are still null here.
            isSceneRestarting = false;
            EnableBackgroundControls(false);

            pauseButton.isVisible = false;
            ShowComingBonus();
        }

        /// <summary>
        /// Creates the popup for the current trackNumber and adds the ok button as its child, so
        /// removing the popup also removes the button. The handler is subscribed here and
        /// unsubscribed on release, so each popup's button holds exactly one subscription.
        /// </summary>
        private void ShowComingBonus()
        {
            comingBonusPopUp = new ComingBonusPopUp(trackNumber);
            AddChild(comingBonusPopUp);

            okComingBonusButton = new FButton(Constants.StandardRectangularButton_Normal,
                Constants.StandardRectangularButton_Down,
                Constants.StandardRectangularButton_Over,
                Constants.ButtonClickSound)
            {
                anchorX = 0.5f,
                anchorY = 0,
                y = -Futile.screen.halfHeight + 4 * Constants.ScreenBorderForControls
            };
            okComingBonusButton.SignalRelease += HandleButtonRelease;
            okComingBonusButton.AddLabel(Constants.FontNameMedium, "ok", Color.white);
            comingBonusPopUp.AddChild(okComingBonusButton);
        }

        public void HandleMultiTouch(FTouch[] touches)
        {
        }

        /// <summary>
        /// Runs each time the coming-bonus ok button is released: it shows the HUD, restarts
        /// SceneManager, replaces the crosshairs and loads whatever 3D objects are missing.
        /// </summary>
        private void InitiateScene()
        {
            Debug.Log("InitiateScene with track nº " + trackNumber);

            EnableBackgroundControls(true);
            pauseButton.isVisible = true;
            SceneManager.Instance.RestartGame();


            // Removes the previous crosshairs so they do not pile up when the method runs again
            // for the next track.
            if (crosshairs != null)
            {
                RemoveChild(crosshairs);
            }

            // Day and night alternate every five tracks: track 3 gives (2 / 5) % 2 = 0, day; track
            // 7 gives 1, night; track 12 gives 2 % 2 = 0, day again.
            var crosshairsTexture = ((trackNumber - 1) / 5) % 2 == 0
                                    ? Constants.CrosshairsDay
                                    : Constants.CrosshairsNight;
            crosshairs = new FSprite(crosshairsTexture)
                         {
                             anchorX = .5f,
                             anchorY = .5f,
                             y = Futile.screen.halfHeight / 3
                         };
            AddChild(crosshairs);

            if (scene == null)
            {
                scene = ResourcesLoader.LoadScene(trackNumber);
            }
            var levelRange = (trackNumber - 1) / 5;
            // Moving from track 5 to 6 changes the range from 0 to 1, so the old scenery and
            // lights are destroyed and reloaded; moving from 6 to 7 keeps them.
            if (_lastLevelRange != levelRange || _scenery == null)
            {
                _lastLevelRange = levelRange;
                Destroy(_scenery);
                Destroy(_lights);
                _scenery = ResourcesLoader.LoadScenery(trackNumber);
                _lights = ResourcesLoader.LoadLights(trackNumber);
            }
            track = ResourcesLoader.LoadTrack(trackNumber);
            if (goal == null)
            {
                goal = ResourcesLoader.LoadGoalLine();
            }

            PrintGoMessage();
            // ShowStatistics removes the preview ball from the display, so on later tracks it is
            // added back and slid up again.
            if (nextBall != null)
            {
                AddChild(nextBall);
                Go.to(nextBall, 1, new TweenConfig().floatProp("anchorY", 0, false).setEaseType(EaseType.BackEaseOut));
            }
        }

        /// <summary>
        /// Single handler for every button, told apart by reference. The block below runs only for
        /// enabled buttons, while the pause check at the end runs regardless of isEnabled.
        /// </summary>
        private void HandleButtonRelease(FButton button)
        {
            if (button.isEnabled)
            {
                if (button == menuButton)
                {
                    // Leaving for the menu destroys the dynamic objects plus scene, track and
                    // goal; the static scenery and lights are not destroyed and stay for later
                    // reuse.
                    FallingObjectGenerator.Instance.IsStopped = true;
                    SceneManager.Instance.IsShootingEnabled = false;
                    DestroyDynamicsObjects();
                    DestroyScenaryObjects();

                    GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
                }

                if (button == okScoreButton)
                {
                    // Dismissing the score popup destroys only the finished track; scene and goal
                    // stay unless the champion branch or the page switch removes them.
                    Destroy(track);
                    RemoveChild(scoreBoardPopUp);
                    okScoreButton.SignalRelease -= HandleButtonRelease;

                    FSoundManager.PlayMusic(AudioManager.Instance.GetNextTrack(), GameInfo.Instance.MusicVolume/100f);

                    // The campaign is finished when the scenario just played is the last one: with
                    // 10 scenarios, that is Id 9.
                    if (History.Instance.IsCampaignSelected &&
                        History.Instance.PlayingScenario.Id == History.Instance.Scenarios.Count - 1)
                    {
                        championPage = new ChampionPage();
                        AddChild(championPage);

                        returnFromChampionPageButton = new FButton(Constants.StandardRectangularButton_Normal,
                            Constants.StandardRectangularButton_Down,
                            Constants.StandardRectangularButton_Over,
                            Constants.ButtonClickSound)
                        {
                            anchorX = 0.5f,
                            anchorY = 0,
                            y = -Futile.screen.halfHeight + 4 * Constants.ScreenBorderForControls
                        };
                        returnFromChampionPageButton.SignalRelease += HandleButtonRelease;
                        returnFromChampionPageButton.AddLabel(Constants.FontNameMedium,
                            LanguageManager.Instance.GetTextValue("Views.ChampionPage.Return"), Color.white);
                        championPage.AddChild(returnFromChampionPageButton);

                        var changeDifficultyLabel = new FLabel(Constants.FontNameSmall, LanguageManager.Instance.GetTextValue("Views.ChampionPage.ChangeDifficulty"))
                        {
                            anchorX = 0.5f,
                            anchorY = 0,
                            y = returnFromChampionPageButton.y + returnFromChampionPageButton.hitRect.height + Constants.ScreenBorderForControls
                        };
                        championPage.AddChild(changeDifficultyLabel);

                        // The champion branch does not go through ContinueToNextScreen, so the
                        // scene is destroyed here.
                        Destroy(scene);

                        // Prepare a second challenge
                        foreach (var scenario in History.Instance.Scenarios)
                        {
                            // Scenario 0 keeps its completed flag; every other scenario is marked
                            // incomplete again and play restarts at the first one, saved through
                            // Persist.
                            if (scenario.Id > 0)
                            {
                                scenario.IsCompleted = false;
                            }
                        }
                        History.Instance.NextScenario = History.Instance.Scenarios[0];
                        Persist.Instance.SaveHistory();
                    }
                    else
                    {
                        ContinueToNextScreen();
                    }
                }
                else if (button == okComingBonusButton)
                {
                    // Unsubscribes before the popup is removed, so a button created for a later
                    // popup is not handled twice.
                    okComingBonusButton.SignalRelease -= HandleButtonRelease;

                    comingBonusPopUp.ResetBonuses();

                    RemoveChild(comingBonusPopUp);

                    InitiateScene();

                    // On the first track, isSceneRestarting is still false from Start, so this
                    // branch is skipped.
                    if (isSceneRestarting)
                    {
                        FallingObjectGenerator.Instance.RestartAfterSeconds(1);
                        pauseButton.isVisible = true;
                    }
                }
                else if (button == returnFromChampionPageButton)
                {
                    // From the champion page the player goes to the options page.
                    returnFromChampionPageButton.SignalRelease -= HandleButtonRelease;
                    RemoveChild(championPage);

                    FSoundManager.PlayMusic(AudioManager.Instance.GetNextTrack(), GameInfo.Instance.MusicVolume/100f);
                    GameStarter.Instance.SwitchToNewPage(new OptionsPage());
                }
            }

            // Pausing saves the current time scale, then freezes time at 0; resuming removes the
            // overlay first, then restores the saved scale. isGamePaused flips after each press.
            if (button == pauseButton)
            {
                if (!isGamePaused)
                {
                    lastTimeScale = Time.timeScale;
                    Time.timeScale = 0;
                    PrintPause(true);
                }
                else
                {
                    PrintPause(false);
                    Time.timeScale = lastTimeScale;
                }
                isGamePaused = !isGamePaused;
            }
        }

        /// <summary>
        /// In campaign mode it loads NextScenario (set by AdvanceToNextTrack), applies its colour
        /// limit and track number, and shows the coming-bonus popup again, so the next track starts
        /// when its ok button is released. Outside the campaign, it destroys scene, track and goal
        /// and opens the scenario selection page.
        /// </summary>
        private void ContinueToNextScreen()
        {
            if (History.Instance.IsCampaignSelected)
            {
                History.Instance.PlayingScenario = History.Instance.NextScenario;
                ColorAssigner.MaxColorsToUse = History.Instance.PlayingScenario.TotalColors;
                trackNumber = 1 + History.Instance.PlayingScenario.Id;

                isSceneRestarting = true;
                ShowComingBonus();
            }
            else
            {
                DestroyScenaryObjects();
                GameStarter.Instance.SwitchToNewPage(new ScenarioPage());
            }
        }

        /// <summary>
        /// Hides the preview ball and HUD, then adds a dimmed background and a PAUSE label. The
        /// pause button moves down by one twenty-fifth of the screen height and back up on resume:
        /// on a 1000-unit-high screen that is 40 units each way. nextBall must be set before this
        /// runs.
        /// </summary>
        private void PrintPause(bool isPrinted)
        {
            nextBall.isVisible = !isPrinted;
            EnableBackgroundControls(!isPrinted);
            if (isPrinted)
            {
                inactiveBackground = new FSprite(Constants.InactiveBackground, true);
                AddChild(inactiveBackground);
                pauseLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.ScenePage.PAUSE"));
                AddChild(pauseLabel);
                pauseButton.y = pauseButton.y - Futile.screen.height / 25;
            }
            else
            {
                RemoveChild(pauseLabel);
                RemoveChild(inactiveBackground);
                pauseButton.y = pauseButton.y + Futile.screen.height / 25;
            }
        }

        /// <summary>
        /// Draws one more heart for a life gained. It expects Lives to be already increased and
        /// uses a fixed step of 24 instead of the icon width: with Lives at 4, the heart is placed
        /// 72 units left of the right border.
        /// </summary>
        internal void PrintNewLife()
        {
            var heartSprite = new FSprite(Constants.Heart)
            {
                anchorX = 1,
                anchorY = 0,
                x = Futile.screen.halfWidth - Constants.ScreenBorderForControls - (SceneManager.Instance.Lives - 1) * 24,
                y = Futile.screen.halfHeight - Constants.ScreenBorderForControls - 30 - 3 * separator
            };

            heartSprites.Add(heartSprite);
            AddChild(heartSprite);
        }

        /// <summary>
        /// The null check lets the score be updated before Start has built the label.
        /// </summary>
        internal void PrintScore(int score)
        {
            if (scorePointsLabel != null)
            {
                scorePointsLabel.text = score.ToString();
            }
        }

        /// <summary>
        /// Updates the score and hit counter, then pulses the hit label to 1.5 and back to 1.
        /// </summary>
        internal void PrintScore(int score, int hitCounter)
        {
            PrintScore(score);
            hitsCountLabel.text = hitCounter + "/" + GameInfo.Instance.TotalHits;
            ZoomInControlAndRestore(hitsCountLabel, .5f, 1.5f);
        }

        /// <summary>
        /// The label at y 38 grows from 0 to 1.5 over 2 seconds and is then removed. The local copy
        /// is captured so the callback removes this label even if a later call has already replaced
        /// the field.
        /// </summary>
        internal void PrintCartsFinished(int quantity)
        {
            cartsFinishedLabel = new FLabel(Constants.FontNameMedium, quantity + LanguageManager.Instance.GetTextValue("Views.ScenePage.CartsFinishLine"))
                                 {
                                     y = 38,
                                     scale = 0
                                 };
            AddChild(cartsFinishedLabel);
            var finishedLabel = cartsFinishedLabel;
            Go.to(cartsFinishedLabel, 2, new TweenConfig()
                                             .setDelay(0)
                                             .floatProp("scale", 1.5f)
                                             .setEaseType(EaseType.CircOut)
                                             .onComplete(thisTween => { RemoveChild(finishedLabel); }));
        }

        /// <summary>
        /// Rewrites the misses counter as "misses/total" and pulses it.
        /// </summary>
        internal void PrintMisses(int misses)
        {
            missesCountLabel.text = misses + "/" + GameInfo.Instance.TotalMisses;
            ZoomInControlAndRestore(missesCountLabel, .5f, 1.5f);
        }

        /// <summary>
        /// Rewrites the goal counter as "reaches/total" and pulses it.
        /// </summary>
        internal void PrintGoalReaches(int goalReaches)
        {
            goalCountLabel.text = goalReaches + "/" + GameInfo.Instance.TotalCartsToReachGoal;
            ZoomInControlAndRestore(goalCountLabel, .5f, 1.5f);
        }

        /// <summary>
        /// Ends a round that still has lives left. Falling objects stop and restart after 5
        /// seconds, the message zooms in over 2 seconds, and RestartMessage then shows GO and turns
        /// shooting back on. The most recently added heart is removed.
        /// </summary>
        internal void EndScene(int lifes, string message)
        {
            FallingObjectGenerator.Instance.IsStopped = true;
            SceneManager.Instance.IsShootingEnabled = false;
            DestroyDynamicsObjects();
            FallingObjectGenerator.Instance.RestartAfterSeconds(5);

            var tryAgainLabel = new FLabel(Constants.FontNameMedium, message)
                                {
                                    scale = 0
                                };
            AddChild(tryAgainLabel);
            Go.to(tryAgainLabel, 2, new TweenConfig()
                                        .setDelay(0)
                                        .floatProp("scale", 1.5f)
                                        .setEaseType(EaseType.CircOut)
                                        .onComplete(thisTween => { RestartMessage(tryAgainLabel); }));

            var heart = heartSprites[heartSprites.Count - 1];
            heartSprites.Remove(heart);
            RemoveChild(heart);

            SceneManager.Instance.TryAgain();
        }

        /// <summary>
        /// Called from the EndScene tween, so shooting is enabled again only after the try-again
        /// message has finished.
        /// </summary>
        private void RestartMessage(FLabel tryAgainLabel)
        {
            RemoveChild(tryAgainLabel);
            PrintGoMessage();
            SceneManager.Instance.IsShootingEnabled = true;
        }

        /// <summary>
        /// The GO label grows from 0 to 2 over 1 second and is then removed.
        /// </summary>
        private void PrintGoMessage()
        {
            var goLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.ScenePage.GO"))
                          {
                              scale = 0
                          };
            AddChild(goLabel);
            ZoomInControlAndDestroy(goLabel, 1, 2);
        }

        /// <summary>
        /// Zooms the control to finalValue and then removes it from this page.
        /// </summary>
        private void ZoomInControlAndDestroy(FFacetElementNode control, float duration, float finalValue)
        {
            Go.to(control, duration, new TweenConfig()
                                         .setDelay(0)
                                         .floatProp("scale", finalValue)
                                         .setEaseType(EaseType.CircOut)
                                         .onComplete(thisTween => { RemoveChild(control); }));
        }

        /// <summary>
        /// Zooms the control to finalValue and then snaps its scale back to 1, so counters pulse
        /// once and return to normal size.
        /// </summary>
        private void ZoomInControlAndRestore(FFacetElementNode control, float duration, float finalValue)
        {
            Go.to(control, duration, new TweenConfig()
                                         .setDelay(0)
                                         .floatProp("scale", finalValue)
                                         .setEaseType(EaseType.CircOut)
                                         .onComplete(thisTween => control.scale = 1));
        }

        /// <summary>
        /// Finishes a track successfully. In the campaign, the scenario is marked completed, the
        /// next one is enabled and stored as NextScenario for ContinueToNextScreen. Scenarios is
        /// indexed by Id, so this relies on each scenario's Id matching its list position. If
        /// SaveStatistics returns a rank above 0, a record label shows at y 50. The success label's
        /// tween then opens the score popup through ShowStatistics.
        /// </summary>
        internal void AdvanceToNextTrack()
        {
            FallingObjectGenerator.Instance.IsStopped = true;
            SceneManager.Instance.IsShootingEnabled = false;
            DestroyDynamicsObjects();

            String messageText;
            if (History.Instance.IsCampaignSelected)
            {
                messageText = LanguageManager.Instance.GetTextValue("Views.ScenePage.LevelNumber") + (1 + History.Instance.PlayingScenario.Id) + LanguageManager.Instance.GetTextValue("Views.ScenePage.Complete");
                History.Instance.Scenarios[History.Instance.PlayingScenario.Id].IsCompleted = true; // is completed

                // The last scenario gets no NextScenario; the score popup's ok handler sends that
                // case to the champion page instead.
                if (History.Instance.PlayingScenario.Id != History.Instance.Scenarios.Count - 1)
                {
                    // Pasa al siguiente escenario (if exists)
                    History.Instance.Scenarios[History.Instance.PlayingScenario.Id + 1].IsEnabled = true;
                    History.Instance.NextScenario =
                        History.Instance.Scenarios.First(scenario => scenario.Id == 1 + History.Instance.PlayingScenario.Id);
                }
            }
            else
            {
                messageText = LanguageManager.Instance.GetTextValue("Views.ScenePage.ScenarioNumber") + (1 + History.Instance.PlayingScenario.Id) + LanguageManager.Instance.GetTextValue("Views.ScenePage.Complete");
            }

            var rank = Persist.Instance.SaveStatistics();

            if (rank > 0)
            {
                var recordMessageText = LanguageManager.Instance.GetTextValue("Views.ScenePage.TopNumber") + rank + LanguageManager.Instance.GetTextValue("Views.ScenePage.Record");
                var recordLabel = new FLabel(Constants.FontNameMedium, recordMessageText)
                {
                    y = 50,
                    scale = 0
                };

                AddChild(recordLabel);
                Go.to(recordLabel, 3, new TweenConfig()
                  .setDelay(0)
                  .floatProp("scale", 1)
                  .setEaseType(EaseType.CircOut)
                  .onComplete(thisTween => { RemoveChild(recordLabel); }));
            }

            var successLabel = new FLabel(Constants.FontNameMedium, messageText)
                               {
                                   scale = 0
                               };
            AddChild(successLabel);
            Go.to(successLabel, 3, new TweenConfig()
                                       .setDelay(0)
                                       .floatProp("scale", 1)
                                       .setEaseType(EaseType.CircOut)
                                       .onComplete(thisTween => ShowStatistics(successLabel)));
        }

        /// <summary>
        /// Stops play and music, plays the lose sound, and after the 3-second game-over zoom
        /// returns to the mode selection page.
        /// </summary>
        internal void GameOver()
        {
            FallingObjectGenerator.Instance.IsStopped = true;
            SceneManager.Instance.IsShootingEnabled = false;
            DestroyDynamicsObjects();

            var gameOverLabel = new FLabel(Constants.FontNameMedium, LanguageManager.Instance.GetTextValue("Views.ScenePage.GameOver"));
            AddChild(gameOverLabel);
            gameOverLabel.scale = 0;
            FSoundManager.StopMusic();
            FSoundManager.PlaySound(Constants.LoseSound, 1);
            Go.to(gameOverLabel, 3, new TweenConfig()
                                        .floatProp("scale", 1)
                                        .setEaseType(EaseType.CircOut)
                                        .onComplete(thisTween => ReturnToMenu(gameOverLabel)));
        }

        /// <summary>
        /// Removes the preview ball and the finished label, destroys scene, track and goal,
        /// restarts the music and opens the mode selection page.
        /// </summary>
        private void ReturnToMenu(FNode fnode)
        {
            RemoveChild(nextBall);
            RemoveChild(fnode);
            DestroyScenaryObjects();
            FSoundManager.PlayMusic(AudioManager.Instance.GetNextTrack(), GameInfo.Instance.MusicVolume/100f);
            GameStarter.Instance.SwitchToNewPage(SelectModePage.Instance);
        }

        /// <summary>
        /// Hides the HUD and pause button and shows the score popup with its ok button as a child;
        /// releasing that button continues in HandleButtonRelease.
        /// </summary>
        private void ShowStatistics(FNode fnode)
        {
            FSoundManager.StopMusic();
            FSoundManager.PlaySound(Constants.VictorySound, 1);

            RemoveChild(nextBall);
            RemoveChild(fnode);
            EnableBackgroundControls(false);
            pauseButton.isVisible = false;

            scoreBoardPopUp = new ScoreBoardPopUp();
            AddChild(scoreBoardPopUp);

            okScoreButton = new FButton(Constants.StandardRectangularButton_Normal,
                Constants.StandardRectangularButton_Down,
                Constants.StandardRectangularButton_Over,
                Constants.ButtonClickSound)
            {
                anchorX = 0.5f,
                anchorY = 0,
                y = -Futile.screen.halfHeight + 4 * Constants.ScreenBorderForControls
            };
            okScoreButton.SignalRelease += HandleButtonRelease;
            okScoreButton.AddLabel(Constants.FontNameMedium, "ok", Color.white);
            scoreBoardPopUp.AddChild(okScoreButton);
        }

        /// <summary>
        /// Replaces the preview of the next projectile. With anchorY 1 at the bottom screen edge,
        /// the sprite starts just below the screen; tweening anchorY to 0 slides it up into view
        /// with a slight overshoot.
        /// </summary>
        internal void UpdateProjectileTexture(BallColor nextBallColor)
        {
            if (nextBall != null)
            {
                RemoveChild(nextBall);
            }
            nextBall = ItemTexture.GetNextBallSprite(nextBallColor);
            nextBall.anchorX = 0.5f;
            nextBall.anchorY = 1;
            nextBall.y = -Futile.screen.halfHeight;
            AddChild(nextBall);
            Go.to(nextBall, 1, new TweenConfig().floatProp("anchorY", 0, false).setEaseType(EaseType.BackEaseOut));
        }

        /// <summary>
        /// Same slide-in as UpdateProjectileTexture, using the multicolour sprite.
        /// </summary>
        internal void SetProjectileMulticolorTexture()
        {
            if (nextBall != null)
            {
                RemoveChild(nextBall);
            }

            nextBall = new FSprite(Constants.NextBallSpriteMulticolor)
                       {
                           anchorX = 0.5f,
                           anchorY = 1,
                           y = -Futile.screen.halfHeight
                       };
            AddChild(nextBall);
            Go.to(nextBall, 1, new TweenConfig().floatProp("anchorY", 0, false).setEaseType(EaseType.BackEaseOut));
        }

        /// <summary>
        /// Destroys every object tagged FallingBall or Bonus. When an object has a parent, the
        /// parent's whole GameObject is destroyed instead, so its container goes with it.
        /// </summary>
        private void DestroyDynamicsObjects()
        {
            var fallingBalls = GameObject.FindGameObjectsWithTag("FallingBall");
            for (var i = fallingBalls.Length - 1; i >= 0; i--)
            {
                var parentObject = fallingBalls[i].transform.parent;
                Destroy(parentObject != null ? parentObject.gameObject : fallingBalls[i]);
            }
            var bonuses = GameObject.FindGameObjectsWithTag("Bonus");
            for (var i = bonuses.Length - 1; i >= 0; i--)
            {
                var parentObject = bonuses[i].transform.parent;
                Destroy(parentObject != null ? parentObject.gameObject : bonuses[i]);
            }
        }

        /// <summary>
        /// Destroys only the per-page scene, track and goal; the static scenery and lights are left
        /// alone.
        /// </summary>
        private void DestroyScenaryObjects()
        {
            Destroy(scene);
            Destroy(track);
            Destroy(goal);
        }

        /// <summary>
        /// Shows or hides all HUD elements together. The fields are set in Start, so this must not
        /// run before it; crosshairs stay null until the first InitiateScene and are skipped until
        /// then.
        /// </summary>
        private void EnableBackgroundControls(bool isEnabled)
        {
            menuButton.isVisible = isEnabled;
            scoreLabel.isVisible = isEnabled;
            scorePointsLabel.isVisible = isEnabled;

            hitsCountLabel.isVisible = isEnabled;
            cartIcon.isVisible = isEnabled;

            goalFlagIcon.isVisible = isEnabled;
            goalCountLabel.isVisible = isEnabled;

            missesCountLabel.isVisible = isEnabled;
            missesIcon.isVisible = isEnabled;

            if (crosshairs != null)
            {
                crosshairs.isVisible = isEnabled;
            }

            foreach (var heartSprite in heartSprites)
            {
                heartSprite.isVisible = isEnabled;
            }
        }
    }
}
