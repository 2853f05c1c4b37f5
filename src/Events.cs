using UnityEngine;

/// <summary>
/// Base of every gaze target: the reticle calls reticle with the gazed point once its fill is
/// complete.
/// </summary>
public class Events : MonoBehaviour {
	public virtual void reticle(Vector3 intPos) { }
}
