/*
 * execute flips the active state of each non-null object in actives.
 */
using UnityEngine;

public class UtilsActive : MonoBehaviour {
	public GameObject[] actives;
	public void execute(){
		for(int a = 0 ; a < actives.Length ; a++){
			GameObject g = actives[a];
			if(g != null){
				g.SetActive(!g.activeSelf);
			}
		}
	}
}
