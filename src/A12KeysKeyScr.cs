/*
 * Shows one piano key's on or off texture and plays or stops its clip, based on the pressed state
 * of its child colliders. Each FixedUpdate combines the isPressed flags of every child
 * A12KeysColliderScr with OR. Only when that result changes does it swap the texture and ask the
 * A12KeysScr two levels up to play or stop the clip. Start takes the texture the key already shows
 * as its off texture.
 */
using UnityEngine;

public class A12KeysKeyScr : MonoBehaviour {
	private Texture Tex_on;
	private Texture Tex_off;
	private bool isActive;
	private bool isActive_old;
	private bool isNewTextures;
	private AudioClip clip;
	
	public void SetTexOn(Texture Tex){
		Tex_on =Tex;
	}
	public void SetClip(AudioClip new_clip){
		clip =new_clip;
	}
	public void SetTextures(Texture Tex_new_On,Texture Tex_new_Off){
		Tex_on =Tex_new_On;
		Tex_off =Tex_new_Off;
		isNewTextures =true;
	}
	void Start () {
		Tex_off=GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {
		//обновление текстуры при смене текстур принудительно
		if(isNewTextures){
			isNewTextures=false;
			if(isActive){
				GetComponent<UITexture>().mainTexture=Tex_on;
			}else{
				GetComponent<UITexture>().mainTexture=Tex_off;
			}
		}
		isActive=false;
		for(int a=0;a<transform.childCount;a++){
			if(transform.GetChild(a).GetComponent<A12KeysColliderScr>().isPressed){
				isActive=true;
			}
		}
		// Comparing with the previous step makes a held key start its clip once, not on every
		// physics step.
		if(isActive!=isActive_old){
			isActive_old=isActive;
			if(isActive){
				GetComponent<UITexture>().mainTexture=Tex_on;
				transform.parent.parent.GetComponent<A12KeysScr>().Play_sound(clip);
			}else{
				GetComponent<UITexture>().mainTexture=Tex_off;
				transform.parent.parent.GetComponent<A12KeysScr>().Stop_sound(clip);
			}
		}
		
	}
}
