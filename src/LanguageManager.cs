/*
 * Loads the dialog clips for the device's system language from Resources, falling back to English
 * when that folder is empty. It then gives itself to every part in the two game scenes. Clips with
 * a hyphen in their name go to the secondary list. The rest form the main list, read by index or
 * in order through next().
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour {
	public List<AudioClip> dialogs = new List<AudioClip>();
    public List<AudioClip> dialogs_secundary = new List<AudioClip>();
	public AudioClip[] effect;
	public int index;
	
	public string lan="English";
	
	// Use this for initialization
	void Start () {
		// If dialogs were filled in the inspector, loading is skipped entirely, including the part
		// wiring below.
		if(dialogs.Count<=0){
		LoadLanguage();}
	}
	
	public void LoadLanguage(){
		
		lan = Application.systemLanguage.ToString();
		
		// The folder is named after the SystemLanguage enum value, for example dialogs/Spanish.
		AudioClip[] clips= Resources.LoadAll<AudioClip>("dialogs/"+lan);
		if(clips.Length<=0){
		clips= Resources.LoadAll<AudioClip>("dialogs/English");
		}
		effect = Resources.LoadAll<AudioClip>("dialogs/effect");
		
		for(int i=0;i<clips.Length;i++){
            AudioClip clip = clips[i];
            if (clip.name.IndexOf("-") >= 0)
            {
                dialogs_secundary.Add(clip);
                continue; 
            }
            dialogs.Add(clip);
		}
		
		// Child order matters: child 0 must carry GameScene1 and child 1 must carry GameScene2.
		GameScene1 g1=transform.GetChild(0).GetComponent<GameScene1>();
		for(int i=0;i<g1.parts.Length;i++){
			g1.parts[i].lm=this;
		}
		
		GameScene2 g2=transform.GetChild(1).GetComponent<GameScene2>();
		for(int i=0;i<g2.parts.Length;i++){
			g2.parts[i].lm=this;
		}
		
		
	}
	
	public AudioClip GetDialog(int index){
        
		return dialogs[index];
	}
	public AudioClip GetDialogsSecun(int index)
    {
        return dialogs_secundary[index];
    }
	public AudioClip next(){
		// index is advanced first, so the first call returns dialogs[0] and leaves index at 1.
		index++;
		return dialogs[index-1];
	}
	
	public AudioClip GetEffect(int index){
		return effect[index];
	}
}
