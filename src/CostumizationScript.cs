/*
 * Cycles one costume slot through its textures on each press and shows the chosen one on its own
 * UITexture object at a stored offset. The index -1 means no costume. When V_save is set, the
 * choice is kept in PlayerPrefs shifted by 10.
 */
using UnityEngine;

public class CostumizationScript : MonoBehaviour {

	public Texture[] Tex_costume = new Texture[2];
	public GameObject[] Obj_costume = new GameObject[2];
	Texture Tex_new;
	
	public float[] V_x =new float[2];
	public float[] V_y =new float[2];
	/// <summary>
	/// V_cur_old records what is on screen; FixedUpdate redraws whenever it differs from V_cur.
	/// </summary>
	int V_cur=-1,V_cur_old;
	public string V_save=string.Empty;
	
	void Awake () {
	
		if(V_cur!=-1){
		V_cur_old=V_cur;
		Obj_costume[V_cur].GetComponent<UITexture>().mainTexture=Tex_costume[V_cur];
		Obj_costume[V_cur].transform.localPosition=new Vector3(V_x[V_cur],V_y[V_cur],0);
		}
		if(V_save!=string.Empty){
		// Setting the old index to -1 makes the next FixedUpdate show the loaded choice.
		V_cur_old=-1;
			V_cur=PlayerPrefs.GetInt(V_save);
				// A missing key reads as 0 and gives -1; stored 10 gives 0, 11 gives 1 and 9 gives
				// -1.
				if(V_cur>0) V_cur-=10;
				else V_cur=-1;
			if(Obj_costume[0].name=="Hair2")UnityEngine.Debug.Log(V_cur);
		}
	}
	
	
	void FixedUpdate () {
		if(V_cur_old!=V_cur){
			// Clearing the texture and resetting the position hides the previous costume before
			// the new one is shown.
			if(V_cur_old!=-1 && Obj_costume[V_cur_old]!=null) {Obj_costume[V_cur_old].GetComponent<UITexture>().mainTexture=null;
			Obj_costume[V_cur_old].transform.localPosition=new Vector3(0,0,0);
			}
			if(V_cur!=-1 && Obj_costume[V_cur]!=null) {
				Obj_costume[V_cur].GetComponent<UITexture>().mainTexture=Tex_costume[V_cur];
				Obj_costume[V_cur].GetComponent<UITexture>().width=Tex_costume[V_cur].width;
				Obj_costume[V_cur].GetComponent<UITexture>().height=Tex_costume[V_cur].height;
				Obj_costume[V_cur].transform.localPosition=new Vector3(V_x[V_cur],V_y[V_cur],0);
			}
			V_cur_old=V_cur;
			if(V_save!=string.Empty)
				PlayerPrefs.SetInt(V_save,V_cur+10);
		}
	
	}
	
	void OnPress (bool pressed){
		if(pressed){
		V_cur++;
		// With two textures presses step -1, 0, 1, -1.
		if(V_cur==Tex_costume.Length)V_cur=-1;
		GameObject.Find("Cat_head").GetComponent<CatSpeakingScr>().ChangeClos();
		}
	}
	
}
