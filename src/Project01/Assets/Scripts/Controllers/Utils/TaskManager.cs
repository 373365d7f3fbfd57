/*
 * Runs Task coroutines on an engine object of its own. A TaskState walks its coroutine step by
 * step, waits between steps while paused, and raises Finished once when the coroutine ends, with
 * manual true when Stop ended it.
 */
using System.Collections;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers.Utils
{
    public class TaskManager : MonoBehaviour
    {
        /// <summary>
        /// Made by the first CreateTask call and shared by every task; Start runs on it, so a
        /// TaskState built directly needs CreateTask to have run before.
        /// </summary>
        private static TaskManager _singleton;

        public class TaskState
        {
            public delegate void FinishedHandler(bool manual);

            private readonly IEnumerator coroutine;
            private bool stopped;

            public TaskState(IEnumerator c)
            {
                coroutine = c;
            }

            public event FinishedHandler Finished;

            public bool Running { get; private set; }

            public bool Paused { get; private set; }

            public void Pause()
            {
                Paused = true;
            }

            public void Unpause()
            {
                Paused = false;
            }

            public void Start()
            {
                Running = true;
                _singleton.StartCoroutine(CallWrapper());
            }

            public void Stop()
            {
                stopped = true;
                Running = false;
            }

            /// <summary>
            /// Each engine step moves the wrapped coroutine one step and yields its Current, so
            /// whatever it yields, such as a wait, delays the wrapper in the same way.
            /// </summary>
            private IEnumerator CallWrapper()
            {
                while (Running)
                {
                    if (Paused)
                    {
                        // While paused the coroutine is not moved; the wrapper yields null and
                        // checks again on the next step.
                        yield return null;
                    }
                    else if (coroutine.MoveNext())
                    {
                        yield return coroutine.Current;
                    }
                    else
                    {
                        // A natural end, so stopped stays false and Finished gets manual false;
                        // after Stop the loop ends at its next check without moving the coroutine
                        // again.
                        Running = false;
                    }
                }

                FinishedHandler handler = Finished;
                if (handler != null)
                {
                    handler(stopped);
                }
            }
        }

        /// <summary>
        /// The task comes back not yet running; Start begins it.
        /// </summary>
        public static TaskState CreateTask(IEnumerator coroutine)
        {
            if (_singleton == null)
            {
                _singleton = new GameObject("TaskManager").AddComponent<TaskManager>();
            }

            return new TaskState(coroutine);
        }
    }
}
