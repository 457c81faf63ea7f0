/*
 * Holds a box's point value and color string for other scripts.
 */
using UnityEngine;

public class GBox : MonoBehaviour {
	public int point;
	public string color;
}
