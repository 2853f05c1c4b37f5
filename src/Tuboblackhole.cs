using UnityEngine;

/// <summary>
/// Scrolls the tube texture sideways to suggest motion.
/// </summary>
public class Tuboblackhole : MonoBehaviour {
	public float speed_offset;
	public Material mat;
	public Transform cardboard;
	// Use this for initialization
	void Start () {
		// .material gives this renderer its own copy, so scrolling doesn't touch other renderers.
		mat = GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 o = mat.mainTextureOffset;
		// Offset grows by speed_offset per second without limit.
		o.x += speed_offset*Time.deltaTime;
		mat.mainTextureOffset = o;
	}
}
