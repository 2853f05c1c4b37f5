using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public Text text;
    public float add = 30;
	
	
	void FixedUpdate() 
	{
        // This formats digits, not time: 1234.5 seconds shows as 00:12:35.
        text.text = (Time.time + add).ToString("00:00:00");
	}
}
