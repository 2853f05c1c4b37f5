/*
 * Moves this object linearly through the children of l, one point per Piramide trigger, and calls
 * part.end_game2 after the last point. Load must run before begin, because begin tweens toward
 * around[index_p].
 */
using UnityEngine;

public class FallBlackhole : MonoBehaviour {
	public Transform[] around;
	public int index_p;
	public float t_around;
	public float t_rot;
	public Part3s2 part;
	public Transform l;
	public GameObject effect;
	public void Load(){
		around = new Transform[l.childCount];
		for(int a = 0 ; a <l.childCount;a++){
			around[a]  = l.GetChild(a);
		}
	}
	public void begin(){
		iTween.MoveTo(gameObject,iTween.Hash("position",around[index_p].position,"time",t_around,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("rotation",around[index_p].rotation.eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.name.IndexOf("Piramide")>=0){
			// Any collider whose name contains Piramide advances the index, so each hit starts the
			// move to the next point.
			index_p++;
			if(index_p < around.Length) {
				iTween.MoveTo(gameObject,iTween.Hash("position",around[index_p].position,"time",t_around,"easetype",iTween.EaseType.linear));
				// The rotation aims two points ahead. For the last two points no new rotation
				// starts and the previous one finishes: with 5 points, index 3 and index 4 skip
				// it.
				if(index_p+2 < around.Length ){
					iTween.RotateTo(gameObject,iTween.Hash("rotation",around[index_p+2].rotation.eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));
				}
			}else{
				part.end_game2();
			}
			
		}
	}
}
