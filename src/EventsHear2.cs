/*
 * On a reticle hit, hides `desactives`, calls `part.endHear1()` and then hides its own GameObject.
 */
using UnityEngine;

public class EventsHear2 : Events
{
    public Part1s2 part;
    public override void reticle(Vector3 intPos)
    {
        for (int i = 0; i < desactives.Length; i++)
            desactives[i].SetActive(false);
        part.endHear1();
        gameObject.SetActive(false);
    }
    public GameObject[] desactives;
}
