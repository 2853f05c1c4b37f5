/*
 * Moves the car along a chain of waypoint tweens and reports to part when it hits something or
 * finishes. Begin tweens rotation and position toward points[0]. Each rotation completion calls
 * onrot, which advances index and tweens to the next point, so the rotation times set the pace of
 * the chain, not the move times. Touching the collider named Plane3 stops the car's tweens and
 * calls part.endcar. BeginEnd2 runs one tween to pointEnd, and its rotation completion calls
 * part.endcar2.
 */
using UnityEngine;

public class Car : MonoBehaviour {

    public Part3s2 part;
    public int index=0;
    public Transform[] points;
    public Transform pointEnd;

    public float t_mov_end2;
    public float t_rot_end2;

    public float []t_rot;
    public float []t_mov;

    public GameObject beginSound;
    public GameObject endSound;
    public GameObject endSound2;

    public Vector3 posInit;
    public Quaternion rotInit;

    public GameObject effectCar;

    /// <summary>
    /// Restart restores the pose saved here, so this must be the car's placement before any tween
    /// runs.
    /// </summary>
    void Start(){
        posInit=transform.position;
        rotInit=transform.rotation;
    }

	public void Begin(){

         beginSound.SetActive(true);
         effectCar.SetActive(true);

         // Resetting index lets Begin run again after Restart. t_rot and t_mov need at least as
         // many entries as points.
         index=0;
         iTween.RotateTo(gameObject,iTween.Hash("rotation",points[index].eulerAngles,"time",t_rot[index],"oncomplete","onrot","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
         iTween.MoveTo(gameObject,iTween.Hash("position",points[index].position,"time",t_mov[index],"oncomplete","onmov","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));

    }

    void onrot(){

        index++;

        // With three points, onrot raises index to 1 and then 2 and tweens on; at 3 the chain ends
        // and the car stays at the last point.
        if(index<=points.Length-1){

            part.update_car(index);

            iTween.RotateTo(gameObject,iTween.Hash("rotation",points[index].eulerAngles,"time",t_rot[index],"oncomplete","onrot","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
            iTween.MoveTo(gameObject,iTween.Hash("position",points[index].position,"time",t_mov[index],"oncomplete","onmov","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
        }

    }

    void onmov(){
    }

    void OnTriggerEnter(Collider other){

    if(other.name=="Plane3"){
            beginSound.SetActive(false);
            endSound.SetActive(true);
            iTween.Stop(this.gameObject);

            part.endcar();
        }

    }

    public void BeginEnd2(){

        iTween.RotateTo(gameObject,iTween.Hash("rotation",pointEnd.eulerAngles,"time",t_rot_end2,"oncomplete","onrot2","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
        iTween.MoveTo(gameObject,iTween.Hash("position",pointEnd.position,"time",t_mov_end2,"oncomplete","onmov2","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));

    }

    void onrot2(){
        endSound2.SetActive(true);

        part.endcar2();
    }

    void onmov2(){
    }
 
 
    public void Restart(){

        endSound.GetComponent<AudioSource>().Stop();
        endSound.SetActive(false);

        beginSound.GetComponent<AudioSource>().Stop();
        beginSound.SetActive(false);

        endSound2.GetComponent<AudioSource>().Stop();
        endSound2.SetActive(false);

        transform.position=posInit;
        transform.rotation=rotInit;

        effectCar.SetActive(false);

    }

   
}
