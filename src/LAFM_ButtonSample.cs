/*
 * A button that starts a microphone take through LAFM_MainScr.Init, with Obj_target as the
 * playback object, or ends the running take with FinishRec when pressed again. The button's own
 * widget alpha reflects recording through V_state: 0 idle, 1 pulsing while recording, 2 fading out
 * after the take ends, 3 fading back in. When no take is running, a press starts one only from
 * state 0, so presses during the fade and playback after a take are ignored.
 */
using UnityEngine;

public class LAFM_ButtonSample : MonoBehaviour 
{
    public GameObject Obj_LAFM;
    public GameObject Obj_target;

    public bool isFixedTime;
    public bool isFixedByTarget;
    public float FixedTime;

    public float V_timer_reload = 2f;

    private bool isPressed = false;
    private float V_Timer;

    private bool isRec;
    private bool isRecOld = false;
    public int V_state = 0;
    private float V_stepper;

	void Awake () 
    {
        // Without an explicit target, the recorded clip is played by this object's own
        // AudioSource.
        if (Obj_target == null)
        {
            Obj_target = this.gameObject;
        }
	}
	
	void Start () 
    {

        
	}
	void Update () 
    {
        if (isPressed)
        {
            if (Time.time - V_Timer > V_timer_reload)
            {
                if(!Obj_LAFM.GetComponent<LAFM_MainScr>().isRecording_sv)
                {
                    audio.Stop();
                    isPressed = false;
                   StartInit();
                }
            }
        }

        //clip check lenght
        if (audio.isPlaying && audio.time >= audio.clip.length)
        {
            audio.Stop();
        }

        //states
        isRec = Obj_LAFM.GetComponent<LAFM_MainScr>().isRecording_sv;
        // Reacts only to changes of the recording flag. A start goes to state 3, which fades up to
        // full alpha and then goes to state 0; the next frame turns that into the pulsing state 1.
        // A stop goes to state 2.
        if(isRecOld != isRec)
        {
            isRecOld = isRec;
            if(!isRec)
            {
                V_state = 2;
                V_stepper = 0;
            }
            else
            {
                V_state = 3;
            }
        }
        if(isRec)
        {
            if(V_state == 0)
            {
                V_state = 1;
                V_stepper = 0;
            }
        }
        if(V_state == 1)
        {
            // At 0.2 radians per frame the pulse lasts about 31 frames, with alpha swinging
            // between 0.6 and 1.
            V_stepper += 0.2f;
            if(V_stepper > (Mathf.PI * 2))
            {
                V_stepper -= (Mathf.PI * 2);
            }
            GetComponent<UIWidget>().alpha = 0.8f + 0.2f*Mathf.Cos(V_stepper);
        }
        if(V_state == 2)
        {
            V_stepper += 1;
            if (GetComponent<UIWidget>().alpha > 0)
            {
                GetComponent<UIWidget>().alpha -= 0.05f;
            }
            // State 2 lasts at least 30 frames and continues until the target has finished playing
            // the new take.
            if (!Obj_target.audio.isPlaying && V_stepper > 30)
            {
                V_state = 3;
            }
        }
        if(V_state == 3)
        {
            if(GetComponent<UIWidget>().alpha < 1)
            {
                GetComponent<UIWidget>().alpha += 0.05f;
            }
            else
            {
                V_state = 0;
            }
        }
	}

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (Obj_LAFM.GetComponent<LAFM_MainScr>().isRecording_sv)
            {
                Obj_LAFM.GetComponent<LAFM_MainScr>().FinishRec();
            }
            else
            {
                if (V_state == 0)
                {
                    StartInit();
                }
            }
        }
    }


    void OnDragOut()
    {
        isPressed = false;
    }


    void StartInit()
    {
        Obj_LAFM.GetComponent<LAFM_MainScr>().Init(Obj_target);
    }
}
