/*
 * Plays levels on the composed level objects through the game's own managers, with Engine.Step and
 * Engine.Run advancing frames, Input presses and axes standing in for the player, and SendMessage
 * of OnCollisionEnter or OnTriggerEnter standing in for contacts. The helpers chain together:
 * Carts finds every cart and bonus root, LaunchCart lets the generator add exactly one new root,
 * Fire presses Fire1 for one step and returns the one new projectile, and Hit delivers a
 * projectile's collision with a target and steps once. Assertions read the HUD through World.Texts
 * and World.Images, sounds through FSoundManager.soundsPlayed, and object state through the found
 * components. Because the shooter waits between shots, tests run 0.7 s of engine time before each
 * later Fire.
 */
using System.Linq;
using Aubergine;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Models;
using UnityEngine;
using Xunit;

namespace Project01.Tests
{
    /// <summary>A level played on the composed level objects, the physics engine's part delivered by hand.</summary>
    public class LevelTests : GameTest
    {
        /// <summary>The carts' and falling bonuses' roots.</summary>
        private static GameObject[] Carts()
        {
            // Takes each ball tagged FallingBall or Bonus up to its parent, the root that
            // Level.Compose gives every cart and bonus.
            return new[] { "FallingBall", "Bonus" }.SelectMany(GameObject.FindGameObjectsWithTag).Select(b => b.transform.parent.gameObject).ToArray();
        }

        private static GameObject LaunchCart()
        {
            var before = Carts();
            // Moves the ball, the first child, of every root already present to z = -100 before
            // running 0.35 s of engine time.
            foreach (var cart in before)
            {
                cart.transform.GetChild(0).position = new Vector3(0, 0, -100);
            }

            Engine.Run(0.35f);
            // Single fails the test unless the generator added exactly one root in that time.
            return Carts().Except(before).Single();
        }

        private static GameObject Fire()
        {
            // Collecting the projectiles before the press lets Except leave only the new one;
            // Single fails when the shooter fires nothing, as within its 0.7 s wait.
            var before = Object.FindObjectsOfType<Projectile>();
            Input.PressButton("Fire1");
            // One step is enough, since a pressed button is down only for the step after the
            // press.
            Engine.Step();
            return Object.FindObjectsOfType<Projectile>().Except(before).Single().gameObject;
        }

        private static void Hit(GameObject projectile, GameObject target)
        {
            // The collision carries the target's first collider among its children, which for a
            // composed cart is the ball's; the step lets the game act on the hit before the caller
            // asserts.
            projectile.SendMessage("OnCollisionEnter", new Collision(target.GetComponentsInChildren<Collider>().First()));
            Engine.Step();
        }

        [Fact]
        public void LevelStartBuildsTheTrackGroupsSceneAndTheHud()
        {
            World.Play(15);

            Assert.NotNull(GameObject.Find("SceneStandard(Clone)"));
            var track = GameObject.Find("Pista 001_B(Clone)");
            Assert.Equal("Tree 1(Clone)", track.transform.GetChild(0).name);
            Assert.Equal(7, GameObject.Find("LightsSystem1NightCloud").GetComponentsInChildren<Light>().Length);
            Assert.NotNull(GameObject.Find("GoalLine(Clone)"));
            // The materials that Level.Compose registers blank must carry these textures once the
            // level has started.
            Assert.Equal("piso 2_noche", ((Material)Resources.Load(Constants.FloorTextureMaterial, typeof(Material))).mainTexture.name);
            Assert.Equal("lineas cian", ((Material)Resources.Load(Constants.OutsideTrackTextureMaterial, typeof(Material))).mainTexture.name);
            // The first three texts are the counters of hits out of 40, carts at the goal out of
            // 10 and misses out of 8: later tests move the first with a right hit, the second with
            // OnTriggerEnter on the goal line and the third with a wrong hit.
            Assert.Equal(new[] { "0/40", "0/10", "0/8", "Score", "0", "GO!" }, World.Texts());
            // Two hearts, the lives that the misses test counts down.
            Assert.Equal(2, World.Images().Count(i => i == "heart"));
            Assert.Contains("CrosshairsGreen", World.Images());
        }

        [Fact]
        public void PauseHoldsTimeAndMenuClearsTheLevel()
        {
            World.Play(0);
            LaunchCart();

            // The "||" button toggles the pause: the first tap sets timeScale to 0 and shows
            // PAUSE, the second sets it back to 1.
            World.Tap("||");
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("PAUSE", World.Texts());
            World.Tap("||");
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("PAUSE", World.Texts());

            World.Tap("Menu");
            Assert.True(FallingObjectGenerator.Instance.IsStopped);
            Assert.False(SceneManager.Instance.IsShootingEnabled);
            Assert.Empty(Carts());
            Assert.Contains("Campaign", World.Captions());
        }

        [Fact]
        public void GeneratorLaunchesColouredCartsAndTheScenariosBonuses()
        {
            World.Play(0);
            var cart = LaunchCart();
            var ball = cart.transform.GetChild(0);
            Engine.Step();

            // Drag 0.4 and a force of 150 along -z are what the launched ball carries; the cart
            // bonus test expects the same drag back once SlowObjects wears off.
            Assert.Equal(0.4f, ball.rigidbody.drag);
            Assert.Equal(new Vector3(0, 0, -150), ball.rigidbody.addedForce);
            var colour = cart.GetComponent<Cart>().BallColor;
            // Colour ids run from 0 to 2, and the face named rostro wears the texture ItemTexture
            // gives for that colour.
            Assert.InRange(colour.Id, 0, 2);
            var face = cart.GetComponentsInChildren<Transform>().Single(t => t.name == "rostro");
            Assert.Equal(ItemTexture.GetCartTexture(colour), face.renderer.material.mainTexture);
            // After a step the face's parent stands where the ball was moved, so the model follows
            // the ball.
            ball.position = new Vector3(1, 2, 3);
            Engine.Step();
            Assert.Equal(new Vector3(1, 2, 3), face.parent.position);

            // With the scenario's falling-objects counter at 25, the next launch is a bonus, found
            // through its Bonus tag, and here a Multicolor one.
            History.Instance.PlayingScenario.FallingObjectsCounter = 25;
            var bonus = LaunchCart();
            Assert.Equal(BonusTypes.Multicolor, bonus.GetComponent<Bonus>().BonusType);
        }

        [Fact]
        public void ShooterFiresThePreviewedColourAtMostEveryPointSevenSeconds()
        {
            World.Play(0);
            // The preview of the next colour is the last FSprite on the page, and the fired
            // projectile's colour must be the one it showed.
            var preview = World.Page.children.OfType<FSprite>().Last();

            var projectile = Fire();
            Assert.Same(ItemTexture.GetNextBallSprite(projectile.GetComponent<Projectile>().BallColor), preview);
            Assert.Contains("Shoot", FSoundManager.soundsPlayed);
            Assert.Equal(1000f, projectile.rigidbody.addedForce.magnitude);
            // A second press one step after the first fires nothing, so one projectile remains.
            Input.PressButton("Fire1");
            Engine.Step();
            Assert.Single(Object.FindObjectsOfType<Projectile>());

            BonusManager.Instance.Execute(BonusTypes.Multicolor);
            Assert.Equal("NextCartMulticolor", World.Page.children.OfType<FSprite>().Last().elementName);
            // The Select is lazy: the 0.7 s runs and the shots happen only when ToArray enumerates
            // it in the assertion, after the preview check; the Multicolor bonus gives three
            // multicolour shots and the fourth is plain.
            var shots = Enumerable.Range(0, 4).Select(i =>
            {
                Engine.Run(0.7f);
                return Fire().GetComponent<Projectile>().IsMulticolor;
            });
            Assert.Equal(new[] { true, true, true, false }, shots.ToArray());
        }

        [Fact]
        public void ShooterTurnsAndMovesWithinItsHeights()
        {
            World.Play(0);
            // The MovementController sits on Main Camera, so the shooter's transform is that
            // camera's, which Level.Compose puts at y = 1.
            var shooter = Object.FindObjectsOfType<MovementController>().Single().transform;

            Input.SetAxis("Horizontal", 1f);
            Engine.Step();
            Assert.True(shooter.forward.x > 0f);
            Input.SetAxis("Horizontal", 0f);
            Input.SetAxis("Vertical", 1f);
            // Two seconds of full input in each direction end at the height limits, 6.5 at the top
            // and 0.15 at the bottom.
            Engine.Run(2f);
            Assert.Equal(6.5f, shooter.position.y, 3);
            Input.SetAxis("Vertical", -1f);
            Engine.Run(2f);
            Assert.Equal(0.15f, shooter.position.y, 3);

            var heading = shooter.forward;
            // UpsideDown leaves the heading as it was but reverses turning: the same right input
            // now lowers forward.x.
            BonusManager.Instance.Execute(BonusTypes.UpsideDown);
            Assert.Equal(heading, shooter.forward);
            Input.SetAxis("Vertical", 0f);
            Input.SetAxis("Horizontal", 1f);
            Engine.Step();
            Assert.True(shooter.forward.x < heading.x);
        }

        [Fact]
        public void HitsScoreOrMissByColour()
        {
            World.Play(0);
            var cart = LaunchCart();
            var projectile = Fire();
            var colour = projectile.GetComponent<Projectile>().BallColor;
            Engine.Step();
            // The cart takes the shot's colour just before the hit, so the hit is a right one
            // whatever colour the generator chose; it adds 1 to the hits and 10 to the score.
            cart.GetComponent<Cart>().BallColor = colour;
            Hit(projectile, cart);
            Assert.Equal(new[] { "1/40", "0/10", "0/8", "Score", "10" }, World.Texts().Take(5));
            Assert.Contains("Right Hit", FSoundManager.soundsPlayed);
            Assert.Contains(GameObject.FindObjectsOfType<Transform>(), t => t.name.StartsWith("CFXM_"));

            var wrongCart = LaunchCart();
            Engine.Step();
            // The 0.7 s here and before each later Fire lets the shooter's wait between shots
            // pass.
            Engine.Run(0.7f);
            var wrongShot = Fire();
            // Id + 1 always differs from the shot's id, so this is a wrong hit, which moves the
            // miss counter to 1/8.
            wrongCart.GetComponent<Cart>().BallColor = new BallColor { Id = wrongShot.GetComponent<Projectile>().BallColor.Id + 1 };
            Hit(wrongShot, wrongCart);
            Assert.Equal("1/8", World.Texts()[2]);
            Assert.Contains("Wrong Hit", FSoundManager.soundsPlayed);
            // The wrongly hit cart is still there 1.4 s later and gone by 1.6 s.
            Engine.Run(1.4f);
            Assert.True(wrongCart != null);
            Engine.Run(0.2f);
            Assert.True(wrongCart == null);

            // A ball tagged FallingBall with no cart root also counts as a right hit once its
            // colour matches the shot, raising the hits to 2/40.
            var loose = new GameObject("Physics_FallingBall") { tag = "FallingBall" };
            loose.AddComponent<Collider>();
            loose.AddComponent<Renderer>();
            loose.AddComponent<FallingBall>();
            Engine.Run(0.7f);
            var shot = Fire();
            loose.GetComponent<FallingBall>().BallColor = shot.GetComponent<Projectile>().BallColor;
            Hit(shot, loose);
            Assert.Equal("2/40", World.Texts()[0]);

            // A hit on an object tagged Track adds one spark object whose name starts with CFXM_.
            var sparksBefore = Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("CFXM_"));
            var trackPiece = new GameObject("Track") { tag = "Track" };
            trackPiece.AddComponent<Collider>();
            Engine.Run(0.7f);
            Hit(Fire(), trackPiece);
            Assert.Equal(sparksBefore + 1, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("CFXM_")));
        }

        [Fact]
        public void BonusHitScoresCombosRunsTheBonusAndRemovesIt()
        {
            World.Play(0);
            // At a counter of 50 the next launch is a bonus; hitting it scores 25 and turns the
            // shooter upside down, which TryAgain undoes in the camera bonus test.
            History.Instance.PlayingScenario.FallingObjectsCounter = 50;
            var bonus = LaunchCart();
            Engine.Step();
            var shooter = Object.FindObjectsOfType<MovementController>().Single().transform;

            Hit(Fire(), bonus);

            Assert.Equal("25", World.Texts()[4]);
            Assert.Contains("Bonus Bad", FSoundManager.soundsPlayed);
            Assert.Equal(new Vector3(0, -1, 0), shooter.up);
            Assert.True(bonus == null);
        }

        [Fact]
        public void GoalLineCountsCartsAndFloorDestroysWhatFalls()
        {
            World.Play(0);
            var cart = LaunchCart();
            var goal = GameObject.Find("GoalLine(Clone)");

            // The same cart enters the goal line twice, yet the counter reads 1/10 and the goal
            // sound plays once, so each cart counts once.
            goal.SendMessage("OnTriggerEnter", cart.GetComponentsInChildren<Collider>().Single());
            goal.SendMessage("OnTriggerEnter", cart.GetComponentsInChildren<Collider>().Single());
            Assert.Equal("1/10", World.Texts()[1]);
            Assert.Single(FSoundManager.soundsPlayed, s => s == "Cart Reaches Goal");
            // A cart at the goal is gone within 0.4 s, and so is a bonus that reaches it.
            Engine.Run(0.4f);
            Assert.True(cart == null);

            History.Instance.PlayingScenario.FallingObjectsCounter = 25;
            var bonus = LaunchCart();
            goal.SendMessage("OnTriggerEnter", bonus.GetComponentsInChildren<Collider>().Single());
            Engine.Run(0.4f);
            Assert.True(bonus == null);

            // A root entering the Floor is gone at once, with no step between.
            var floor = new GameObject("Floor").AddComponent<Floor>();
            var fallen = LaunchCart();
            floor.gameObject.SendMessage("OnTriggerEnter", fallen.GetComponentsInChildren<Collider>().Single());
            Assert.True(fallen == null);
        }

        [Fact]
        public void MissesLimitCostsALifeAndTheLastLossIsGameOver()
        {
            World.Play(0);
            // Eight misses reach the limit of 8: a heart goes, the three counters restart at 0,
            // shooting stops for about 2 s, and the generator stays stopped until between 2.1 s
            // and 5.1 s later.
            for (int i = 0; i < 8; i++)
            {
                SceneManager.Instance.AddMiss();
            }

            Assert.Contains("8 misses! You lost a life", World.Texts());
            Assert.Equal(1, World.Images().Count(i => i == "heart"));
            Assert.Equal(new[] { "0/40", "0/10", "0/8" }, World.Texts().Take(3));
            Assert.False(SceneManager.Instance.IsShootingEnabled);
            Engine.Run(2.1f);
            Assert.True(SceneManager.Instance.IsShootingEnabled);
            Assert.True(FallingObjectGenerator.Instance.IsStopped);
            Engine.Run(3f);
            Assert.False(FallingObjectGenerator.Instance.IsStopped);

            // With no lives left, ten goals reached end the game, and 3.1 s later the menu is back
            // with the music volume at 0.8.
            SceneManager.Instance.Lives = 0;
            for (int i = 0; i < 10; i++)
            {
                SceneManager.Instance.AddGoalReached();
            }

            Assert.Contains("Game Over", World.Texts());
            Assert.Contains("Lose Sound", FSoundManager.soundsPlayed);
            Engine.Run(3.1f);
            Assert.Contains("Campaign", World.Captions());
            Assert.Equal(0.8f, FSoundManager.musicVolume);
        }

        [Fact]
        public void CompletingACampaignLevelScoresSavesAndOpensTheNext()
        {
            // Starts from the menu and composes the level objects itself, where the other tests
            // use World.Play, then taps through Campaign, Play and ok into the first level.
            World.StartToMenu();
            Level.Compose();
            World.Tap("Campaign");
            World.Tap("Play");
            World.Tap("ok");
            for (int i = 0; i < 40; i++)
            {
                // Forty right hits fill the 0/40 counter and complete the level.
                SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
            }

            Assert.Contains("Top 1 record!", World.Texts());
            Assert.Contains("Level 1 complete!", World.Texts());
            Assert.True(History.Instance.Scenarios[0].IsCompleted);
            Assert.True(History.Instance.Scenarios[1].IsEnabled);
            Engine.Run(3.1f);
            Assert.Contains("Win Sound", FSoundManager.soundsPlayed);
            // The total 520 is 400 for hits (40 × 10) + 0 bonus hits + 120 time bonus + 50
            // difficulty.
            Assert.Equal(new[] { "Statistics", "LEVEL 1", "Hit points", "400", "Bonus hits", "0", "Time bonus", "120", "Difficulty", "50", "Total", "520" }, World.Texts());

            World.Tap("ok");
            Assert.Equal(0.8f, FSoundManager.musicVolume);
            Assert.Contains("Level 2 - coming bonuses", World.Texts());

            // Reloading the history after a restart still finds 520 as the first high score, so
            // the score outlives the restart.
            World.Restart();
            Project01.Assets.Scripts.Controllers.IO.Persist.Instance.LoadHistory();
            Assert.Equal(520, History.Instance.Scenarios[0].HighScores[0]);
        }

        [Fact]
        public void CompletingAScenarioAloneReturnsToTheScenarioPage()
        {
            World.Play(0);
            for (int i = 0; i < 40; i++)
            {
                SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
            }

            Assert.Contains("Scenario 1 complete!", World.Texts());
            Engine.Run(3.1f);
            World.Tap("ok");
            // Without the campaign the level is called Scenario 1, and ok returns to the scenario
            // page, whose high scores now start with 520.
            Assert.Equal(new[] { "Scenario", "High Scores", "520", "0", "0", "Scenario 1", "Eve" }, World.Texts());
        }

        [Fact]
        public void AfterTheLastCampaignLevelTheChampionPageReturnsToOptions()
        {
            World.StartToMenu();
            Level.Compose();
            // Starting at Scenarios[29], completing it shows the champion page instead of the next
            // level; Return then goes to the options page and sets the next scenario back to id 0.
            History.Instance.NextScenario = History.Instance.Scenarios[29];
            World.Tap("Campaign");
            World.Tap("Play");
            World.Tap("ok");
            for (int i = 0; i < 40; i++)
            {
                SceneManager.Instance.AddScore(ScoreTypes.SameColorBallHit);
            }

            Engine.Run(3.1f);
            World.Tap("ok");
            Assert.Contains("You completed the game!", World.Texts());

            World.Tap("Return");
            Assert.Contains("Music volume", World.Texts());
            Assert.Equal(0, History.Instance.NextScenario.Id);
            Assert.Equal(0.8f, FSoundManager.musicVolume);
        }

        [Fact]
        public void CameraKeysEnableOneCameraAtATime()
        {
            World.Play(0);
            var cameras = new[] { "Main Camera", "NearCamera", "FarCamera" }.Select(n => GameObject.Find(n).camera).ToArray();

            // Keys 1, 2 and 3 choose the Main, Near and Far camera and disable the other two; a
            // key counts for one step, so each press is followed by Engine.Step.
            Input.PressKey("2");
            Engine.Step();
            Assert.Equal(new[] { false, true, false }, cameras.Select(c => c.enabled));
            Input.PressKey("3");
            Engine.Step();
            Assert.Equal(new[] { false, false, true }, cameras.Select(c => c.enabled));
            Input.PressKey("1");
            Engine.Step();
            Assert.Equal(new[] { true, false, false }, cameras.Select(c => c.enabled));
        }

        [Fact]
        public void CameraBonusesLastTenSecondsAndTryingAgainUndoesThemAtOnce()
        {
            World.Play(0);
            var camera = GameObject.Find("Main Camera");
            var effects = new Behaviour[] { camera.GetComponent<PP_DreamBlurColor>(), camera.GetComponent<PP_NightVisionV2>(), camera.GetComponent<PP_Pulse>() };
            // FreezeShooter holds the shooter's height at 1 under full upward input for the 9.9 s
            // checked, and all four bonuses end between 9.9 s and 10.1 s.
            foreach (var bonus in new[] { BonusTypes.Blur, BonusTypes.NightVision, BonusTypes.Pulse, BonusTypes.FreezeShooter })
            {
                BonusManager.Instance.Execute(bonus);
            }

            Assert.All(effects, e => Assert.True(e.enabled));
            Input.SetAxis("Vertical", 1f);
            Engine.Run(9.9f);
            Assert.Equal(1f, camera.transform.position.y, 3);
            Assert.All(effects, e => Assert.True(e.enabled));
            Engine.Run(0.2f);
            Assert.All(effects, e => Assert.False(e.enabled));
            Assert.True(camera.transform.position.y > 1f);

            BonusManager.Instance.Execute(BonusTypes.Pulse);
            BonusManager.Instance.Execute(BonusTypes.UpsideDown);
            // TryAgain ends Pulse and UpsideDown at once and puts the camera back at its composed
            // position, upright.
            SceneManager.Instance.TryAgain();
            Assert.False(effects[2].enabled);
            Assert.Equal(new Vector3(0, 1, -10), camera.transform.position);
            Assert.Equal(Vector3.up, camera.transform.up);
            // The second Pulse is still on 10.1 s after the first was executed, so the first one's
            // ten seconds no longer turn it off once TryAgain has run.
            Engine.Run(5f);
            BonusManager.Instance.Execute(BonusTypes.Pulse);
            Engine.Run(5.1f);
            Assert.True(effects[2].enabled);
        }

        [Fact]
        public void CartBonusesFreezeSlowHideAndDeleteAtMostFiveCarts()
        {
            World.Play(0);
            var carts = Enumerable.Range(0, 6).Select(i => LaunchCart()).ToArray();
            Engine.Step();
            var ball = carts[0].transform.GetChild(0).rigidbody;
            var face = carts[0].GetComponentsInChildren<Renderer>().Single();

            // Two SlowObjects raise the balls' drag from 0.4 to 1, and all three effects are
            // undone within 10.1 s.
            BonusManager.Instance.Execute(BonusTypes.FreezeObjects);
            BonusManager.Instance.Execute(BonusTypes.SlowObjects);
            BonusManager.Instance.Execute(BonusTypes.SlowObjects);
            BonusManager.Instance.Execute(BonusTypes.InvisibleObjects);
            Assert.True(ball.IsSleeping());
            Assert.Equal(1f, ball.drag);
            Assert.False(face.enabled);
            Engine.Run(10.1f);
            Assert.False(ball.IsSleeping());
            Assert.Equal(0.4f, ball.drag);
            Assert.True(face.enabled);

            // DeleteFirstObjects removes five of the six carts; 2.1 s later a second run removes
            // the last.
            BonusManager.Instance.Execute(BonusTypes.DeleteFirstObjects);
            Assert.Equal(1, carts.Count(c => c != null));
            Engine.Run(2.1f);
            BonusManager.Instance.Execute(BonusTypes.DeleteFirstObjects);
            Assert.All(carts, c => Assert.True(c == null));
        }

        [Fact]
        public void ExplosiveScoresWhatItPushesWithinFourAndNuclearPushesWithinTwelve()
        {
            World.Play(0);
            var near = LaunchCart().transform.GetChild(0);
            var far = LaunchCart().transform.GetChild(0);
            var projectile = Fire().transform;
            // The near ball is 3 units ahead of the projectile and the far one 6; push is the far
            // ball's force before either bonus, and the asserts take the near ball's as the same.
            near.position = projectile.position + new Vector3(0, 0, 3);
            far.position = projectile.position + new Vector3(0, 0, 6);
            var push = far.rigidbody.addedForce;

            // Explosive reaches only within 4: it pushes the near ball 2.5 along +z and scores it
            // as a hit, leaving the far ball as it was.
            BonusManager.Instance.Execute(BonusTypes.Explosive);
            Assert.Equal("1/40", World.Texts()[0]);
            Assert.Equal(push + new Vector3(0, 0, 2.5f), near.rigidbody.addedForce);
            Assert.Equal(push, far.rigidbody.addedForce);

            // Nuclear reaches the far ball at 6 with a push of 5 along +z but adds no hit, so the
            // counter stays at 1/40.
            BonusManager.Instance.Execute(BonusTypes.Nuclear);
            Assert.Equal("1/40", World.Texts()[0]);
            Assert.Equal(push + new Vector3(0, 0, 5f), far.rigidbody.addedForce);
        }
    }
}
