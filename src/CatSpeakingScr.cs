using UnityEngine;

/// <summary>
/// The cat's head: it answers new clothes with its reaction clip, leaving the recorded take in
/// audio.clip as it is.
/// </summary>
public class CatSpeakingScr : MonoBehaviour {
	public AudioClip Snd_clos;
	
	public void ChangeClos(){
		audio.PlayOneShot(Snd_clos);
	}
}
