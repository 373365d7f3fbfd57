/*
 * Wraps a coroutine in a TaskManager.TaskState, forwards start, stop, pause and status calls to
 * it, and re-raises its completion as this object's Finished event.
 */
using System.Collections;

namespace Project01.Assets.Scripts.Controllers.Utils
{
    public class Task
    {
        public delegate void FinishedHandler(bool manual);

        private TaskManager.TaskState task;

        // Creates a new task for the coroutine
        public Task(IEnumerator c, bool autoStart = true)
        {
            // Subscribing before the optional start means Finished is wired up by the time the
            // coroutine can run.
            task = TaskManager.CreateTask(c);
            task.Finished += TaskFinished;

            if (autoStart) Start();
        }

        // An event that is called when the coroutine is finished.
        public event FinishedHandler Finished;

        // Is the coroutine currently running?
        public bool Running
        {
            get { return task.Running; }
        }

        // Is the coroutine currently paused?
        public bool Paused
        {
            get { return task.Paused; }
        }

        // Begin the execution of the coroutine
        public void Start()
        {
            task.Start();
        }

        // Stop the coroutine.
        public void Stop()
        {
            task.Stop();
        }

        // Pause the code.
        // It can be resumed with Task.Unpause()
        public void Pause()
        {
            task.Pause();
        }

        // Resume a paused coroutine
        public void Unpause()
        {
            task.Unpause();
        }

        private void TaskFinished(bool manual)
        {
            // Copying the delegate to a local before the null check keeps a handler removed on
            // another thread from causing a null call between the check and the invoke.
            FinishedHandler handler = Finished;
            if (handler != null)
            {
                handler(manual);
            }
        }
    }
}
