using UnityEngine;

/// <summary>
/// The mini-game's hamster: food makes it fuller, from 0 to 1, and its scale is 1 plus that.
/// </summary>
public class HamsterScript : MonoBehaviour {
	private float V_full;
	
	public void Eat(float V_food){
		V_full+=V_food;
		if(V_full<0){
			V_full=0;
		}else if(V_full>1){
			V_full=1;
		}
		transform.localScale=new Vector3(1+V_full,1+V_full,1);
	}
}
