/*
 * Pins this object at StalkingDistance plus 10 behind the Player-tagged object on x, at height 1
 * and 2 units further on z. Each Space press shortens the distance by PingPenelty. For example, 30
 * and 10 reach 0 after three presses, which records "Death" and loads deathScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConstantCompanion : MonoBehaviour
{
    private GameObject Prey;

    public float StalkingDistance;

    public float PingPenelty; //how much the stalking distance shrinks if you ping

    public string deathScene;

    void Start()
    {
        Prey = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            StalkingDistance = StalkingDistance - PingPenelty;
        }
        this.transform.position = new Vector3(Prey.transform.position.x - StalkingDistance - 10, 1, Prey.transform.position.z +2);

        // Checked after moving, so the companion is drawn at its final spot on the frame the scene
        // changes.
        if(StalkingDistance <= 0)
        {
            GameState.gameState = "Death";
            SceneManager.LoadScene(deathScene);
        }
	}
}
