/*
 * Animates the children of this object as falling UI pieces that then burst away. A child whose
 * widget alpha is exactly 1 is falling and drops at 180 units per second. Once it is below -250,
 * or when the grandparent widget's alpha is under 0.5, its alpha is set to 0.99, which moves it
 * into the fade state. In that state it loses 0.1 alpha and grows each frame until it is
 * destroyed.
 */
using UnityEngine;

public class BallCaptureScr : MonoBehaviour
{
    public GameObject Obj_main;
    float V_time;
    // Use this for initialization
    void Start()
    {
        V_time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.childCount > 0)
        {
            for (int i = 0; i < this.transform.childCount; ++i)
            {
                GameObject gc = this.transform.GetChild(i).gameObject;
                if (gc.GetComponent<UIWidget>().alpha == 1)
                {
                    // V_time holds the previous frame's time, so the drop does not depend on frame
                    // rate: a 0.02 s frame moves the child 3.6 units down.
                    gc.transform.localPosition = new Vector3(gc.transform.localPosition.x, gc.transform.localPosition.y - 180f * (Time.time - V_time), gc.transform.localPosition.z);
                    if (gc.transform.localPosition.y < -250 )
                    {
                        gc.GetComponent<UIWidget>().alpha = 0.99f;
                        
                    }
                }
                else
                {
                    if (gc.GetComponent<UIWidget>().alpha > 0)
                    {
                        gc.GetComponent<UIWidget>().alpha -= 0.1f;
                        // Scale rises as alpha falls: at alpha 0.89 the scale is about 1.02, and
                        // near 0 it reaches 1.2.
                        float sc = 1.2f - 0.2f * (gc.GetComponent<UIWidget>().alpha);
                        gc.transform.localScale = new Vector3(sc, sc, 1);
                    }
                    else
                    {
                        Destroy(gc);
                    }
                }
            }
        }
        // Stored after the loop so that the next frame's fall uses only that frame's elapsed time.
        V_time = Time.time;
        // When the grandparent panel is mostly hidden, setting alpha to 0.99 sends every falling
        // child into the fade-out branch, clearing the area; fading children go on fading.
        if(this.transform.parent.parent.GetComponent<UIWidget>().alpha < 0.5f)
        {
            foreach (Transform t in this.gameObject.transform)
            {
                if (t.gameObject.GetComponent<UIWidget>().alpha == 1)
                    t.gameObject.GetComponent<UIWidget>().alpha = 0.99f;
            }
        }
    }
}
