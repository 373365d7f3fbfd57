/*
 * Mirrors Unity touch data: finger, position, deltas, tap count and phase.
 */
using UnityEngine;

public struct FTouch
{
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaTime;
	public int tapCount;
	public TouchPhase phase;
}
