/*
 * Runs the timed ball-catching round. StartGame picks the next music track in turn and starts a
 * countdown. When the countdown ends, the 51-second round spawns a ball every 0.5 s and shows the
 * seconds left. After the round it fades the music out and, 5 s later, presses Obj_back if
 * MainGameScript.V_state_sv is 3. Music volume is the product of V_vol, which follows this
 * widget's alpha, and V_vol2, the end-of-round fade.
 */
using UnityEngine;

public class MiniGameScr : MonoBehaviour
{

    float V_vol;
    float V_time;

    public GameObject Obj_cat;

    int V_scores;

    /// <summary>
    /// Setting the score also refreshes the label, so every score change goes through this
    /// property.
    /// </summary>
    public int V_scores_sv
    {
        get
        {
            return V_scores;
        }
        set
        {
            V_scores = value;
            Obj_scores.GetComponent<UILabel>().text = V_scores.ToString();
        }
    }

    public AudioClip[] Snd_m = new AudioClip[3];
    int V_mus_cur = 0;

    public GameObject Obj_timer_label;
    public GameObject Obj_timer_label_start;
    public GameObject Obj_BIGtimer;

    public GameObject Obj_back;

    int V_timer_int = -1;
    float V_timer;

    float V_game_timer = 51;

    float V_vol2 = 1;

    bool isGame = false;

    float Vt_ball;
    float Vt_ball_new = 0.5f;

    public GameObject Obj_ball;
    public GameObject Obj_b_par1;
    public GameObject Obj_b_par2;

    public GameObject Obj_scores;

    public Texture[] Tex_ball = new Texture[5];
    // Use this for initialization
    void Start()
    {
        Obj_timer_label.GetComponent<UIWidget>().alpha = 0;
    }
    
    void FixedUpdate()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Hiding the panel below half alpha stops the round and ball spawning.
        if (this.GetComponent<UIWidget>().alpha < 0.5f)
        {
            isGame = false;
        }
        // Music fades in or out by 0.1 per frame as the panel shows above or hides below 0.25
        // alpha.
        if (this.GetComponent<UIWidget>().alpha > 0.25f)
        {

            if (V_vol < 1)
            {
                V_vol += 0.1f;
            }
            else
            {
                V_vol = 1;
            }
        }
        else
        {
            if (V_vol > 0)
            {
                V_vol -= 0.1f;
            }
            else
            {
                V_vol = 0;
            }
        }
        if (V_timer_int > 0)
        {
            // V_time advances by exactly one tick, so ticks stay one second apart instead of
            // drifting with frame timing. Starting from 4, the label shows 3, 2, 1, and then the
            // round starts.
            if (Time.time - V_time >= V_timer)
            {
                V_time += V_timer;
                V_timer_int--;
                if (V_timer_int > 0)
                {
                    Obj_timer_label.GetComponent<UILabel>().text = V_timer_int.ToString();
                }
                else
                {
                    Obj_timer_label.GetComponent<UILabel>().text = string.Empty;
                    V_time = Time.time;
                    Vt_ball = Time.time;
                    isGame = true;
                }
                // Every tick from 3 down relights the label, and every tick after StartGame is
                // below 4.
                if (V_timer_int < 4)
                {
                    Obj_timer_label.GetComponent<UIWidget>().alpha = 1;
                }
            }
        }
        if (Obj_timer_label.GetComponent<UIWidget>().alpha > 0)
        {
            Obj_timer_label.GetComponent<UIWidget>().alpha -= 0.01f;
            // The label grows as it fades: at alpha 0.5 the scale is 1 + 3 × 0.5 = 2.5.
            Obj_timer_label.transform.localScale = new Vector3(1 + 3 * (1 - Obj_timer_label.GetComponent<UIWidget>().alpha), 1 + 3 * (1 - Obj_timer_label.GetComponent<UIWidget>().alpha), 1);
        }
        if (isGame)
        {
            if (Time.time - V_time >= V_game_timer)
            {
                if (Time.time - V_time >= V_game_timer + 5)
                {
                    if (GameObject.Find("UI Root").GetComponent<MainGameScript>().V_state_sv == 3)
                    {
                        Obj_back.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    }
                }
                if (V_vol2 > 0)
                {
                    // At 0.005 per frame, the music fades from full to silent in 200 frames.
                    V_vol2 -= 0.005f;
                }
                else
                {
                    V_vol2 = 0;
                }
            }
            else
            {
                // Shows whole seconds left, truncated: 0.3 s into the round it shows 50.
                Obj_BIGtimer.GetComponent<UILabel>().text = ((int)(V_game_timer - (Time.time - V_time))).ToString();
                if (Time.time - Vt_ball >= Vt_ball_new)
                {
                    // At most one ball is created per frame; about 102 are spawned in a 51-second
                    // round.
                    Vt_ball += Vt_ball_new;
                    float dd = Random.value;
                    CreateBall();
                }
            }
        }
        audio.volume = V_vol * V_vol2;

        if (V_vol <= 0 && isGame)
        {
            audio.Stop();
        }
    }

    public void StartGame()
    {
        Obj_BIGtimer.GetComponent<UILabel>().text = string.Empty;
        audio.clip = Snd_m[V_mus_cur];
        V_mus_cur++;
        if (V_mus_cur == Snd_m.Length)
        {
            V_mus_cur = 0;
        }
        audio.Play();
        V_timer_int = 4;
        V_timer = 1;
        V_time = Time.time;
        isGame = false;
        V_vol2 = 1;
        // Resets the score through the property so the label shows 0.
        V_scores_sv = 0;
    }

    void CreateBall()
    {
        GameObject go = (GameObject)Instantiate(Obj_ball, Vector3.zero, Quaternion.identity);
        // Balls become children of this object, and they only move when this object is named
        // "alpha".
        go.transform.parent = this.gameObject.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, -600, 0);
        // The index is (int)(length × 0.99 × random), which stays inside the array: with 5
        // textures it is 0 to 4.
        go.GetComponent<UITexture>().mainTexture = Tex_ball[(int)(Tex_ball.Length * 0.99f * Random.value)];
    }
}
