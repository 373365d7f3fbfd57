/*
 * Checks the small per-object scripts and the coroutine wrapper `Task` against the simulated
 * engine. Each test builds bare GameObjects, adds the script it checks, advances `Engine` with
 * `Step` or `Run`, then reads back materials, transforms, audio volume or recorded steps. Because
 * the class derives from `GameTest`, every test begins with a reset world and empty player prefs.
 */
using System.Collections;
using System.Collections.Generic;
using Project01.Assets.Scripts.Controllers;
using Project01.Assets.Scripts.Controllers.Builders;
using Project01.Assets.Scripts.Controllers.Input;
using Project01.Assets.Scripts.Controllers.Utils;
using UnityEngine;
using Xunit;

namespace Project01.Tests
{
    /// <summary>The small scripts that the level objects carry, and the tasks.</summary>
    public class ObjectTests : GameTest
    {
        /// <summary>
        /// Adds a child named "rostro" under the given object and gives it a Renderer. The texture
        /// scripts are expected to change that child's material, so the material is returned for
        /// the asserts.
        /// </summary>
        private static Material Face(GameObject cart)
        {
            var face = Level.Child(cart, "rostro", "Untagged");
            return face.AddComponent<Renderer>().material;
        }

        [Fact]
        public void FaceTexturesShowATileOfTheAtlas()
        {
            var assigned = new GameObject("personaje");
            assigned.AddComponent<AssignTextureAtlas>();
            var middle = Face(assigned);
            var random = new GameObject("personaje");
            random.AddComponent<SetTextureCoordinate>();
            var topRow = Face(random);

            // One Step lets both texture scripts run their start logic before the offsets are
            // read.
            Engine.Step();

            // The atlas is three tiles a side, so a tile has scale 1/3. The assigning script picks
            // the middle tile at (1/3, 1/3). The random one stays in the row at y 2/3 and may take
            // any of the three column offsets.
            Assert.Equal(new Vector2(1f / 3f, 1f / 3f), middle.mainTextureOffset);
            Assert.Equal(new Vector2(1f / 3f, 1f / 3f), middle.mainTextureScale);
            Assert.Equal(2f / 3f, topRow.mainTextureOffset.y);
            Assert.Contains(topRow.mainTextureOffset.x, new[] { 0f, 1f / 3f, 2f / 3f });
        }

        [Fact]
        public void SmallScriptsMoveBlurAndBuild()
        {
            var mover = new GameObject("Mover").AddComponent<MoveScript>();
            var blurred = new GameObject("Blurred");
            blurred.AddComponent<Renderer>();
            blurred.AddComponent<BlurControl>();
            var builder = new GameObject("Builder").AddComponent<SceneBuilder>();
            builder.BasicScene = new GameObject("BasicScene");
            builder.SpawnPoint = new Vector3(1, 2, 3);

            // All three results are read after one simulated second of frames. BuildObject runs
            // after that and should place a clone of BasicScene at SpawnPoint, found under Unity's
            // "(Clone)" name.
            Engine.Run(1f);
            builder.BuildObject();

            Assert.Equal(-0.1f, mover.transform.position.x, 4);
            Assert.Equal(8f, blurred.renderer.material.GetFloat("_blurSizeXY"));
            Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("BasicScene(Clone)").transform.position);
        }

        [Fact]
        public void LoudnessFollowsItsCurveBothWays()
        {
            var source = new GameObject("Audio").AddComponent<AudioSource>();

            // A loudness of 0.5 gives a source volume of about 0.316, and GetLoudness maps it back
            // to 0.5. Writing 2 to the listener loudness reads back as 1, and the listener volume
            // is 1.
            source.SetLoudness(0.5f);
            Loudness.OfListener = 2f;

            Assert.Equal(0.316f, source.volume, 3);
            Assert.Equal(0.5f, source.GetLoudness(), 4);
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal(1f, Loudness.OfListener);
        }

        /// <summary>
        /// Each step is recorded before a one-second wait. The three steps therefore land about one
        /// simulated second apart.
        /// </summary>
        private static IEnumerator Count(List<int> steps)
        {
            for (int i = 1; i <= 3; i++)
            {
                steps.Add(i);
                yield return new WaitForSeconds(1f);
            }
        }

        [Fact]
        public void TaskRunsPausesAndTellsWhetherItWasStopped()
        {
            var steps = new List<int>();
            var finished = new List<bool>();
            var task = new Task(Count(steps));
            task.Finished += finished.Add;

            // A pause right after creation still lets step 1 in, as the [1] after two seconds
            // shows.
            task.Pause();
            Engine.Run(2f);
            Assert.Equal(new[] { 1 }, steps);
            task.Unpause();
            // After Unpause, 3.1 seconds covers the remaining waits, so the task ends by itself
            // and Finished reports false. The task stopped before any frame reports true.
            Engine.Run(3.1f);
            Assert.Equal(new[] { 1, 2, 3 }, steps);
            Assert.Equal(new[] { false }, finished);
            Assert.False(task.Running);

            var stopped = new Task(Count(new List<int>()));
            stopped.Finished += finished.Add;
            stopped.Stop();
            Engine.Run(1.1f);
            Assert.Equal(new[] { false, true }, finished);
        }
    }
}
