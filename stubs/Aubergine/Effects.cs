/*
 * Stand-in for the Aubergine camera image effects (a renderer, not rebuilt): components that can be
 * enabled and disabled, and draw nothing.
 */
using UnityEngine;

namespace Aubergine
{
    public class PP_DreamBlurColor : MonoBehaviour
    {
    }

    public class PP_NightVisionV2 : MonoBehaviour
    {
    }

    public class PP_Pulse : MonoBehaviour
    {
    }
}
