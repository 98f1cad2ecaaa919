/*
 * Plays xylophone notes on a pool of 15 clones of Obj_sounder. The clones are used in turn, so up
 * to 15 notes can overlap before the oldest is reused.
 */
using UnityEngine;

public class QsilophoneMain : MonoBehaviour
{
    public GameObject Obj_sounder;

    int V_cur = 0;
    GameObject[] Obj_snd = new GameObject[15];

    public AudioClip[] Snd_q = new AudioClip[12];


    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Obj_snd.Length; ++i)
        {
            GameObject go = (GameObject)Instantiate(Obj_sounder, Vector3.zero, Quaternion.identity);
            go.transform.parent = this.Obj_sounder.transform.parent;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            Obj_snd[i] = go;
        }
        // The template is removed once the clones exist, so only the pool remains.
        Destroy(Obj_sounder);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlaySnd(int num)
    {
        // Out-of-range numbers only log a message and do not advance the pool.
        if (num >= 0 && num < Snd_q.Length)
        {
            Obj_snd[V_cur].GetComponent<A12KeysSounderScr>().ScrPlay(Snd_q[num]);
            V_cur++;
            if (V_cur == Obj_snd.Length)
            {
                V_cur = 0;
            }
        }
        else
        {
            Debug.Log("Нет такого звука!");
        }
    }
}
