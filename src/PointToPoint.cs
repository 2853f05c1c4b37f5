using UnityEngine;

/// <summary>
/// Moves the object along the waypoint path every frame.
/// </summary>
public class PointToPoint : MonoBehaviour {

    public Transform[] waypointArray;
    float currentPathPercent=0;
    public float percentsPerSecond=0.02f;

    void Update () {
        // At 0.02 per second the whole path takes 50 s; the object then stays at the last point.
        currentPathPercent = Mathf.Clamp01(currentPathPercent + percentsPerSecond * Time.deltaTime);
        iTween.PutOnPath (gameObject,waypointArray,currentPathPercent);
    }
}
