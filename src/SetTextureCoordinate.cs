/*
 * On start, gives the child named "rostro" a randomly chosen column of a three-by-three texture
 * atlas, always in the row at vertical offset 2/3.
 */
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class SetTextureCoordinate : MonoBehaviour
{
    private const int TileDivision = 3;
    private const float FirstIndexOffset = 0f;
    private const float SecondIndexOffset = 1f / 3f;
    private const float ThirdIndexOffset = 2f / 3f;

    private void Start()
    {
        // Integer Range excludes the upper bound, so the result is 0, 1 or 2, giving horizontal
        // offsets 0, 1/3 or 2/3.
        var randomTexture = Random.Range(0, TileDivision);

        // Get child meshes
        var childMeshes = GetComponentsInChildren<Transform>();

        // Get Mesh that belongs to the face
        var faceMesh = childMeshes.FirstOrDefault(c => c.gameObject.name == "rostro");
        if (faceMesh != null)
        {
            // Change face's texture
            faceMesh.renderer.material.mainTextureOffset = new Vector2((float)randomTexture / TileDivision, ThirdIndexOffset);
        }
    }
}
