/*
 * A xylophone key that plays its note once per press. A press or a drag onto it sets isPressed,
 * and Update plays sound V_snd through QsilophoneMain three levels up only on the frame it turns
 * from false to true. A drag across the keys therefore plays each key once. Texture swaps are
 * queued and applied in FixedUpdate.
 */
using UnityEngine;

public class QsilophoneKey : MonoBehaviour
{
    public Texture Tex_on;
    Texture Tex_off;

    Texture Tex_new;

    bool isPressed;
    bool isPressed_old;

    public int V_snd;

    // Use this for initialization
    void Start()
    {
        Tex_off = this.GetComponent<UITexture>().mainTexture;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPressed)
        {
            if (!isPressed_old)
            {
                this.transform.parent.parent.parent.GetComponent<QsilophoneMain>().PlaySnd(V_snd);
            }
            if (this.GetComponent<UITexture>().mainTexture != Tex_on)
            {
                Tex_new = Tex_on;
            }
        }
        else
        {
            if (this.GetComponent<UITexture>().mainTexture != Tex_off)
            {
                Tex_new = Tex_off;
            }
        }
        // Kept for edge detection, so holding the key does not replay it.
        isPressed_old = isPressed;
    }

    void FixedUpdate()
    {
        if (Tex_new != null)
        {
            this.GetComponent<UITexture>().mainTexture = Tex_new;
            Tex_new = null;
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            isPressed = true;
        }
        else
        {
            isPressed = false;
        }
    }
    void OnDragOver()
    {
        isPressed = true;
    }
    void OnDragOut()
    {
        isPressed = false;
    }
}
