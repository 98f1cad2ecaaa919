/*
 * A ball in the catching mini-game. While its parent is named "alpha", it flies up under gravity
 * and spins, and it is destroyed below -1000. A press scores it once through
 * MiniGameScr.V_scores_sv, updates the shared streak counter V_schet on MainGameScript and feeds
 * the hamster. The ball then switches to a grow-and-fade state that ends in its destruction.
 */
using UnityEngine;

public class MiniGameBallScr : MonoBehaviour
{
    public GameObject Obj_main;

    public GameObject Obj_cat;

    public AudioClip[] Snd = new AudioClip[3];

    bool isLife = true;

    public float Vx_sp;
    public float Vy_sp;
    float V_grav = 0.4f;

    public float V_rot;

    public GameObject Obj_hamster;

    public Texture AntiFood;

    // Use this for initialization
    void Start()
    {
        // Launch values are per frame: x speed in [-3, 3), upward speed in [20, 30), spin 0.5 to
        // 1.5 degrees in a random direction. On desktop players and editors the speeds and gravity
        // are scaled down, so an upward speed of 20 becomes 10 against a gravity of 0.12.
        Vx_sp = 3 * (-1.0f + 2 * Random.value);
        Vy_sp = 20 + (10 * Random.value);
        V_rot = 0.5f + Random.value;
        if(Random.value < 0.5f)
        {
            V_rot *= -1;
        }
        if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Vx_sp *= 0.8f;
            Vy_sp *= 0.5f;
            V_grav *= 0.3f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.parent.name == "alpha")
        {
            // Velocities are per frame, not per second; at 20 up and 0.4 gravity the ball peaks
            // after 50 frames.
            Vy_sp -= V_grav;
            this.transform.localPosition = new Vector3(this.transform.localPosition.x + Vx_sp, this.transform.localPosition.y + Vy_sp, this.transform.localPosition.z);
            this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z + V_rot);
            if (this.transform.localPosition.y < -1000) 
            {
                Destroy(this.gameObject);
            }
        }
        if (!isLife)
        {
            // Scale grows by 0.025 a frame and alpha is 2 − scale, so a ball at scale 1 fades out
            // over about 40 frames.
            float scale = this.transform.localScale.x;
            scale += 0.025f;
            float alpha = 2 - scale;
            if (alpha < 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                this.transform.localScale = new Vector3(scale, scale, 1);
                this.GetComponent<UIWidget>().alpha = alpha;
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (isLife)
            {
                // A ball showing the AntiFood texture counts as a ban: it resets the streak, costs
                // 5 points and feeds the hamster -0.03.
                bool isNotBan = (this.GetComponent<UITexture>().mainTexture != AntiFood);
                int V_schet = GameObject.Find("UI Root").GetComponent<MainGameScript>().V_schet;
                if (isNotBan)
                {
                    V_schet += 1;
                    // When the streak reaches 999, it wraps to 0 with 2 bonus points and a clip
                    // from indices 3 to 5. Other hits play a clip from 0 to 3, and a ban plays
                    // index 6.
                    if (V_schet == 999)
                    {
                        V_schet = 0;
                        Obj_main.GetComponent<MiniGameScr>().V_scores_sv += 2;
                        audio.PlayOneShot(Snd[3 + (int)(2.99f * Random.value)]);
                    }
                    else
                    {
                        audio.PlayOneShot(Snd[0 + (int)(3.99f * Random.value)]);
                    }
                }
                else
                {
                    V_schet = 0;
                    audio.PlayOneShot(Snd[6]);
                }
                GameObject.Find("UI Root").GetComponent<MainGameScript>().V_schet = V_schet;
                if (this.GetComponent<UITexture>().mainTexture == AntiFood)
                {
                    Obj_hamster.GetComponent<HamsterScript>().Eat(-0.03f);
                    Obj_main.GetComponent<MiniGameScr>().V_scores_sv += -5;
                }
                else
                {
                    Obj_hamster.GetComponent<HamsterScript>().Eat(+0.01f);
                    Obj_main.GetComponent<MiniGameScr>().V_scores_sv += 1;
                }
                // Cleared so that a second press cannot score the same ball.
                isLife = false;
            }
        }
    }
}
