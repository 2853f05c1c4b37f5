/*
 * On a reticle hit, hides every object in `desactives`, calls `part.endDown()` and then hides its
 * own GameObject.
 */
using UnityEngine;

public class EventsDown : Events
{
	public Part1s2 part;
	public override void reticle(Vector3 intPos)
	{
		for (int i = 0; i < desactives.Length; i++)
			desactives[i].SetActive(false);
		part.endDown();
		gameObject.SetActive(false);
	}
	public GameObject[] desactives;
}
