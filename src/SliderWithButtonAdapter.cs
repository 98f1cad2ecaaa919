using UnityEngine;

/// <summary>
/// Keeps one UI slider and one entry of the master slider in step: loads the stored position once,
/// then pushes the slider value back every frame.
/// </summary>
public class SliderWithButtonAdapter : MonoBehaviour {
	public GameObject Obj_slider_main;//Мастер слайдер
	public int V_num;//номер слайдера
	// Use this for initialization
	void Awake () {
		GetComponent<SliderMainScript>().SetVolue(Obj_slider_main.GetComponent<SliderSystem_Main>().AwakePar(V_num));
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Runs every frame, so PlayerPrefs is written every frame while V_SaveTo for this index is
		// set.
		Obj_slider_main.GetComponent<SliderSystem_Main>().SetPar(V_num,GetComponent<SliderMainScript>().Value);
	}
}
