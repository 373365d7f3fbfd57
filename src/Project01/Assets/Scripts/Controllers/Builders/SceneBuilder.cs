/*
 * Spawns one unrotated copy of BasicScene at SpawnPoint each time BuildObject is called.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers.Builders
{
    public class SceneBuilder : MonoBehaviour
    {
        public GameObject BasicScene;
        public Vector3 SpawnPoint;

        public void BuildObject()
        {
            Instantiate(BasicScene, SpawnPoint, Quaternion.identity);
        }
    }
}
