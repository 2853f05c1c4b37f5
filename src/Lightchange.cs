/*
 * At Start, sets the scene's ambient lighting to trilight with fixed sky, equator and ground
 * colors and with minai as intensity, then disables itself.
 */
using UnityEngine;

public class Lightchange : MonoBehaviour {
	public float speed;
	public float minai;

	// Use this for initialization
	void Start () {
		RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
		Color skyColor;
		Color equatorColor;
		Color groundColor;
		ColorUtility.TryParseHtmlString("#CADDB4FF",out skyColor);
		ColorUtility.TryParseHtmlString("#6580ACFF",out equatorColor);
		ColorUtility.TryParseHtmlString("#2D323AFF",out groundColor);
		RenderSettings.ambientSkyColor = skyColor;
		RenderSettings.ambientEquatorColor = equatorColor;
		RenderSettings.ambientGroundColor = groundColor;
		RenderSettings.ambientIntensity = minai;
		// Clearing enabled after this one-time setup stops further callbacks, while the
		// RenderSettings values stay in effect.
		enabled = false;
		
	}
}
