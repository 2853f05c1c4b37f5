/*
 * Initializes Unity Ads where supported, then shows one ad as soon as it is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAdOnStart : MonoBehaviour {
	public string gameId;
	public bool enableTestMode = true;

	void Start () {

		if(Advertisement.isSupported){
			Advertisement.Initialize(gameId,enableTestMode);

			StartCoroutine(LoadAd());
		}    
	}

	IEnumerator LoadAd(){

		// Polls every 0.5 s; if no ad becomes ready, this keeps waiting.
		while(!Advertisement.isInitialized || !Advertisement.IsReady()){
			yield return new WaitForSeconds(0.5f);
		}

		Advertisement.Show();
	}

}
