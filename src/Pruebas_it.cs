/*
 * On start, moves this object to where t is at that moment over eight seconds, slowing toward the
 * end.
 */
using UnityEngine;

public class Pruebas_it : MonoBehaviour {

	public Transform t;
	// Use this for initialization
	void Start () {
		iTween.MoveTo(this.gameObject,
		              iTween.Hash("position",t.position,
		                          "time",8,
		                          "easetype", iTween.EaseType.easeOutCirc
		                          )
		              );
	}
}
