/*
 * Destroys whatever enters its trigger, taking the parent object instead when there is one so
 * compound objects are removed whole.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Project01.Assets.Scripts.Controllers
{
    public class Floor : MonoBehaviour
    {
        [UsedImplicitly]
        void OnTriggerEnter(Collider other)
        {
            if (other.transform.parent != null)
                Destroy(other.transform.parent.gameObject);
            else
                Destroy(other.gameObject);
        }
    }
}
