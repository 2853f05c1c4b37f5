using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Collects the children whose names contain rock_move. changed shows them and hides rock_merged,
/// while desactives stops the animator and hides them.
/// </summary>
public class SceneRock : MonoBehaviour {
	public GameObject rock_merged;
	public Animator a;
	public List<GameObject> lists = new List<GameObject>();
	void Start () {
		// Only direct children are scanned, once, so calling changed or desactives before Start
		// finds an empty list.
		for(int x = 0 ; x < transform.childCount; x++) {
			GameObject g = transform.GetChild(x).gameObject;
			if(g.name.IndexOf("rock_move")>=0) {
					lists.Add(g);
			}
		}
	}

	public void changed() {
		for(int x = 0 ; x < lists.Count; x++) {
			lists[x].SetActive(true);
		}
		rock_merged.SetActive(false);
	}

	public void desactives() {
		a.Stop();
		a.enabled = false;
		for(int x = 0 ; x < lists.Count; x++) {
			lists[x].SetActive(false);
		}
	}
}
