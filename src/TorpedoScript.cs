/*
 * Moves a torpedo in a straight line given by setDirection and explodes it after maxTime or on any
 * controller collision. Exploding spawns the player's PingInstance at the torpedo and sets the
 * player's pinging, pingLoc and pingTimer as a space-bar ping would, then destroys the torpedo. An
 * enemy it hits gets takeDamage first.
 */
using UnityEngine;

public class TorpedoScript : MonoBehaviour {

    public CharacterController controller;

    /// <summary>
    /// Zero until setDirection is called; CharMove sets it right after Instantiate, before the
    /// first Update.
    /// </summary>
    private Vector3 direction;

    public float speed;
    public float maxTime;
    private float totalTime;

    void Start () {
        totalTime = 0;
	}
	
	void Update () {
        // speed is per second, so the range is speed * maxTime at any frame rate.
        controller.Move(direction * speed * Time.deltaTime);
        totalTime += Time.deltaTime;
        if (totalTime >= maxTime) //torpedo will explode after a certain amount of time
        {
            explode();
        } 
	}

    public void setDirection(Vector3 direction)
    {
        this.direction = direction;
    }

    public void explode()
    {
        // Needs a CharMove in the scene to borrow its ping prefab and ping state.
        CharMove player = FindObjectOfType<CharMove>();
        Instantiate(player.PingInstance, this.transform.position, this.transform.rotation);
        player.pinging = true;
        player.pingLoc = this.transform.position;
        player.pingTimer = 0;
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("tHit");
        if(other.tag == "Enemy")
        {
            other.GetComponent<EnemyMove>().takeDamage();
            explode();
        }

    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Collider other = hit.collider;
        if (other.tag == "Enemy")
        {
            other.GetComponent<EnemyMove>().takeDamage();
            explode(); //explodes on contact
            return;
        }

        // Any non-enemy collider also ends the torpedo.
        explode();

    }

    private void OnTriggerStay(Collider other)
    {
    }
}
