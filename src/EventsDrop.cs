/*
 * On a reticle hit, hides `desactives`, calls `part.begin_drop()` and hides its parent GameObject
 * rather than itself.
 */
using UnityEngine;

public class EventsDrop : Events
{
    public Part3s2 part;
    public override void reticle(Vector3 intPos)
    {
        for (int i = 0; i < desactives.Length; i++)
            desactives[i].SetActive(false);
        part.begin_drop();
        transform.parent.gameObject.SetActive(false);
    }
    public GameObject[] desactives;
}
