/*
 * Moves the object left at 0.1 world units per second, independent of frame rate.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    private void Update()
    {
       transform.position = transform.position + (Vector3.left * 100 / 1000 ) * Time.deltaTime;
    }
}
