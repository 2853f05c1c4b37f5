/*
 * Holds a move duration and a rotation duration, 5 and 3 seconds by default.
 */
using UnityEngine;

public class TimePoints : MonoBehaviour {
	public float time_move = 5f;
	public float time_rot = 3f;
	
}
