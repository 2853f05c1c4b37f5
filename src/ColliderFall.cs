/*
 * When an object tagged "sussan" enters this trigger, Susan's pointTo component and her GameObject
 * are switched off and the reverb zone is switched on.
 */
using UnityEngine;

public class ColliderFall : MonoBehaviour {
    public Susan s;
    public AudioReverbZone r;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "sussan") {
            s.pointTo.enabled = false;
            s.gameObject.SetActive(false);
            r.enabled = true;
        }
    }
}
