using UnityEngine;

/// <summary>
/// A pointer position on the screen, in pixels, as GameManager reads it from the mouse.
/// </summary>
public class Finger{
	public float x;
	public float y;
}
