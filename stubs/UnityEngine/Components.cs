/*
 * Stand-in for the Unity engine's built-in components and assets (UnityEngine): renderers with a
 * material each, rigidbodies that keep what they are given, colliders found by Physics.OverlapSphere,
 * cameras, lights and audio that keep their settings. Nothing is drawn, simulated or heard.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float value;
            return floats.TryGetValue(propertyName, out value) ? value : 0f;
        }

        internal Material Copy()
        {
            var copy = (Material)CloneObject();
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    public class Renderer : Component
    {
        private Material ownMaterial;

        public bool enabled = true;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }

        internal override Component CloneInto(GameObject owner)
        {
            var copy = (Renderer)base.CloneInto(owner);
            copy.ownMaterial = ownMaterial == null ? null : ownMaterial.Copy();
            return copy;
        }
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public float drag;
        public Vector3 angularVelocity;

        /// <summary>The sum of the forces and impulses it was given.</summary>
        public Vector3 addedForce;

        private bool isSleeping;

        public void AddForce(Vector3 force)
        {
            addedForce = addedForce + force;
        }

        /// <summary>Pushes away from the explosion, falling off linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var offset = transform.position - explosionPosition;
            var distance = offset.magnitude;
            if (distance <= explosionRadius)
            {
                // Here upwardsModifier and mode are ignored, while Unity lifts the explosion point
                // by upwardsModifier and applies the chosen mode; force 10 at distance 2 within
                // radius 5 adds 10 × (1 − 2/5) = 6 along the offset.
                addedForce = addedForce + offset.normalized * explosionForce * (1f - distance / explosionRadius);
            }
        }

        public void Sleep()
        {
            isSleeping = true;
        }

        public void WakeUp()
        {
            isSleeping = false;
        }

        public bool IsSleeping()
        {
            // Only Sleep makes this true here; Unity also puts slow bodies to sleep by itself and
            // wakes them on AddForce.
            return isSleeping;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>What the host delivers with OnCollisionEnter and OnCollisionExit.</summary>
    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }
    }

    public static class Physics
    {
        /// <summary>The active colliders whose objects lie within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            // Distance is measured to each object's position, unlike Unity, which tests the
            // collider's shape, so a wide collider centred outside the radius is missed here.
            return Engine.objects.SelectMany(o => o.components.OfType<Collider>())
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius)
                .ToArray();
        }
    }

    public enum CameraClearFlags
    {
        Skybox,
        SolidColor,
        Depth,
        Nothing
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public CameraClearFlags clearFlags;
    }

    public enum LightType
    {
        Spot,
        Directional,
        Point
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float spotAngle = 30f;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
