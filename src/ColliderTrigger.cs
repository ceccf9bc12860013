/*
 * Forces its collider into trigger mode and forwards Unity's trigger enter, exit and stay
 * callbacks to public events, with optional logging. Subclasses override the callbacks and call
 * the base first, as DrowningTrigger does, so the log and the events fire before their own
 * handling.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ColliderTrigger : MonoBehaviour
{
    public delegate void TriggerDelegate(Collider c);
    public bool logCollisions = false;
    public event TriggerDelegate onTriggerEnter;
    public event TriggerDelegate onTriggerExit;
    public event TriggerDelegate onTriggerStay;

    protected virtual void Awake()
    {
        // Setting this in Awake means no scene setup can leave the collider solid, which would
        // bring collision callbacks instead of trigger callbacks.
        GetComponent<Collider>().isTrigger = true;
    }

    protected virtual void OnTriggerEnter(Collider c)
    {
        if (logCollisions)
            Debug.LogFormat("[{0}] OnTriggerEnter( {1} )", name, c.gameObject.name);

        if (onTriggerEnter != null)
            onTriggerEnter(c);
    }

    protected virtual void OnTriggerExit(Collider c)
    {
        if (logCollisions)
            Debug.LogFormat("[{0}] OnTriggerExit( {1} )", name, c.gameObject.name);

        if (onTriggerExit != null)
            onTriggerExit(c);
    }

    protected virtual void OnTriggerStay(Collider c)
    {
        if (logCollisions)
            Debug.LogFormat("[{0}] OnTriggerStay( {1} )", name, c.gameObject.name);

        if (onTriggerStay != null)
            onTriggerStay(c);
    }
}
