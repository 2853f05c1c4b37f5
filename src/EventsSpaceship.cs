/*
 * Any collider that enters this trigger is switched off at once and then destroyed.
 */
using UnityEngine;

public class EventsSpaceship : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		other.gameObject.SetActive(false);
		Object.Destroy(other.gameObject);
	}
}
