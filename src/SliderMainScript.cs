using UnityEngine;

/// <summary>
/// A settings slider: Value runs from 0 to 1, and a drag across the widget moves it by the drag
/// over the widget's width.
/// </summary>
public class SliderMainScript : MonoBehaviour {
	private float V_value;
	public float Value{
		get{return V_value;}
	}
	
	public void SetVolue(float NewValue){
		if(NewValue<0){
			NewValue=0;
		}else if(NewValue>1){
			NewValue=1;
		}
		V_value=NewValue;
	}
	
	void OnDrag(Vector2 delta){
		SetVolue(V_value+delta.x/GetComponent<UIWidget>().width);
	}
}
