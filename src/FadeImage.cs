using UnityEngine;

/// <summary>
/// Fades the material's alpha down, then hands off to the part once.
/// </summary>
public class FadeImage : MonoBehaviour {
	public Material mat;
	public Part4s2 part;
	public float fade_time = 0.1f;
	
	// Use this for initialization
	void Start () {
		mat =  GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		Color c = mat.color;
		// Alpha drops by fade_time per second. At 0.1, going from 1.0 to 0.3 takes 7 s.
		c.a -= fade_time * Time.deltaTime;
		mat.color = c;

		// The fade stops at 0.3, not 0. An alpha that starts at or below 0.3 ends on the first
		// frame.
		if(c.a <= 0.3) {
			part.end_fade();
			Destroy(gameObject);
		}
	}
}
