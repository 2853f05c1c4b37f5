/*
 * Handles a thrown bottle's trigger contacts. On a qualifying hit it stops the PointToPoint
 * motion, breaks the bottle into loose physics pieces, plays its sound and reports to the Part2s2
 * instance. A "Head" hit ends the game unless part.isSuccess is already true. Anything tagged
 * "sussan" triggers endThrow. Both Susan and "Plane (1)" break the bottle, but only the head and
 * the plane remove it 1.5 seconds later.
 */
using UnityEngine;

public class Bottle : MonoBehaviour {
    public Rigidbody r;
    public CapsuleCollider cc;
    public AudioSource au;
    public MeshCollider[] mc;
    public Rigidbody[] rb;
    public Part2s2 part;
    public PointToPoint p;
    public AudioSource effectThrow;
    public GameObject reticle;
    public float t_time = 2f;

    private void OnCollisionEnter(Collision collision)
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Head")
        {
            if (!part.isSuccess)
            {
                p.enabled = false;
                // rb and mc are paired by index, so mc must hold at least rb.Length entries; each
                // piece gets its collider enabled and its body released together.
                for (int i = 0; i < rb.Length; i++)
                {
                    mc[i].enabled = true;
                    rb[i].isKinematic = false;
                }
                au.Play();
                r.isKinematic = true;
                cc.enabled = false;
                reticle.SetActive(false);
                // The head's SphereCollider is switched off so the same head cannot run this
                // branch a second time.
                other.GetComponent<SphereCollider>().enabled = false;
                effectThrow.Play();
                part.gameOver();
                // The string must match the destroy method below, because Invoke looks the method
                // up by name.
                Invoke("destroy", 1.5f);
            }
        }
        else
        {
            if (other.gameObject.tag == "sussan") {
                part.endThrow();
            }
            if (other.name=="Plane (1)" || other.gameObject.tag=="sussan" ) {
                p.enabled = false;
                for (int i = 0; i < rb.Length; i++)
                {
                    mc[i].enabled = true;
                    rb[i].isKinematic = false;
                }
                au.Play();
                r.isKinematic = true;
                cc.enabled = false;
                // A hit on Susan leaves the broken bottle in the scene; only the plane schedules
                // removal.
                if (other.name=="Plane (1)")
                Invoke("destroy", 1.5f);
            }
        }
    }
    public void destroy()
    {
        Destroy(this.gameObject);
    }
}
