/*
 * On start, rotates this object's x angle to 300 degrees over one second at a constant rate.
 */
using UnityEngine;

public class Pruebas : MonoBehaviour {
	public Player player;
	// Use this for initialization
	void Start () {
        iTween.RotateTo(this.gameObject, iTween.Hash("x", 300, "time", 1, "easetype", iTween.EaseType.linear));
	}
}
