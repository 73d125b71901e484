/*
 * Drives a platform hanging on a rope: each frame it sways the swing, moves the platform toward
 * the upper or lower limit chosen by status, turns the pulley and stretches the rope. With a
 * numeric object name it reads settings from gameData.lObjs, and type 0 reverses direction by
 * itself.
 */
using UnityEngine;

public class crane : MonoBehaviour
{
    public AudioSource objAudio;
    public GameObject platform;
    public GameObject rope;
    public GameObject pullyWheel;
    public GameObject swing;
    public bool status = false;
    public int type = 0;
    public float shortest=4.0f;
	public float longest=8.0f;
    private int dataRef = 0;
    private float turnpause = 1.0f;
    private float swingtime = 0.0f;
    void Start()
    {
        // A name that is not a number leaves dataRef at 0, and the gameData entry is then never
        // read or written.
        int.TryParse(this.gameObject.name, out dataRef);
    }

    void Update()
    {

        if (dataRef > 0)
        {
            status = gameData.lObjs[dataRef].f;
            type = gameData.lObjs[dataRef].i;
            // Limits are only taken over when positive, so 0 keeps the current values.
            if (gameData.lObjs[dataRef].a > 0)
                shortest = gameData.lObjs[dataRef].a;
            if (gameData.lObjs[dataRef].b > 0)
                longest = gameData.lObjs[dataRef].b;
        }
        swingtime += Time.deltaTime * 2.0f;
        if (swingtime > 2 * Mathf.PI)
            swingtime -= 2 * Mathf.PI;
        // Sways about the local z axis by at most half a degree.
        swing.transform.localRotation = Quaternion.Euler(0,0,Mathf.Sin(swingtime) * 0.5f);
        float position = platform.transform.localPosition.y;
        if (status)
        {
            if (position < -shortest)
            {
                if (!objAudio.isPlaying)
                    objAudio.Play();
               
                position += Time.deltaTime;
                pullyWheel.transform.Rotate(new Vector3(Time.deltaTime * -180.0f, 0, 0));
                if (position > -shortest)
                    position = -shortest;
            }
        }
        else
        {
            if (position > -longest)
            {
                if (!objAudio.isPlaying)
                    objAudio.Play();
               position -= Time.deltaTime;
                pullyWheel.transform.Rotate(new Vector3(Time.deltaTime * 180.0f,0,0));
                if (position < -longest)
                    position = -longest;
            }
        }
        // Rope length follows platform depth, e.g. position -8 gives a z scale of (8 - 2.5) / 4 =
        // 1.375.
        rope.transform.localScale=new Vector3(1.0f,1.0f,(Mathf.Abs(position)-2.5f)/ 4.0f);
        platform.transform.localPosition = new Vector3(0.0f, position, 0.0f);
        if (type == 0)
        {
            // Within 0.1 of either limit a one-second countdown runs, then the direction flips and
            // is written back to gameData; both ends share turnpause.
            if (position < 0.1f - longest)
            {
                turnpause -= Time.deltaTime;
                if (turnpause < 0.0f)
                {
                    if (dataRef > 0) gameData.lObjs[dataRef].f = true;
                    status = true;
                    turnpause = 1.0f;
                }
            }
            if (position > -0.1f - shortest)
            {
                turnpause -= Time.deltaTime;
                if (turnpause < 0.0f)
                {
                    if (dataRef > 0) gameData.lObjs[dataRef].f = false;
                    status = false;
                    turnpause = 1.0f;
                }
            }
        }
    }
}
