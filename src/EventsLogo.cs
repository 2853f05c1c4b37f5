/*
 * A reticle hit starts the game through part, then hides the parent object and destroys it half a
 * second later.
 */
using UnityEngine;

public class EventsLogo : Events {
	public Part1 part;
	
	public override void reticle (Vector3 intPos)
	{
		part.stargame();
        transform.parent.gameObject.SetActive(false);
        Invoke("destroytime",0.5f);
        Object.Destroy(transform.parent.gameObject, .5f);
	}
}
