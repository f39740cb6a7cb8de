/*
 * Drives the player submarine: keyboard movement through a CharacterController, mouse-aimed
 * torpedoes limited by ammo, space-bar pings, and taking damage. A hit counts at most once per
 * second through timeSinceHit. It lowers health, destroys the last Image found under a Canvas, and
 * shows the takingDamage material until takingDamageEffectMaxTime has passed. pinging, pingTimer
 * and pingLoc are public because EnemyMove reads pinging and pingLoc, and TorpedoScript sets all
 * three when a torpedo explodes. Health at zero or a Finish trigger stores "Death" or "Finish" in
 * GameState.gameState for MenuScript and loads deathScene or nextScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharMove : MonoBehaviour
{
    public Material takingDamage;
    public Material fine;
    private float takingDamageEffectTimer;
    public float takingDamageEffectMaxTime;
    /// <summary>
    /// Starts at 2 so that the first hit after the scene loads already passes the
    /// more-than-one-second check.
    /// </summary>
    private float timeSinceHit = 2;

    public GameObject PingInstance;

    public GameObject torpedo;
    private Vector3 centerOfScreen;

    public float Speed;
    public CharacterController controller;
    private float x;
    private float z;
    public int health;

    public string nextScene;
    public string deathScene;

    public int ammo;
    

    public bool pinging;
    public float pingTimer;
    public float maxPingTimer;
    public Vector3 pingLoc;

    void Start()
    {
        // Fixed in pixels at Start, so aiming always measures from the screen size at that moment.
        centerOfScreen = new Vector3(Screen.width * .5f, Screen.height * .5f);
    }

    void Update()
    {
        timeSinceHit += Time.deltaTime;
        takingDamageEffectTimer += Time.deltaTime;

        // The axis values are zeroed after each Move, so a released key stops motion; because down
        // is checked after up, holding both gives z = -1, and likewise left wins over right.
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey("w")) //up
        {
            z = 1;
        }

        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey("s")) //down
        {
            z = -1;
        }

        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey("d")) //right
        {
            x = 1;
        }

        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey("a")) //left
        {
            x = -1;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Screen-space offset from the centre, with screen y mapped to world z; e.g. on
            // 1920x1080 a click at (1060, 540) gives (100, 0), normalized to (1, 0), so the shot
            // goes along +x.
            Vector3 direction = Input.mousePosition - centerOfScreen;
            direction = direction.normalized;
            direction = new Vector3(direction.x, 0, direction.y);
            // ammo is decremented before fire so the displayed count is the number left.
            if(ammo > 0)
            {
                ammo--;
                fire(direction);
            }
        }

        // pingTimer only advances while pinging; once it reaches maxPingTimer the flag clears, and
        // EnemyMove goes back to its normal chase and wander.
        if(pinging == true && pingTimer >= maxPingTimer)
        {
            pinging = false;
        } else if (pinging == true)
        {
            pingTimer += Time.deltaTime;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Instantiate(PingInstance, transform.position, transform.rotation);
            pinging = true;
            pingTimer = 0;
            // Recorded so that pinged enemies head for where the ping started, not for where the
            // player is now.
            pingLoc = this.transform.position;
        }

        if(takingDamageEffectTimer >= takingDamageEffectMaxTime)
        {
            // Runs every frame after the effect time, so the damage material shows for
            // takingDamageEffectMaxTime seconds after the latest hit.
            gameObject.GetComponent<Renderer>().material = fine;
        }

        // Speed is per second; diagonal input is about 1.41 times faster.
        controller.Move((new Vector3(x, 0, z)) * Speed * Time.deltaTime);
        x = 0;
        z = 0;
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (timeSinceHit > 1)
        {
            health -= 1;
            Canvas canvas = FindObjectOfType<Canvas>();
            Image[] imgs = canvas.GetComponentsInChildren<Image>();
            // Expects at least one Image under the Canvas, since an empty array makes the index
            // -1.
            Destroy(imgs[imgs.Length - 1]);
            gameObject.GetComponent<Renderer>().material = takingDamage;
            takingDamageEffectTimer = 0;

            Debug.Log("DAMAGE");
            timeSinceHit = 0;
            if (health <= 0)
            {
                GameState.gameState = "Death";
                SceneManager.LoadScene(deathScene);
            }
        }
        else
        {
            Debug.Log("No Damage");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Finish is checked first, so it wins even when the damage cooldown would allow a hit.
        if(other.tag == "Finish")
        {
            GameState.gameState = "Finish";
            SceneManager.LoadScene(nextScene);
        }
        else if (other.tag == "Enemy" && timeSinceHit > 1)
        {
            Debug.Log("Damage");
            timeSinceHit = 0;
            health -= 1;
            Canvas canvas = FindObjectOfType<Canvas>();
            Image[] imgs = canvas.GetComponentsInChildren<Image>();
            Destroy(imgs[imgs.Length - 1]);
            gameObject.GetComponent<Renderer>().material = takingDamage;
            takingDamageEffectTimer = 0;
            if (health <= 0)
            {
                GameState.gameState = "Death";
                SceneManager.LoadScene(deathScene);
            }
        }
    }

    /// <summary>
    /// While an enemy keeps overlapping, this deals 1 damage each time more than a second has
    /// passed, since timeSinceHit is reset on every hit.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Enemy" && timeSinceHit > 1)
        {
            Debug.Log("Damage");
            timeSinceHit = 0;
            health -= 1;
            Canvas canvas = FindObjectOfType<Canvas>();
            Image[] imgs = canvas.GetComponentsInChildren<Image>();
            Destroy(imgs[imgs.Length - 1]);
            gameObject.GetComponent<Renderer>().material = takingDamage;
            takingDamageEffectTimer = 0;
            if (health <= 0)
            {
                GameState.gameState = "Death";
                SceneManager.LoadScene(deathScene);
            }
        }
    }

    private void fire(Vector3 direction)
    {
        // The torpedo starts 2 units from the player along the aim direction, with the player's
        // rotation.
        Vector3 newPos = transform.position + (direction * 2);
        GameObject newTorpedo = Instantiate(torpedo, newPos, transform.rotation);
        newTorpedo.GetComponent<TorpedoScript>().setDirection(direction);
        Canvas canvas = FindObjectOfType<Canvas>();
        // Writes the remaining ammo into the first Text found under the Canvas.
        canvas.GetComponentInChildren<Text>().text = "" + ammo;
    }
}
