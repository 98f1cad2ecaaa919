/*
 * Every physics step, chooses the widget's horizontal anchoring from the BG_texture aspect ratio.
 * At a width/height of 0.764 or more, the widget is a 550-unit strip centred on the midpoint;
 * otherwise it stretches edge to edge.
 */
using UnityEngine;

public class MainAnchorScr : MonoBehaviour {
	void Start () {
	}
	
	void FixedUpdate () {
		if((float)GameObject.Find("BG_texture").GetComponent<UIWidget>().width/GameObject.Find("BG_texture").GetComponent<UIWidget>().height>=0.764f){
			GetComponent<UIWidget>().leftAnchor.relative = GetComponent<UIWidget>().rightAnchor.relative = 0.5f ;
			GetComponent<UIWidget>().leftAnchor.absolute = -275;
			GetComponent<UIWidget>().rightAnchor.absolute = 275;
		}else{
			GetComponent<UIWidget>().leftAnchor.relative = 0f ;
			GetComponent<UIWidget>().rightAnchor.relative = 1f;
			GetComponent<UIWidget>().leftAnchor.absolute = 0;
			GetComponent<UIWidget>().rightAnchor.absolute = 0;
		}
	
	}
}
