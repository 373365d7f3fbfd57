/*
 * Lets the player switch views with keys 1, 2 and 3, enabling exactly one of three cameras that
 * are found by object name at startup.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
    public class CameraSwitcher : MonoBehaviour
    {
        private Camera camera1;
        private Camera camera2;
        private Camera camera3;

        /// <summary>
        /// The name lookups run only once, so cameras added or renamed after Start are not picked
        /// up.
        /// </summary>
        [UsedImplicitly]
        private void Start()
        {
            camera1 = GameObject.Find("Main Camera").camera;
            camera2 = GameObject.Find("NearCamera").camera;
            camera3 = GameObject.Find("FarCamera").camera;
        }

        /// <summary>
        /// GetKeyDown is true only in the frame the key goes down, so holding a key switches once;
        /// with the else-if chain, when several keys go down in one frame, 1 wins over 2 and 2 over
        /// 3.
        /// </summary>
        [UsedImplicitly]
        private void Update()
        {
            if (UnityEngine.Input.GetKeyDown("1"))
            {
                camera1.enabled = true;
                camera2.enabled = false;
                camera3.enabled = false;
            }
            else if (UnityEngine.Input.GetKeyDown("2"))
            {
                camera1.enabled = false;
                camera2.enabled = true;
                camera3.enabled = false;
            }
            else if (UnityEngine.Input.GetKeyDown("3"))
            {
                camera1.enabled = false;
                camera2.enabled = false;
                camera3.enabled = true;
            }
        }
    }
}
