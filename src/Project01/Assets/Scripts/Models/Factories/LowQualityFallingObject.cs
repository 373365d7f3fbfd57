/*
 * A falling object whose rigidbody is on the first child of the spawned root; GetChild(0) throws
 * if the root has no children.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class LowQualityFallingObject : FallingObject
    {
        internal override Rigidbody Rigidbody
        {
            get { return _fallingObject.transform.GetChild(0).rigidbody; }
        }
    }
}
