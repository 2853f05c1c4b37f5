/*
 * On a reticle hit, hides `desactives`, calls `part.success()` and then hides its own GameObject.
 */
using UnityEngine;

public class EventsThrow : Events
{
    public Part2s2 part;
    public override void reticle(Vector3 intPos)
    {
        for (int i = 0; i < desactives.Length;i++)
            desactives[i].SetActive(false);
        part.success();
        gameObject.SetActive(false);
    }
    public GameObject[] desactives;
}
