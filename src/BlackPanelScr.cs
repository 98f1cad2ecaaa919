/*
 * Fades the black widget held in the first child in or out by 0.1 alpha per frame. Once it is
 * fully opaque it acts: it loads scene Scene when Scene is 0 or more, fades back out when Scene is
 * -1, and quits below -1. When Str_action is set, it sends that message instead. Escape works only
 * after a 20-frame cooldown and while the panel is clear; it runs the back action, or fades out
 * toward SceneBack.
 */
using UnityEngine;

public class BlackPanelScr : MonoBehaviour {
	private int Scene;
	private bool isActive;
	public int SceneBack=1;
	private string Str_action_back=string.Empty;
	private string Str_action=string.Empty;
	private int V_timer= 20;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			if(transform.GetChild(0).GetComponent<UIWidget>().alpha<1){
				transform.GetChild(0).GetComponent<UIWidget>().alpha+=0.1f;
				if(transform.GetChild(0).GetComponent<UIWidget>().alpha>=1){ 
					transform.GetChild(0).GetComponent<UIWidget>().alpha=1;
					if(Str_action==string.Empty){
						Debug.Log (Scene);
						if(Scene>=0){
							Application.LoadLevel (Scene);
						}else if(Scene==-1){
							isActive=false;
						}else{
							Application.Quit ();
						}
					}else{
						gameObject.SendMessage (Str_action, SendMessageOptions.DontRequireReceiver);
					}

				}
			}
		}else{
			if(transform.GetChild(0).GetComponent<UIWidget>().alpha>0){
				transform.GetChild(0).GetComponent<UIWidget>().alpha-=0.1f;
				if(transform.GetChild(0).GetComponent<UIWidget>().alpha<=0){ 
					transform.GetChild(0).GetComponent<UIWidget>().alpha=0;
				}
			}
		}
		// The cooldown restarts after each Escape, so one press cannot fire twice while the fade
		// is starting.
		if(V_timer>0){
			V_timer--;
		}else{
			if(!isActive){
				if(transform.GetChild(0).GetComponent<UIWidget>().alpha==0){
					if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown ("escape")){
						if(Str_action_back!=string.Empty){
							gameObject.SendMessage (Str_action_back, SendMessageOptions.DontRequireReceiver);
						}else{
							Scene=SceneBack;
							isActive=true;
						}
						Debug.Log ("BackB");
						V_timer= 20;
					}
				}
			}
		}

	}
	public void GoToScene(int NewScene){
		Scene=NewScene;
		isActive=true;
	}
	public void SetBackAction(string NewBackAction){
		Str_action_back =NewBackAction;
	}

}
