/*
 * Fades a loop toggle button in and out, and toggles looping on the Cat_head audio source when the
 * button is pressed. Update hides the button while LAFM_MainScr reports recording. It reveals the
 * button once Cat_head has a clip and RecordButton has faded out, then queues the on or off
 * texture that matches the loop flag. FixedUpdate applies the queued texture.
 */
using UnityEngine;

public class LoopButtonScript : MonoBehaviour {
	
	float V_alpha;
	bool isShown;
	
	public Texture Tex_on;
	Texture Tex_off;
	
	Texture Tex_new;
	
	void Start () {
		Tex_off = GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {
			if(Tex_new!=null){
				GetComponent<UITexture>().mainTexture = Tex_new;
				Tex_new = null;
			}
	}
	
	
	void Update () {
		
		if(GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv){
				isShown=false;
			if(V_alpha>0){
				V_alpha -= 0.05f;	
			}
			GetComponent<UIWidget>().alpha = V_alpha;
		}else{
			if(GameObject.Find("Cat_head").audio.clip != null && GameObject.Find("RecordButton").GetComponent<UIWidget>().alpha < 0.1f)isShown=true;
			if(isShown && V_alpha<1)
			{
				V_alpha += 0.05f;	
			}
			GetComponent<UIWidget>().alpha = V_alpha;
		}

		if(GameObject.Find("Cat_head").audio.loop){
			if(GetComponent<UITexture>().mainTexture != Tex_on){
				Tex_new = Tex_on;
			}
		}else{
			if(GetComponent<UITexture>().mainTexture != Tex_off){
				Tex_new = Tex_off;
			}
		}
		
	}
	
	void OnPress (bool pressed) {
		
		// Presses are ignored until the fade-in is nearly complete, so a half-visible button
		// cannot toggle looping.
		if(pressed && isShown && GetComponent<UIWidget>().alpha >= 0.95f){
			if(!GameObject.Find("Cat_head").audio.loop)
				GameObject.Find("Cat_head").audio.loop = true;
			else
				GameObject.Find("Cat_head").audio.loop = false;
		}
		
	}
}
