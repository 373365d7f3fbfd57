/*
 * Sets the shader property _blurSizeXY on this object's material to 8 once at start.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers.Input
{
    public class BlurControl : MonoBehaviour
    {
        private float value;

        private void Start()
        {
            value = 8;
            transform.renderer.material.SetFloat("_blurSizeXY", value);
        }
    }
}
