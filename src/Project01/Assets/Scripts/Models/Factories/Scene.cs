/*
 * Base for scenes: each variant exposes its instantiated scene object through ScenePrefab.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    abstract class Scene
    {
        internal abstract GameObject ScenePrefab { get;}
    }
}
