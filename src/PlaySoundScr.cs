using UnityEngine;

/// <summary>
/// Plays this object's AudioSource on press-down; release does nothing.
/// </summary>
public class PlaySoundScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress(bool pressed){
		if(pressed){
			gameObject.audio.Play();
		}
	}
}
