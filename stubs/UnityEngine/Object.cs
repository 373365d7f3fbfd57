/*
 * Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, game objects,
 * components and behaviours with the life cycle that Engine runs when the host steps time.
 * Nothing is drawn or simulated; these classes only keep the state that the game changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects keep only a name, a destroyed flag and their links: a GameObject owns a component
    /// list whose first entry is its Transform and adds itself to Engine.objects when made.
    /// Behaviours get OnEnable and OnDisable by reflection through Engine.Call, and none of these
    /// calls is sent while the object is a prefab asset.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool isDestroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>As in the engine, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = ReferenceEquals(a, null) || a.isDestroyed;
            bool bIsNull = ReferenceEquals(b, null) || b.isDestroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other == null ? isDestroyed : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object original)
        {
            var gameObject = original as GameObject;
            // A component or other non-GameObject is copied alone, member by member, and the copy
            // still points at the original's GameObject, unlike Unity, which clones the whole
            // GameObject and returns the matching component.
            return gameObject != null
                ? Engine.Clone(gameObject, gameObject.transform.position, gameObject.transform.rotation)
                : (Object)original.MemberwiseClone();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var gameObject = original as GameObject;
            return gameObject != null ? Engine.Clone(gameObject, position, rotation) : Instantiate(original);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }

            if (t > 0f)
            {
                Engine.DestroyLater(obj, t);
            }
            else
            {
                Engine.DestroyNow(obj);
            }
        }

        internal Object CloneObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.isDestroyed = false;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            var transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Light light
        {
            get { return GetComponent<Light>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            // Only OnEnable is sent here, not Awake, which Unity calls before it.
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            var behaviour = component as Behaviour;
            if (behaviour != null && !isAsset)
            {
                Engine.Call(behaviour, "OnEnable");
            }

            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return transform.Descendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        /// <summary>Calls the method on every component that has one, as the engine's physics does for collisions.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A component gets the call only if it has a method of that name taking exactly one
            // parameter; Unity also calls a receiver with no parameters and by default logs an
            // error when no component has the method, which this stub never does.
            foreach (var component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name match is found, the earliest made first; Unity also accepts a
            // path with slashes and follows it through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is never defined just matches nothing here, unlike Unity, which throws
            // for an undefined tag.
            return Engine.objects.Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Renderer renderer
        {
            get { return gameObject.renderer; }
        }

        public Rigidbody rigidbody
        {
            get { return gameObject.rigidbody; }
        }

        public Camera camera
        {
            get { return gameObject.camera; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal virtual Component CloneInto(GameObject owner)
        {
            var copy = (Component)CloneObject();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (!gameObject.isAsset && !isDestroyed)
                    {
                        Engine.Call(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isStarted;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { Owner = this, MethodName = methodName, At = Time.time + time });
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Any(i => i.Owner == this && i.MethodName == methodName);
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.Owner == this);
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = this, Routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        internal override Component CloneInto(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneInto(owner);
            copy.isStarted = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal System.Collections.IEnumerator Routine;
        internal float ResumeAt;
        internal int Frame;
        internal bool IsDone;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Transform : Component, System.Collections.IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The world position, rotation and scale stay as they were, as in the engine.
                var worldPosition = position;
                var worldRotation = rotation;
                var worldScale = lossyScale;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }

                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }

                position = worldPosition;
                rotation = worldRotation;
                var parentScale = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                return parentTransform == null
                    ? localPosition
                    : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                }
                else
                {
                    var local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                    var scale = parentTransform.lossyScale;
                    localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
                }
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>Degrees from 0 to 360 about z, then x, then y, as Quaternion.Euler takes them.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var q = rotation;
                var x = Math.Asin(Math.Max(-1f, Math.Min(1f, 2f * (q.w * q.x - q.y * q.z))));
                var y = Math.Atan2(2f * (q.x * q.z + q.w * q.y), 1f - 2f * (q.x * q.x + q.y * q.y));
                var z = Math.Atan2(2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }

            set { rotation = Quaternion.Euler(value); }
        }

        private static float Degrees(double radians)
        {
            var degrees = (float)(radians * 180.0 / Math.PI);
            return degrees < 0f ? degrees + 360f : degrees;
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                // Throws InvalidOperationException, where Unity throws UnityException with the
                // same message.
                throw new InvalidOperationException("Transform child out of bounds");
            }

            return children[index];
        }

        /// <summary>Turns by the Euler angles about the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(eulerAngles);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        internal override Component CloneInto(GameObject owner)
        {
            return new Transform { gameObject = owner, localPosition = localPosition, localRotation = localRotation, localScale = localScale };
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal IEnumerable<Transform> Descendants()
        {
            yield return this;
            foreach (var descendant in children.ToList().SelectMany(c => c.Descendants()))
            {
                yield return descendant;
            }
        }
    }
}
