using UnityEngine;

/// <summary>
/// Holds up to 100 sliders; index a ties together V_name, V_SaveTo, V_min_max_start, V_par and
/// V_value, so all five arrays must keep the same length.
/// </summary>
public class SliderSystem_Main : MonoBehaviour {
	public string[] V_name = new string[100];//Название объекта (если длина равна нулю то объект не работает)
	public string[] V_SaveTo = new string[100];//Название объекта для сохранения в PlayerPrefs (если длина равна нулю то не сохраняется)
	public  Vector3[] V_min_max_start= new Vector3[100];//начение х = min, y = max, z = start
	[HideInInspector]
	public float[] V_par = new float[100];//значение мастер слайдера от 0 до 1 остальные отсчитывают уже от min до max
	[HideInInspector]
	public float[] V_value = new float[100];

	void Awake (){
		//взять значения из PlayerPrefs        
		for (int a=0; a<V_name.Length;a++){
			if(V_name[a].Length>0){
				// Only entries with a non-empty V_name are restored; others keep V_par and V_value
				// at 0.
				SetPar(a,AwakePar(a));
			}
		}

	}
	// Update is called once per frame
	void Update () {
	}
	public void SetPar(int num, float NewPar){
		//ограничения
		if(NewPar<0){
			NewPar=0;
		}else if(NewPar>1){
			NewPar=1;
		}
		V_par[num]=NewPar;
		// Linear map of the 0..1 position into min..max, e.g. min 0.5, max 2, par 0.4 gives
		// 0.5+1.5*0.4 = 1.1.
		V_value[num]=V_min_max_start[num].x+(V_min_max_start[num].y-V_min_max_start[num].x)*NewPar;
		//сохране в PlayerPrefs (если есть) 
		if(V_SaveTo[num].Length>0){
			// Saves the mapped value, not the 0..1 position, so AwakePar has to convert it back.
			PlayerPrefs.SetFloat(V_SaveTo[num],V_value[num]);
		}

	}
	public float AwakePar(int num){
		float temp;
		if(V_SaveTo[num].Length>0 && PlayerPrefs.HasKey (V_SaveTo[num])){
			temp=PlayerPrefs.GetFloat (V_SaveTo[num]);
		}else{
			temp=V_min_max_start[num].z;
		}
		// Inverse of the SetPar mapping, e.g. saved 1.1 with min 0.5, max 2 gives 0.4; min equal
		// to max divides by zero.
		return (temp-V_min_max_start[num].x)/(V_min_max_start[num].y-V_min_max_start[num].x);
	}
}
