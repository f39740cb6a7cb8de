using UnityEngine;

public class GameState : MonoBehaviour
{
    
    /// <summary>
    /// A static string set before each scene load and read by the menu to choose its message.
    /// </summary>
    public static string gameState;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}
