/*
 * On start, finds the child object named "rostro" and shows the middle tile of a three-by-three
 * texture atlas on it by setting offset (1/3, 1/3) and scale 1/3.
 */
using System.Linq;
using UnityEngine;

public class AssignTextureAtlas : MonoBehaviour
{
    private const float TilingSize = 1f / 3f;
    private const float SecondIndexOffset = 1f / 3f;

    private void Start()
    {
        // Get child meshes
        var childMeshes = GetComponentsInChildren<Transform>();

        // Get Mesh that belongs to the face
        var faceMesh = childMeshes.FirstOrDefault(c => c.gameObject.name == "rostro");
        // Nothing changes when no child has that name.
        if (faceMesh != null)
        {
            // Change face's texture
            faceMesh.renderer.material.mainTextureOffset = new Vector2(SecondIndexOffset, SecondIndexOffset);
            faceMesh.renderer.material.mainTextureScale = new Vector2(TilingSize, TilingSize);
        }
    }
}
