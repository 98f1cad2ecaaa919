using UnityEngine;

/// <summary>
/// Holds the pressed state of one key region; dragging a finger on or off a region also counts, so
/// sliding across keys plays them.
/// </summary>
public class A12KeysColliderScr : MonoBehaviour {
	public bool isPressed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnPress(bool pressed){
		if(pressed){
			isPressed=true;
		}else{
			isPressed=false;
		}
	}
	void OnDragOver(){
		isPressed=true;
	}
	void OnDragOut(){
		isPressed=false;
	}
}
