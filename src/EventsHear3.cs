/*
 * On a reticle hit, hides `desactives`, calls `part.endHear()` and then hides its own GameObject.
 */
using UnityEngine;

public class EventsHear3 : Events
{
    public Part2s2 part;
    public override void reticle(Vector3 intPos)
    {
        for (int i = 0; i < desactives.Length; i++)
            desactives[i].SetActive(false);
        part.endHear();
        gameObject.SetActive(false);
    }
    public GameObject[] desactives;
}
