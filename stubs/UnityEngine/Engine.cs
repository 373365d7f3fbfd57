/*
 * Stand-in for the Unity engine's player loop: the host (a test or a run) steps time frame by
 * frame, and each step runs Start, FixedUpdate, Update, coroutines, Invoke and delayed Destroy in
 * scaled time. An exception in one callback is logged and the step goes on, as in the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Frames a second when the host steps time.</summary>
        public const int FramesPerSecond = 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();

        internal sealed class Invocation
        {
            internal MonoBehaviour Owner;
            internal string MethodName;
            internal float At;
        }

        /// <summary>Lets game time pass, one frame after another.</summary>
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Mathf.CeilToInt(seconds * FramesPerSecond - 0.001f); frame++)
            {
                Step();
            }
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            Time.Advance(1f / FramesPerSecond);
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.isStarted))
            {
                if (IsLive(behaviour))
                {
                    behaviour.isStarted = true;
                    var routine = Call(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }

            // FixedUpdate runs exactly once per frame here, in step with Update, unlike Unity,
            // which runs it on its own fixed timestep, zero or more times in a frame.
            foreach (var method in new[] { "FixedUpdate", "Update" })
            {
                foreach (var behaviour in behaviours.Where(b => b.isStarted))
                {
                    if (IsLive(behaviour))
                    {
                        Call(behaviour, method);
                    }
                }
            }

            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.Owner == null)
                {
                    coroutine.IsDone = true;
                }
                else if (coroutine.Frame < Time.frameCount && Time.time >= coroutine.ResumeAt)
                {
                    Advance(coroutine);
                }
            }

            coroutines.RemoveAll(c => c.IsDone);

            foreach (var invocation in invokes.Where(i => i.At <= Time.time).ToList())
            {
                invokes.Remove(invocation);
                if (invocation.Owner != null)
                {
                    Call(invocation.Owner, invocation.MethodName);
                }
            }

            foreach (var pair in delayedDestroys.Where(p => p.Value <= Time.time).ToList())
            {
                delayedDestroys.Remove(pair);
                Object.Destroy(pair.Key);
            }

            Input.EndFrame();
        }

        /// <summary>A fresh world: every object is destroyed and the engine's settings go back to their start.</summary>
        public static void Reset()
        {
            foreach (var gameObject in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(gameObject);
            }

            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            delayedDestroys.Clear();
            Time.Reset();
            Input.EndFrame();
            Input.axes.Clear();
            Screen.SetResolution(1024, 768, false);
            Application.hasQuit = false;
            AudioListener.volume = 1f;
            RenderSettings.ambientLight = default(Color);
            Resources.Reset();
            PlayerPrefs.Reload();
        }

        internal static bool IsLive(Behaviour behaviour)
        {
            return behaviour != null && behaviour.enabled && !behaviour.gameObject.isAsset;
        }

        internal static void Advance(Coroutine coroutine)
        {
            coroutine.Frame = Time.frameCount;
            try
            {
                if (!coroutine.Routine.MoveNext())
                {
                    coroutine.IsDone = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
                coroutine.IsDone = true;
                return;
            }

            var wait = coroutine.Routine.Current as WaitForSeconds;
            coroutine.ResumeAt = Time.time + (wait == null ? 0f : wait.Seconds);
        }

        /// <summary>Calls a method by name, as the engine calls its messages, and logs what it throws.</summary>
        internal static object Call(object target, string methodName, params object[] arguments)
        {
            var method = target.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length);
            if (method == null)
            {
                return null;
            }

            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
                return null;
            }
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = CloneTree(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in copy.GetComponentsInChildren<Behaviour>())
            {
                if (behaviour.enabled)
                {
                    // Only OnEnable is sent to the clone's enabled behaviours; Unity calls Awake
                    // before it, and this stub never calls Awake anywhere.
                    Call(behaviour, "OnEnable");
                }
            }

            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { layer = original.layer, tag = original.tag };
            copy.components.Clear();
            copy.components.AddRange(original.components.Select(c => c.CloneInto(copy)));
            if (parent != null)
            {
                copy.transform.Attach(parent);
            }

            foreach (Transform child in original.transform)
            {
                CloneTree(child.gameObject, copy.transform);
            }

            return copy;
        }

        /// <summary>Takes an object out of the world, as a prefab asset that is copied but never runs.</summary>
        internal static void MakeAsset(GameObject gameObject)
        {
            foreach (var transform in gameObject.transform.Descendants())
            {
                foreach (var behaviour in transform.gameObject.components.OfType<Behaviour>().Where(b => b.enabled))
                {
                    Call(behaviour, "OnDisable");
                }

                transform.gameObject.isAsset = true;
                objects.Remove(transform.gameObject);
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// Destruction happens at once and OnDestroy is never sent, unlike Unity, where Destroy
        /// takes effect only after the current frame's Update loop and then calls OnDestroy.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            var gameObject = obj as GameObject;
            var component = obj as Component;
            if (gameObject != null)
            {
                gameObject.transform.parent = null;
                foreach (var transform in gameObject.transform.Descendants().ToList())
                {
                    foreach (var part in transform.gameObject.components.ToList())
                    {
                        DestroyNow(part);
                    }

                    transform.gameObject.isDestroyed = true;
                    objects.Remove(transform.gameObject);
                }
            }
            else if (component != null)
            {
                var behaviour = component as Behaviour;
                if (behaviour != null && behaviour.enabled && !component.gameObject.isAsset && !component.isDestroyed)
                {
                    Call(behaviour, "OnDisable");
                }

                component.isDestroyed = true;
            }
            else
            {
                obj.isDestroyed = true;
            }
        }
    }
}
