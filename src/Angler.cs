/*
 * Every pingDelay seconds (7.5 by default) this spawns PingInstance at the object's position,
 * resets the timer and calls playerCheck on the EnemyMove on the same object, which therefore must
 * exist.
 */
using UnityEngine;

public class Angler : MonoBehaviour
{
    public GameObject PingInstance;
    private float pingTimer;
    private bool pinging;
    public float pingDelay=7.5f; 
    private float maxPingTimer = 5;

    private void Update()
    {
        pingTimer += Time.deltaTime;
        if (pinging && pingTimer >= maxPingTimer)
        {
            pinging = false;
        }

        if (pingTimer >= pingDelay)
        {
            Instantiate(PingInstance, transform.position, transform.rotation);
            pinging = true;
            pingTimer = 0;
            gameObject.GetComponent<EnemyMove>().playerCheck();
        }
    }
}
