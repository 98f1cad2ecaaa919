/*
 * Builds a one-octave on-screen piano at start. It clones a template key into seven white and five
 * black keys, anchors them across its anchor widget, and gives each its textures, clip and
 * optional keyboard binding. It then fills a help panel with key names. Pressed keys call
 * Play_sound and Stop_sound, which share a pool of twelve audio players. Obj_keys holds the whites
 * at 0..6 and the blacks at 7..11, and the Update_* methods index it that way, so they can only
 * run after Start has filled it.
 */
using UnityEngine;

public class A12KeysScr : MonoBehaviour {
	/// <summary>
	/// Entries 0..6 bind the white keys left to right and 7..11 the black keys left to right;
	/// Update_keyboards overwrites them in place.
	/// </summary>
	public KeyCode[] Keyboard= new KeyCode[]{
		KeyCode.A, // C 
		KeyCode.S, // D
		KeyCode.D, // E 
		KeyCode.F, // F
		KeyCode.G, // G
		KeyCode.H, // A 
		KeyCode.J, // H
		KeyCode.W,
		KeyCode.E,
		KeyCode.T,
		KeyCode.Y,
		KeyCode.U
	};
	/// <summary>
	/// Blacks are stored in the order of the gaps they sit in: whites 0-1, 1-2, 3-4, 4-5 and 5-6.
	/// </summary>
	private GameObject[] Obj_keys= new GameObject[12];
	/// <summary>
	/// Pool shared by all keys; slot 0 is the scene's own player element and slots 1..11 are its
	/// clones.
	/// </summary>
	private GameObject[] Obj_sounder= new GameObject[12];

	public Texture Tex_white_left_off;
	public Texture Tex_white_left_on;
	
	public Texture Tex_white_middle_off;
	public Texture Tex_white_middle_on;
	
	public Texture Tex_white_right_off;
	public Texture Tex_white_right_on;
	
	public Texture Tex_black_off;
	public Texture Tex_black_on;
	
	/// <summary>
	/// Indexed by semitone from the lowest note: Start gives the whites clips 0,2,4,5,7,9,11 and
	/// the blacks 1,3,6,8,10.
	/// </summary>
	public AudioClip[] Keys_sounds= new AudioClip[12];
	public float V_volume=1;
	public float V_pitch=1;
	public float V_pan;
	/// <summary>
	/// Black key width as a fraction of one white key's width, and height as a fraction of the
	/// keyboard's height. Start also uses both values to cut the white keys' collider zones.
	/// </summary>
	public float V_black_size_x=0.5f;
	public float V_black_size_y=0.5f;
	/// <summary>
	/// Start resets this to false unless isKeyboard_test is set, so keyboard bindings and help
	/// labels only exist in test mode.
	/// </summary>
	public bool isKeyboard=true;
	public bool isKeyboard_test=false;
	/// <summary>
	/// Pool slot that the next Play_sound call will use.
	/// </summary>
	private int V_snd_num=0;
	public bool isLoops=false;
	/// <summary>
	/// Copies the first twelve codes into Keyboard and binds each key's A12KeysKeyboard in Obj_keys
	/// order, so KeyCodes needs at least twelve entries. The help labels are rewritten from
	/// Keyboard on every pass, so after the last pass they show the whole new set.
	/// </summary>
	public void Update_keyboards(KeyCode[] KeyCodes){
		for(int a=0;a<12;a++){
			Keyboard[a]=KeyCodes[a];
            Obj_keys[a].GetComponent<A12KeysKeyboard>().V_key=Keyboard[a];
			// Label numbers run left to right across the octave: the whites land on labels
			// 1,3,5,6,8,10,12 and the blacks on 2,4,7,9,11.
			Transform Tran_temp=transform.FindChild("12Keys_anchor_Help").FindChild("12Keys_anchor_HelpPanel");
			Tran_temp.FindChild("Label_1").gameObject.GetComponent<UILabel>().text=Keyboard[0].ToString();
			Tran_temp.FindChild("Label_3").gameObject.GetComponent<UILabel>().text=Keyboard[1].ToString();
			Tran_temp.FindChild("Label_5").gameObject.GetComponent<UILabel>().text=Keyboard[2].ToString();
			Tran_temp.FindChild("Label_6").gameObject.GetComponent<UILabel>().text=Keyboard[3].ToString();
			Tran_temp.FindChild("Label_8").gameObject.GetComponent<UILabel>().text=Keyboard[4].ToString();
			Tran_temp.FindChild("Label_10").gameObject.GetComponent<UILabel>().text=Keyboard[5].ToString();
			Tran_temp.FindChild("Label_12").gameObject.GetComponent<UILabel>().text=Keyboard[6].ToString();
			Tran_temp.FindChild("Label_2").gameObject.GetComponent<UILabel>().text=Keyboard[7].ToString();
			Tran_temp.FindChild("Label_4").gameObject.GetComponent<UILabel>().text=Keyboard[8].ToString();
			Tran_temp.FindChild("Label_7").gameObject.GetComponent<UILabel>().text=Keyboard[9].ToString();
			Tran_temp.FindChild("Label_9").gameObject.GetComponent<UILabel>().text=Keyboard[10].ToString();
			Tran_temp.FindChild("Label_11").gameObject.GetComponent<UILabel>().text=Keyboard[11].ToString();
		}		
	}
	/// <summary>
	/// Maps a twelve-clip array onto the keys in an order different from Start. Whites 0..4 take
	/// clips 3,5,7,8,10, whites 5 and 6 take 0 and 2, and blacks 7..11 take 4,6,9,11 and 1. A key
	/// uses its new clip from its next press or release.
	/// </summary>
	public void Update_key_sounds(AudioClip[] V_new_audio){
		Obj_keys[0].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[3]);
		Obj_keys[1].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[5]);
		Obj_keys[2].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[7]);
		Obj_keys[3].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[8]);
		Obj_keys[4].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[10]);
		
		Obj_keys[5].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[0]);
		Obj_keys[6].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[2]);
		Obj_keys[7].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[4]);
		Obj_keys[8].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[6]);
		Obj_keys[9].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[9]);
		Obj_keys[10].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[11]);
		Obj_keys[11].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[1]);
	}


	/// <summary>
	/// Expects on/off pairs, where index 2k is the on texture and 2k+1 the off texture. k is 0 for
	/// the left white shape, 1 middle, 2 right and 3 black. For example, key 4 takes indices 2 and
	/// 3, and every black key takes 6 and 7, so the array needs at least eight entries. Shapes
	/// match Start's, and each key redraws on its next FixedUpdate.
	/// </summary>
	public void Update_key_textures(Texture[] V_new_tex){

		Obj_keys[0].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[0*2],V_new_tex[0*2+1]);
		Obj_keys[1].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[1*2],V_new_tex[1*2+1]);
		Obj_keys[2].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[2*2],V_new_tex[2*2+1]);

		Obj_keys[3].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[0*2],V_new_tex[0*2+1]);
		Obj_keys[4].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[1*2],V_new_tex[1*2+1]);
		Obj_keys[5].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[1*2],V_new_tex[1*2+1]);
		Obj_keys[6].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[2*2],V_new_tex[2*2+1]);
		
		Obj_keys[7].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[3*2],V_new_tex[3*2+1]);
		Obj_keys[8].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[3*2],V_new_tex[3*2+1]);
		Obj_keys[9].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[3*2],V_new_tex[3*2+1]);
		Obj_keys[10].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[3*2],V_new_tex[3*2+1]);
		Obj_keys[11].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[3*2],V_new_tex[3*2+1]);

	}

	/// <summary>
	/// Hands the clip to the next pool player and advances the index, wrapping at the pool length;
	/// with twelve players the thirteenth press lands on player 0 again.
	/// </summary>
	public void Play_sound(AudioClip sound){
		Obj_sounder[V_snd_num].GetComponent<A12KeysSounderScr>().ScrPlay(sound);
		V_snd_num++;
		if(V_snd_num>=Obj_sounder.Length){
			V_snd_num=0;
		}
	}
	/// <summary>
	/// Checks every player and calls ScrPlay(null) on each one whose AudioSource holds this clip,
	/// unless its isStop_sv flag is set. Several players can match when the same key was pressed
	/// again before its earlier sound ended.
	/// </summary>
	public void Stop_sound(AudioClip sound){
		for(int a=0;a<Obj_sounder.Length;a++){
			if(Obj_sounder[a].audio.clip==sound){
				if(!Obj_sounder[a].GetComponent<A12KeysSounderScr>().isStop_sv){
					Obj_sounder[a].GetComponent<A12KeysSounderScr>().ScrPlay(null);
				}
			}
		}
	}
	// Use this for initialization
	void Start () {
		GameObject Obj_anchor;
		GameObject Obj_key;
		//стандартная к локальным
		if(isKeyboard){
			// Together with the next check, keyboard mode ends up equal to isKeyboard_test,
			// whatever isKeyboard was set to before.
			isKeyboard=false;
		}
		if(isKeyboard_test){
			isKeyboard=true;
		}
		Obj_anchor=transform.FindChild("12Keys_anchor").gameObject;
		// The template key is cloned for all twelve keys and destroyed after the last clone is
		// made.
		Obj_key=Obj_anchor.transform.FindChild("12Keys_key").gameObject;
		// Each white key spans one seventh of the anchor's width; white 2, for example, runs from
		// 2/7 to 3/7.
		float x_step=1f/7;
		
		//белые клавиши первый проход
		for(int num=0;num<7;num++){
		
			GameObject Obj_temp= (GameObject)Instantiate(Obj_key,Vector3.zero,Quaternion.identity);
			Obj_keys[num]=Obj_temp;
			Obj_temp.transform.parent=Obj_anchor.transform;
			Obj_temp.transform.localScale=new Vector3(1,1,1);
			Obj_temp.GetComponent<UITexture>().SetAnchor(Obj_anchor.transform);
			Obj_temp.GetComponent<UITexture>().leftAnchor.relative=num*x_step;
			Obj_temp.GetComponent<UITexture>().rightAnchor.relative=(num+1)*x_step;
			Obj_temp.GetComponent<UITexture>().bottomAnchor.relative=0;
			Obj_temp.GetComponent<UITexture>().topAnchor.relative=1;
			if(isKeyboard){
				Obj_temp.GetComponent<A12KeysKeyboard>().V_key=Keyboard[num];
			}
			//передача текстуры и смена коллайдеров
			if(num==0 || num==3){
				Obj_temp.GetComponent<UITexture>().mainTexture=Tex_white_left_off;
				Obj_temp.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_white_left_on);
				
				Obj_temp.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().rightAnchor.relative=1-V_black_size_x/2;
				Obj_temp.transform.FindChild("12Keys_key_collider2").GetComponent<UISprite>().topAnchor.relative=1-V_black_size_y;
			}else if(num==1 || num==4 || num==5){
				Obj_temp.GetComponent<UITexture>().mainTexture=Tex_white_middle_off;
				Obj_temp.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_white_middle_on);
				
				Obj_temp.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().leftAnchor.relative=V_black_size_x/2;
				Obj_temp.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().rightAnchor.relative=1-V_black_size_x/2;
				Obj_temp.transform.FindChild("12Keys_key_collider2").GetComponent<UISprite>().topAnchor.relative=1-V_black_size_y;
			}else if(num==2 || num==6){
				Obj_temp.GetComponent<UITexture>().mainTexture=Tex_white_right_off;
				Obj_temp.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_white_right_on);
				
				Obj_temp.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().leftAnchor.relative=V_black_size_x/2;
				Obj_temp.transform.FindChild("12Keys_key_collider2").GetComponent<UISprite>().topAnchor.relative=1-V_black_size_y;
			}

			//звуки
			if(num==0){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[0]);
			}else if(num==1){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[2]);
			}else if(num==2){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[4]);
			}else if(num==3){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[5]);
			}else if(num==4){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[7]);
			}else if(num==5){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[9]);
			}else if(num==6){
				Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[11]);
			}
		}
		//чёрные клавиши 
		for(int num=0;num<7;num++){
			// Black keys sit on the boundary after white num; there is none after whites 2 and 6.
			if(num!=2 && num!=6){
			GameObject Obj_temp= (GameObject)Instantiate(Obj_key,Vector3.zero,Quaternion.identity);
			Obj_temp.transform.parent=Obj_anchor.transform;
			Obj_temp.transform.localScale=new Vector3(1,1,1);
			Obj_temp.GetComponent<UITexture>().SetAnchor(Obj_anchor.transform);
				
				// Centred on the boundary (num+1)/7, V_black_size_x sevenths wide; num 0 with size
				// 0.5 gives 1/7-1/28 to 1/7+1/28, about 0.107 to 0.179.
				Obj_temp.GetComponent<UITexture>().leftAnchor.relative=(num+1)*x_step-x_step*V_black_size_x/2;
				Obj_temp.GetComponent<UITexture>().rightAnchor.relative=(num+1)*x_step+x_step*V_black_size_x/2;
			// Black keys cover only the top V_black_size_y of the keyboard's height.
			Obj_temp.GetComponent<UITexture>().bottomAnchor.relative=1-V_black_size_y;
			Obj_temp.GetComponent<UITexture>().topAnchor.relative=1;
				if(isKeyboard){
					if(num==0){
						Obj_temp.GetComponent<A12KeysKeyboard>().V_key=Keyboard[7];
					}else if (num==1){
						Obj_temp.GetComponent<A12KeysKeyboard>().V_key=Keyboard[8];
					}else if (num==3){
						Obj_temp.GetComponent<A12KeysKeyboard>().V_key=Keyboard[9];
					}else if (num==4){
						Obj_temp.GetComponent<A12KeysKeyboard>().V_key=Keyboard[10];
					}else if (num==5){
						Obj_temp.GetComponent<A12KeysKeyboard>().V_key=Keyboard[11];
					}
				}
			Obj_temp.GetComponent<UITexture>().mainTexture=Tex_black_off;
			Obj_temp.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_black_on);
				//звуки
				if(num==0){
					Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[1]);
				}else if(num==1){
					Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[3]);
				}else if(num==3){
					Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[6]);
				}else if(num==4){
					Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[8]);
				}else if(num==5){
					Obj_temp.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[10]);
				}
			// Black keys fill Obj_keys 7..11 left to right, matching Keyboard 7..11 and the
			// indices used by the Update_* methods.
			if(num==0){
				Obj_keys[7]=Obj_temp;
			}else if(num==1){
				Obj_keys[8]=Obj_temp;
			}else if(num==3){
				Obj_keys[9]=Obj_temp;
			}else if(num==4){
				Obj_keys[10]=Obj_temp;
			}else if(num==5){
				Obj_keys[11]=Obj_temp;
			}
			}
		}
		//help
		
		if(isKeyboard){
			Transform Tran_temp=transform.FindChild("12Keys_anchor_Help").FindChild("12Keys_anchor_HelpPanel");
			Tran_temp.FindChild("Label_1").gameObject.GetComponent<UILabel>().text=Keyboard[0].ToString();
			Tran_temp.FindChild("Label_3").gameObject.GetComponent<UILabel>().text=Keyboard[1].ToString();
			Tran_temp.FindChild("Label_5").gameObject.GetComponent<UILabel>().text=Keyboard[2].ToString();
			Tran_temp.FindChild("Label_6").gameObject.GetComponent<UILabel>().text=Keyboard[3].ToString();
			Tran_temp.FindChild("Label_8").gameObject.GetComponent<UILabel>().text=Keyboard[4].ToString();
			Tran_temp.FindChild("Label_10").gameObject.GetComponent<UILabel>().text=Keyboard[5].ToString();
			Tran_temp.FindChild("Label_12").gameObject.GetComponent<UILabel>().text=Keyboard[6].ToString();
			Tran_temp.FindChild("Label_2").gameObject.GetComponent<UILabel>().text=Keyboard[7].ToString();
			Tran_temp.FindChild("Label_4").gameObject.GetComponent<UILabel>().text=Keyboard[8].ToString();
			Tran_temp.FindChild("Label_7").gameObject.GetComponent<UILabel>().text=Keyboard[9].ToString();
			Tran_temp.FindChild("Label_9").gameObject.GetComponent<UILabel>().text=Keyboard[10].ToString();
			Tran_temp.FindChild("Label_11").gameObject.GetComponent<UILabel>().text=Keyboard[11].ToString();
			
		}else{
			// Without keyboard mode, the help strip's absolute offsets are zeroed and its label
			// panel is hidden.
			transform.FindChild("12Keys_anchor_Help").GetComponent<UIWidget>().topAnchor.absolute=0;
			transform.FindChild("12Keys_anchor_Help").GetComponent<UIWidget>().bottomAnchor.absolute=0;
			
			transform.FindChild("12Keys_anchor_Help").FindChild("12Keys_anchor_HelpPanel").gameObject.SetActive(false);
		}
		// Unity defers the destroy to the end of the frame, after all clones have been made from
		// the template.
		Destroy(Obj_key);
		
		//sound
		Obj_anchor=transform.FindChild("12Keys_sounder_anchor").gameObject;
		// Player 0 is the scene object itself and the others are its clones; the clones get the
		// loop flag as they are made, player 0 after them.
		Obj_sounder[0]=Obj_anchor.transform.FindChild("12Keys_sounder_element").gameObject;
		for(int a=1;a<Obj_sounder.Length;a++){
			GameObject Obj_temp= (GameObject)Instantiate(Obj_sounder[0],Vector3.zero,Quaternion.identity);
			Obj_sounder[a]=Obj_temp;
			Obj_temp.transform.parent=Obj_anchor.transform;
			Obj_temp.transform.localScale=new Vector3(1,1,1);
			if(isLoops){
				Obj_temp.audio.loop=true;
			}
		}
		if(isLoops){
			Obj_sounder[0].audio.loop=true;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// V_volume goes to 0 while recording or while Cat_head is playing; each A12KeysSounderScr
		// of the pool applies it to its AudioSource.
		if(GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv || GameObject.Find("Cat_head").audio.isPlaying){
			V_volume=0.0f;
		}else{
			V_volume=1f;
		}
	}
}
