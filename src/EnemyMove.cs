/*
 * Moves an enemy on a NavMesh in one of three modes chosen by the Reaver and Angler flags, and
 * tracks pings and damage. Plain enemies chase the player within searchDist and otherwise wander
 * to random nearby points. While the player's CharMove reports pinging, they head for pingLoc only
 * if a Ping trigger touched them. Reavers hold still unless the player is within searchDist, and
 * Anglers move only when Angler calls playerCheck. Ping contact sets the Hit material and pinged,
 * both cleared after maxHitTime; torpedoes call takeDamage.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyMove : MonoBehaviour
{
    public GameObject player;

    public Material NotHit;
    public Material Hit;
    public float maxHitTime;
    private float currentHitTime;

    private bool pinged;

    private NavMeshAgent nma;
    private float x;
    private float z;
    private float timer;

    private Vector3 randDest;

    public int health;

    public bool isParticleSystem;

    public float wanderSpeed = 2.5f;
    public float attackSpeed = 5.0f;
    public float searchDist = 5.0f;

    public int wanderRange = 3;

    public bool Reaver;
    public bool Angler;

    void Start()
    {
        nma = this.GetComponent<NavMeshAgent>();
        // Seeds x, z and randDest for every mode; only a Reaver walks to that point at start.
        setDest();
        if (!Angler && Reaver)
        {
            nma.SetDestination(randDest);
        }

        pinged = false;
    }

    void Update()
    {
        currentHitTime += Time.deltaTime;
        if (!Angler && !Reaver && !player.GetComponent<CharMove>().pinging)
        {
            if (Vector3.Distance(transform.position, player.transform.position) <= searchDist)
            {
                nma.speed = attackSpeed;
                nma.SetDestination(player.transform.position);
            }
            else
            {
                nma.speed = wanderSpeed;
                // A new point is picked once within 0.1 of the target on both x and z, or when no
                // path to it can be calculated.
                if ((Mathf.Abs(this.transform.position.x - x) <= .1f && Mathf.Abs(this.transform.position.z - z) <= .1f) || !(nma.CalculatePath(randDest, nma.path)))
                {
                    setDest();
                }
                nma.SetDestination(randDest);
            }
        } else if (!Angler && !Reaver && pinged)
        {
            nma.speed = attackSpeed;
            nma.SetDestination(player.GetComponent<CharMove>().pingLoc);
        }

        // OnTriggerStay resets currentHitTime while a ping overlaps, so this only fires maxHitTime
        // after the enemy leaves it.
        if (currentHitTime >= maxHitTime)
        {
            if(isParticleSystem)
            {
                this.GetComponent<ParticleSystemRenderer>().material = NotHit;
            } else
            {
                this.GetComponent<Renderer>().material = NotHit;
            }
            pinged = false;
        }

        if(Reaver)
        {
            if(Vector3.Distance(this.transform.position, player.transform.position) <= searchDist)
            {
                nma.SetDestination(player.transform.position);
            } else
            {
                // Targeting its own position keeps a Reaver in place while the player is out of
                // range.
                nma.SetDestination(this.transform.position);
            }
        }
    } 

    private void setDest ()
    {
        // Integer Random.Range excludes the upper bound, so wanderRange 3 gives offsets -3 to 2. A
        // result with magnitude 50 or more is mirrored, not clamped; for example x 49 plus 2 gives
        // 51, which becomes -51.
        x = Random.Range(-wanderRange, wanderRange) + this.transform.position.x;
        if(Mathf.Abs(x) >= 50)
        {
            x = -x;
        }
        z = Random.Range(-wanderRange, wanderRange) + this.transform.position.z;
        if (Mathf.Abs(z) >= 50)
        {
            z = -z;
        }
        randDest = new Vector3(x, 0, z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ping"))
        {
            pinged = true;
            if (isParticleSystem)
            {
                this.GetComponent<ParticleSystemRenderer>().material = Hit;
            }
            else
            {
                this.GetComponent<Renderer>().material = Hit;
            }
            currentHitTime = 0;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Ping"))
        {
            pinged = true;
            if (isParticleSystem)
            {
                this.GetComponent<ParticleSystemRenderer>().material = Hit;
            }
            else
            {
                this.GetComponent<Renderer>().material = Hit;
            }
            currentHitTime = 0;
        }
    }

    public void takeDamage()
    {
        health--;
        // Destroys the object at zero or below, so extra hits in the same frame still end in one
        // destroy.
        if(health <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void playerCheck()
    {
        Debug.LogError("It Worked!");
        // Always targets the player, but the agent only hurries within 12.5 units.
        nma.SetDestination(player.transform.position);
        if (Vector3.Distance(transform.position, player.transform.position) <= 12.5f)
        {
            nma.speed = attackSpeed;
        }
        else
        {
            nma.speed = wanderSpeed;
        }
    }

}
