/*
 * Drives this object through a tunnel. Load gathers waypoint groups from fixed child indexes of
 * events4. run follows the points path, and each Sphere trigger turns the object toward the next
 * point. Other named triggers switch to slow-down, go, end-of-tunnel and col tweens, each
 * reporting to part. Load must run before run, left, right, endtunnel or touchcol, because those
 * read the arrays and transforms it fills. index counts Sphere hits and is reset by run, left,
 * right and Restart.
 */
using UnityEngine;

public class FallTunnel : MonoBehaviour {
	
	public Transform[] points;
	public Transform paraslow;
	public Transform[] points_exit;
	public Transform[] points_go;
	public Transform endtunnel1;
	public Transform endtunnel2;
	public int index;
	public Part3s2 part;
	public Transform events4;
	public Vector3 posInit;
	public float first_t_mov = 10;
	public float t_mov = 100;
	public float t_rot = 100;
	public float t_paraslow = 20;
	public float t_end1 = 3;
	public float t_end2 = 3;
	public float t_go = 3;	
	public float t_exit = 3;
	// Use this for initialization
	public void Load (Transform events4,Player player) {
		// Child 1 of events4 holds the main path, and its children become points in order.
		this.events4 = events4;
		posInit = player.cardboardMain.position;
		Transform p = events4.GetChild(1);
		points = new Transform[p.childCount];
		for(int a = 0 ; a< p.childCount ; a++) {
			points[a] = p.GetChild(a);
		}
		p.gameObject.SetActive(true);
		points[0] = p.GetChild(0);
		// Point 0 is moved onto the player's current position and rotation, so the path begins at
		// the player's pose.
		points[0].position = player.cardboardMain.position;
		points[0].rotation = player.cardboardMain.rotation;
		// Children 4, 3, 2 and 12 of events4 supply the slow-down target, the exit path, the go
		// path and the two end targets. Each group is activated here.
		paraslow = events4.GetChild (4);
		paraslow.gameObject.SetActive(true);
		Transform exit = events4.GetChild (3);
		exit.gameObject.SetActive(true);
		points_exit = new Transform[exit.childCount];

		for (int a = 0; a< exit.childCount; a++) {
			points_exit[a] = exit.GetChild(a);
		}
		Transform go = events4.GetChild (2);
		go.gameObject.SetActive(true);
		points_go = new Transform[go.childCount];
		for (int a = 0; a< go.childCount; a++) {
			points_go[a] = go.GetChild(a);
		}
		Transform end = events4.GetChild (12);
		endtunnel1 = end.GetChild (0);
		endtunnel2 = end.GetChild (1);
		end.gameObject.SetActive(true);

	}
	public void run(){
		index = 0;
		// Clears tweens on this object so an earlier move does not run alongside the new path.
		iTween.Stop(gameObject);
		Transform t = points[index];

		 // With a path, MoveTo visits every point over t_mov seconds. Rotation is tweened
		 // separately, toward one point at a time.
		 iTween.MoveTo(gameObject,iTween.Hash("path",points,"time",t_mov,"easetype",iTween.EaseType.linear));
		 iTween.RotateTo(gameObject,iTween.Hash("rotation",t.eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));

		 enabled = true;
	}

	/// <summary>
	/// Advances to the next point and rotates toward it. Past the last point it clears enabled and
	/// calls part.end_tunnel. With 5 points, the fifth Sphere hit makes index 5 and ends the
	/// tunnel.
	/// </summary>
	void onmov(){
		index ++;
		if(index <= points.Length-1){
			Transform t = points[index];
			iTween.RotateTo(gameObject,iTween.Hash("rotation",t.eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));
		}else{
			enabled = false;
			part.end_tunnel();
		}

	}

	void OnTriggerEnter(Collider other){
		
		// Names are tested in order. Any name containing Sphere counts as a waypoint, including
		// Sphere (3). That one also toggles events4 child 14 and calls desactives on a SceneRock
		// nested in part.scene3.
		if(other.name.IndexOf("Sphere")>=0){
			onmov();

			if(other.name == "Sphere (3)"){
				events4.GetChild(14).GetComponent<UtilsActive>().execute();
				part.scene3.transform.GetChild(1).GetChild(3).GetComponent<SceneRock>().desactives();
			}
		}else	if(other.name=="last"){
			// iTween.Stop with no arguments stops every running tween in the scene, not only this
			// object's.
			iTween.Stop();
			iTween.RotateTo(gameObject,iTween.Hash("rotation",paraslow.eulerAngles,"time",t_paraslow,"easetype",iTween.EaseType.linear));
		 	iTween.MoveTo(gameObject,iTween.Hash("position",paraslow.position,"time",t_paraslow,"easetype",iTween.EaseType.linear));
			part.mov_slow();
		}else if(other.name=="parasslow"){
			part.end_slow();
		}else if(other.name == "go"){
			part.go_tunnel();
		}else if(other.name == "endtunnel") {
			endtunnel();
			part.end_tunnel();
		}else if(other.name == "col") {
			touchcol();
			part.touch_col();
		}
	}

	/// <summary>
	/// Follows points_exit over t_exit and turns toward its first point.
	/// </summary>
	public void left() {
		index = 0;
		iTween.Stop();
		iTween.MoveTo(gameObject,iTween.Hash("path",points_exit,"time",t_exit,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("rotation",points_exit[0].eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));
	}

	/// <summary>
	/// Follows points_go over t_go. Unlike left, it starts no rotation tween.
	/// </summary>
	public void right() {
		index = 0;
		iTween.Stop();
		iTween.MoveTo(gameObject,iTween.Hash("path",points_go,"time",t_go,"easetype",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Resets only the Sphere counter and leaves running tweens untouched.
	/// </summary>
	public void Restart() {
		index = 0;
	}

	/// <summary>
	/// Reached from the endtunnel trigger: stops all tweens, then moves and rotates to endtunnel1.
	/// </summary>
	public void endtunnel() {
		iTween.Stop();
		iTween.MoveTo(gameObject,iTween.Hash("position",endtunnel1.position,"time",t_end1,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("rotation",endtunnel1.eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));
	}

	/// <summary>
	/// Reached from the col trigger: stops all tweens, then moves and rotates to endtunnel2.
	/// </summary>
	public void touchcol(){
		iTween.Stop();
		iTween.MoveTo(gameObject,iTween.Hash("position",endtunnel2.position,"time",t_end2,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("rotation",endtunnel2.eulerAngles,"time",t_rot,"easetype",iTween.EaseType.linear));
	}
}
