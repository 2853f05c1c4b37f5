using UnityEngine;

/// <summary>
/// Sets trilight ambient colours and intensity once, then switches itself off.
/// </summary>
public class Lightchange : MonoBehaviour {
	public float speed;
	public float minai;

	// Use this for initialization
	void Start () {
		RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
		Color uppers;
		Color middles;
		Color groundss;
		ColorUtility.TryParseHtmlString("#CADDB4FF",out uppers);
		ColorUtility.TryParseHtmlString("#6580ACFF",out middles);
		ColorUtility.TryParseHtmlString("#2D323AFF",out groundss);
		RenderSettings.ambientSkyColor = uppers;
		RenderSettings.ambientEquatorColor = middles;
		RenderSettings.ambientGroundColor = groundss;
		// minai sets the ambient brightness.
		RenderSettings.ambientIntensity = minai;
		// Disabling after Start keeps these settings from being applied again.
		enabled = false;
		
	}
}
