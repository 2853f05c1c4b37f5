using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public Text text;
    public float add = 30;
	
	
	void FixedUpdate() 
	{
        // Hours, minutes and seconds: 1234.5 seconds shows as 00:20:34.
        text.text = System.TimeSpan.FromSeconds(Time.time + add).ToString(@"hh\:mm\:ss");
	}
}
