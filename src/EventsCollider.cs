/*
 * Ends the drop step when an object named "GvrMain" enters the trigger: it calls `end_drop` or
 * `end_drop2` depending on `part.success`, then sets `enabled` to false.
 */
using UnityEngine;

public class EventsCollider : MonoBehaviour
{
    public Part3s2 part;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "GvrMain")
        {
            if (!part.success)
                part.end_drop();
            else
                part.end_drop2();
            enabled = false;
        }
    }
}
