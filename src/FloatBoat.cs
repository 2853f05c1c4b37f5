/*
 * Makes an object bob on a sine wave around its starting height and rock about its forward axis.
 * An optional effect transform gets the same bob and rock, in step with the object.
 */
using UnityEngine;

public class FloatBoat : MonoBehaviour {
	public float amplitude;
	public float speed;
	private float tempVal;
	private Vector3 tempPos;

    public float horizontal;
    public Transform effect;
    public float tv;
    public Vector3 tvPos;

	// Use this for initialization
	void Start () {
		// The base height is captured once, so every later frame offsets from this starting point.
		tempPos = transform.position;
		tempVal = tempPos.y;
        if (effect != null) {
            tvPos = effect.position;
            tv = tvPos.y;
        }
	}
	
	// Update is called once per frame
	void Update () {
		tempPos.y = tempVal + amplitude * Mathf.Sin(speed * Time.time);
		transform.position = tempPos;

        // The sine times -2 is truncated to an int, so the roll rate is only -2, -1, 0, 1 or 2
        // degrees per second; for example, a sine of 0.6 gives -1.2, which becomes -1.
        Vector3 mov = (Vector3.forward*Time.smoothDeltaTime*(int)(-2 * Mathf.Sin(horizontal * Time.time)));
        transform.Rotate(mov);

        if (effect != null) {
            tvPos.y = tv + amplitude * Mathf.Sin(speed * Time.time);
            effect.position = tvPos;
            effect.Rotate(mov);
        }
	}
}
