/*
 * When an object named "player" first enters the trigger, sets Time.timeScale to timeSpeed and
 * shows the prefab Prefab/messageName under the "message" object; after duration seconds of real
 * time it removes the message, restores time scale 1 and destroys itself.
 */
using UnityEngine;

public class briefmsg : MonoBehaviour
{
    public float duration = 2.0f;
    public float timeSpeed = 1.0f;
    public string messageName;
    private float started = 0;
    private GameObject message;
    private GameObject msgParent;

    void Awake()
    {
        msgParent = GameObject.Find("message");
    }
    void Update()
    {
        // Real time is used so the changed time scale does not stretch the wait.
        if (started > 0 && Time.realtimeSinceStartup > started + duration)
        {
            if (message) Destroy(message);
            Time.timeScale = 1.0f;
            Destroy(gameObject);
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "player")
        {
            if (started == 0)
            {
                started = Time.realtimeSinceStartup;
                Time.timeScale = timeSpeed;
                message = Instantiate(Resources.Load("Prefab/" + messageName), Vector3.zero, Quaternion.identity) as GameObject;
                message.transform.parent = msgParent.transform;
                message.transform.localPosition = Vector3.zero;
            }
        }

    }
}
