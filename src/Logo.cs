/*
 * Ten seconds after start, shows the loading object and loads scene_00; startgame is public, so
 * other code can also trigger it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour {
	public GameObject loading;
	
	// Use this for initialization
	void Start () {
		Invoke("startgame",10);
	}
	
	public void startgame(){
        loading.SetActive(true);
        SceneManager.LoadScene("scene_00");
	}
}
