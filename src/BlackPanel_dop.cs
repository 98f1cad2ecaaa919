/*
 * Message target that puts MainGameScript on "UI Root" into state 0.
 */
using UnityEngine;

public class BlackPanel_dop : MonoBehaviour {
	void ToStartPos(){
		GameObject.Find ("UI Root").GetComponent<MainGameScript>().SetState(0);
	}
}
