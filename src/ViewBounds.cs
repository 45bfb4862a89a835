/*
 * Holds the world-space edges of the visible area; insects compare their y with bottom.
 */
using UnityEngine;

public class ViewBounds{

	public float left;
	public float right;
	public float top;
	public float bottom;

}
