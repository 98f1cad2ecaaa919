/*
 * A looping-sound toggle button that acts as a radio group with its siblings: turning one on turns
 * the others off. Its volume ramps by 0.1 per frame toward 1 while active and no take is being
 * recorded, and toward 0 otherwise. The volume is scaled by the alpha of the widget three levels
 * up. Texture changes are queued in Tex_new and applied in FixedUpdate.
 */
using UnityEngine;

public class PianoLoopButton : MonoBehaviour
{
    public Texture Tex_on;
    Texture Tex_off;

    Texture Tex_new;

    bool isActive;

    float V_volume;

    GameObject Obj_cat;

    public bool isActive_sv
    {
        set
        {
            isActive = value;
            if (isActive == true)
            {
                // Every sibling must carry this component; switching them off with false does not
                // recurse any further.
                foreach (Transform t in this.gameObject.transform.parent)
                {
                    if (this.gameObject != t.gameObject)
                    {
                        t.gameObject.GetComponent<PianoLoopButton>().isActive_sv = false;
                    }
                }
            }
            if (isActive)
            {
                Tex_new = Tex_on;
            }
            else
            {
                Tex_new = Tex_off;
            }
        }
    }

    void Awake()
    {
        // The texture present at start is kept as the off state.
        Tex_off = this.GetComponent<UITexture>().mainTexture;
        Obj_cat = GameObject.Find("Cat_head");
        audio.loop = true;
    }

    void FixedUpdate()
    {
        if (Tex_new != null)
        {
            this.GetComponent<UITexture>().mainTexture = Tex_new;
            Tex_new = null;
        }
        if (V_volume > 0)
        {
            // While the Cat_head object plays a clip longer than 2 seconds, the loop is restarted
            // if it has stopped and its volume is refreshed.
            if (Obj_cat.audio.isPlaying && Obj_cat.audio.clip.length > 2)
            {
                audio.volume = V_volume * (this.transform.parent.parent.parent.GetComponent<UIWidget>().alpha);
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            isActive_sv = !isActive;
        }
    }

    void Update()
    {
        if (isActive && (!GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv))
        {
            if (V_volume < 1)
            {
                V_volume += 0.1f;
            }
            else
            {
                V_volume = 1;
            }
        }
        else
        {
            if(V_volume > 0)
            {
                V_volume -= 0.1f;
            }
            else
            {
                V_volume = 0;
            }
        }

        if (V_volume > 0)
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        // Stop waits until the ramp has been clamped to exactly 0, one frame after the volume
        // drops to or below zero.
        if (V_volume == 0)
        {
            if (audio.isPlaying)
            {
                audio.Stop();
            }
        }
        audio.volume = V_volume * (this.transform.parent.parent.parent.GetComponent<UIWidget>().alpha);
        
    }
}
