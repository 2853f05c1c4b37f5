using UnityEngine;

public class JointForward : MonoBehaviour {
	
	public Transform obj;
	Vector3 old;
	
	// Use this for initialization
	void Start () {
		old=new Vector3(obj.position.x,transform.position.y,obj.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		// Flattens the target to this object's height so LookAt only yaws, never pitches.
		Vector3 point=new Vector3(obj.position.x,transform.position.y,obj.position.z);
		old=point;
		transform.LookAt(point);
	}
	
	public void Desactive(){
		this.enabled=false;
	}
}
