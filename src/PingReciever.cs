using UnityEngine;

public class PingReciever : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs the tag and name of anything entering the trigger, for checking ping contact.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Received");
        Debug.Log("Tag: " + col.gameObject.tag);
        Debug.Log("Name: " + col.gameObject.name);
    }
}
