/*
 * A falling object whose rigidbody sits on the spawned root object itself, not on a child.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class FallingBall : FallingObject
    {
        internal override Rigidbody Rigidbody
        {
            get { return _fallingObject.rigidbody; }
        }

      
        
    }
}
