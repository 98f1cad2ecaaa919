/*
 * Runs animated transitions between numbered screen states. SetState records a target, and Update
 * lowers V_state_state by 0.05 per frame to slide the current state's panels out, marks the state
 * as -1 when it reaches 0, then raises it back to 1 while the target's panels slide in. SetPose
 * turns that value into anchor offsets, alphas and the Cat position for states 0 to 3. It also
 * starts the mini game on entering state 3 and arms a timed shot sequence in state 12.
 */
using UnityEngine;

public class MainGameScript : MonoBehaviour
{
	public bool isResetSaves;
	
	/// <summary>
	/// Transition progress: 1 when the current panels are fully shown and 0 when they are fully
	/// hidden.
	/// </summary>
	private float V_state_state = 1;
	
	/// <summary>
	/// -1 marks the midpoint of a transition, when the old state is hidden and the new one is not
	/// yet current.
	/// </summary>
	private int V_state = 0;
	private int V_state_new = 0;
	
	public GameObject MiniGameObj;
	private int MiniGame = -1;
	
	public GameObject Obj_black;
	
	public int V_schet = 0;
	private int shot = 0;
	
	private bool isShot;
	
	private bool isSplash;
	public GameObject Splash;
	
	public int V_state_sv{
		get{return V_state;}
	}
	
	void Awake(){
		isResetSaves = false;
	}
	
	void Update(){
		// While the inspector flag is set, saved preferences are wiped on every frame.
		if(isResetSaves)PlayerPrefs.DeleteAll();
		
		if(V_state != V_state_new)
		{
			// Reveal phase: V_state stays -1 until progress reaches 1. Then the target becomes
			// current and the outer check stops further steps.
			if(V_state==-1){
				if(V_state_state < 1){
					V_state_state += 0.05f;
				}else{
					V_state_state = 1;
					V_state = V_state_new;
				}
				SetPose(V_state_new);
			}else{	
				if(V_state_state > 0){
					V_state_state -= 0.05f;
					SetPose(V_state);
				}else{
					V_state_state = 0;
					SetPose(V_state);
					V_state = -1;
				}
			}
		}
		
		// Shot sequence: on the first frame it sends OnPressScreen to this object, on frame 8 it
		// starts the splash, and on frame 10 it plays this object's audio and requests state 0.
		if(isShot){
			if(shot == 0)SendMessage("OnPressScreen",true,SendMessageOptions.DontRequireReceiver);
			shot += 1;
			Debug.Log("shot "+shot);
			if(shot == 8)isSplash = true;
			if(shot == 10){
				audio.Play();
				SetState(0);
				isShot = false;
			}
		}else{
			shot = 0;
		}
		// The splash rises by 0.15 per frame and is clamped at 1 after seven steps, then fades by
		// 0.02 per frame.
		if(isSplash){
			if(Splash.GetComponent<UIWidget>().alpha < 1)Splash.GetComponent<UIWidget>().alpha += 0.15f;
			else if(Splash.GetComponent<UIWidget>().alpha >= 1)
			{
				Splash.GetComponent<UIWidget>().alpha = 1f;
				isSplash = false;
			}
		}else{
			if(Splash.GetComponent<UIWidget>().alpha > 0)Splash.GetComponent<UIWidget>().alpha -= 0.02f;
			else if(Splash.GetComponent<UIWidget>().alpha < 0)Splash.GetComponent<UIWidget>().alpha = 0f;
		}
	}
	
	void SetPose(int Stat){
		// Worked example at V_state_state 0.5: the lower panel offset is -100+50 = -50, the upper
		// one is 180-90 = 90, and the left one is -75.
		if(Stat==0){
			GameObject.Find("DownerPanel").GetComponent<UIPanel>().topAnchor.absolute =
			GameObject.Find("DownerPanel").GetComponent<UIPanel>().bottomAnchor.absolute = (int)(-100+100*V_state_state);
			
			GameObject.Find("UpperPanel").GetComponent<UIPanel>().topAnchor.absolute =
			GameObject.Find("UpperPanel").GetComponent<UIPanel>().bottomAnchor.absolute = (int)(180-180*V_state_state);
			
			
			GameObject.Find("Leftpanel").GetComponent<UIPanel>().leftAnchor.absolute =
			GameObject.Find("Leftpanel").GetComponent<UIPanel>().rightAnchor.absolute = (int)(-150+150*V_state_state);
			
			
			GameObject.Find("DownerPanel").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("UpperPanel").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;

			GameObject.Find("Rightpanel_13").GetComponent<UIPanel>().leftAnchor.absolute =
			GameObject.Find("Rightpanel_13").GetComponent<UIPanel>().rightAnchor.absolute = (int)(250-250*V_state_state);
			GameObject.Find("Rightpanel_13").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			
			Obj_black.GetComponent<BlackPanelScr>().SetBackAction("");
		}else{
			// Any state other than 0 sets ToStartPos as the back action.
			Obj_black.GetComponent<BlackPanelScr>().SetBackAction("ToStartPos");
		}
		
		if(Stat==1){
			GameObject.Find("DownerPanel2_4").GetComponent<UIPanel>().topAnchor.absolute =
			GameObject.Find("DownerPanel2_4").GetComponent<UIPanel>().bottomAnchor.absolute = (int)(-100+100*V_state_state);
			
			GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().leftAnchor.absolute =
			GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().rightAnchor.absolute = (int)(-150+150*V_state_state);
			
			GameObject.Find("DownerPanel2_4").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel2_5").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;


			// The Cat moves from y -111 when hidden to -61 when fully shown, keeping its x and z.
			GameObject.Find("Cat").transform.localPosition = new Vector3(GameObject.Find("Cat").transform.localPosition.x,-111+50*V_state_state,GameObject.Find("Cat").transform.localPosition.z);


			GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().leftAnchor.absolute =
			GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().rightAnchor.absolute = (int)(250-250*V_state_state);
			GameObject.Find("Rightpanel2_12").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
		}
		
		if(Stat==2){
			GameObject.Find("DownerPanel3_6").GetComponent<UIPanel>().topAnchor.absolute =
			GameObject.Find("DownerPanel3_6").GetComponent<UIPanel>().bottomAnchor.absolute = (int)(-100+100*V_state_state);
			
			GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().leftAnchor.absolute =
			GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().rightAnchor.absolute = (int)(-150+150*V_state_state);
			
			GameObject.Find("DownerPanel3_6").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel2_5").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			
			GameObject.Find("BG_texture2").GetComponent<UIWidget>().topAnchor.absolute =
			GameObject.Find("BG_texture2").GetComponent<UIWidget>().bottomAnchor.absolute = (int)(-148+90*V_state_state);
			
			GameObject.Find("Cat").transform.localPosition = new Vector3(GameObject.Find("Cat").transform.localPosition.x,-111+50*V_state_state,GameObject.Find("Cat").transform.localPosition.z);
			
			GameObject.Find("A12Keys_BG").GetComponent<UIWidget>().alpha = V_state_state;

			GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().leftAnchor.absolute =
			GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().rightAnchor.absolute = (int)(250-250*V_state_state);
			GameObject.Find("Rightpanel2_12").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
		}
		
		if(Stat==3){
			GameObject.Find("DownerPanel4_10").GetComponent<UIPanel>().topAnchor.absolute =
			GameObject.Find("DownerPanel4_10").GetComponent<UIPanel>().bottomAnchor.absolute = (int)(-100+100*V_state_state);
			
			GameObject.Find("UpperPanel4_8").GetComponent<UIPanel>().topAnchor.absolute =
			GameObject.Find("UpperPanel4_8").GetComponent<UIPanel>().bottomAnchor.absolute = (int)(180-180*V_state_state);
			
			GameObject.Find("DownerPanel4_10").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("UpperPanel4_8").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			
			GameObject.Find("BG_texture3").GetComponent<UIWidget>().alpha = V_state_state;
			// SetPose runs on every transition frame, so this guard starts the mini game only once
			// per entry into state 3. A call for any other state re-arms it.
			if(MiniGame==-1){
				MiniGameObj.GetComponent<MiniGameScr>().StartGame();
				MiniGame = 1;
			}
		}else{
			MiniGame = -1;
			MiniGameObj.audio.Stop();
		}
		
		if(Stat == 12){
			// The shot sequence is armed only once state 12 is fully revealed.
			if(V_state_state >= 1)isShot = true;
		}
	}
	
	
	/// <summary>
	/// Only records the target, and Update performs the switch gradually. A call made while the old
	/// state is hiding redirects which state is revealed next.
	/// </summary>
	public void SetState(int NewState){
		V_state_new = NewState;
	}
	
	public bool isActive(){
		if(V_state == V_state_new)return true;
		return false;
	}
}
