/*
 * Forwards presses to MainGameScript on UI Root as a state number when that script reports it is
 * active. On desktop platforms, the instance with state 12 re-anchors two buttons and removes
 * itself.
 */
using UnityEngine;

public class DownerButtons : MonoBehaviour {

	public int SetState;
void Awake () {
	if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
	{
			if(SetState==12){
					GameObject.Find("PlayGame_1").GetComponent<UIWidget>().leftAnchor.relative = 0.25f;
					GameObject.Find("PianoButton_2").GetComponent<UIWidget>().rightAnchor.relative = 0.75f;
					// Destroying the object drops this button on desktop, and the two anchors are
					// moved to 0.25 and 0.75.
					Destroy(this.gameObject);
			}
	}
	}
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	void OnPress (bool pressed)
	{
		if (pressed && GameObject.Find("UI Root").GetComponent<MainGameScript>().isActive()){
				GameObject.Find("UI Root").GetComponent<MainGameScript>().SetState(SetState);
		}
	}
}
