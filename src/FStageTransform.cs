/*
 * Holds a position, rotation and scale as plain Unity values.
 */
using UnityEngine;
public struct FStageTransform
{
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localScale;
}
