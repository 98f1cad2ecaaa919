using UnityEngine;

/// <summary>
/// One sound player of a pool: ScrPlay(clip) plays the clip from the start, ScrPlay(null) stops it.
/// Under an A12KeysScr it follows that keyboard's volume, pitch and pan.
/// </summary>
public class A12KeysSounderScr : MonoBehaviour {
	private bool isStop=true;
	public bool isStop_sv{
		get{return isStop;}
	}
	private A12KeysScr Keys_scr;
	
	void Start () {
		if(transform.parent!=null && transform.parent.parent!=null){
			Keys_scr=transform.parent.parent.GetComponent<A12KeysScr>();
		}
	}
	
	void Update () {
		if(Keys_scr!=null){
			audio.volume=Keys_scr.V_volume;
			audio.pitch=Keys_scr.V_pitch;
			audio.pan=Keys_scr.V_pan;
		}
	}
	
	public void ScrPlay(AudioClip clip){
		if(clip!=null){
			audio.clip=clip;
			audio.Play();
			isStop=false;
		}else{
			audio.Stop();
			isStop=true;
		}
	}
}
