/*
 * Starts the black panel's fade to SceneNum when pressed down; release is ignored.
 */
using UnityEngine;

public class BlackPanel_GoTo : MonoBehaviour {
	public GameObject Obj_black;
	public int SceneNum;
	// Use this for initialization
	void Start () {
	
	}
	void OnPress(bool pressed){
		if(pressed){
			Obj_black.GetComponent<BlackPanelScr>().GoToScene(SceneNum);
		}
	}
}
