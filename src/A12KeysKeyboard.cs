/*
 * Turns a computer key into presses on the child "12Keys_key_collider1" by sending OnPress(true)
 * on key-down and OnPress(false) on key-up. isPressed makes each message go out once per press.
 */
using UnityEngine;

public class A12KeysKeyboard : MonoBehaviour {
	public KeyCode V_key;
	public KeyCode V_key2;
	private bool isPressed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(V_key2==KeyCode.None){
			if(isPressed){
				if(Input.GetKeyUp(V_key)){
				transform.FindChild("12Keys_key_collider1").SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver );
				isPressed=false;
				}
			}else{
				if(Input.GetKeyDown(V_key)){
					transform.FindChild("12Keys_key_collider1").SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver );
					isPressed=true;
				}
			}
		}else{
			// With a second key set, either key starts a press, and releasing either one ends it
			// even while the other is still held.
			if(isPressed){
				if(Input.GetKeyUp(V_key) || Input.GetKeyUp(V_key2)){
					transform.FindChild("12Keys_key_collider1").SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver );
					isPressed=false;
				}
			}else{
				if(Input.GetKeyDown(V_key) || Input.GetKeyDown(V_key2)){
					transform.FindChild("12Keys_key_collider1").SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver );
					isPressed=true;
				}
			}
		}
	}
}
