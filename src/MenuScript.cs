/*
 * Runs the menu scene. It hooks up the buttons, plays the AudioSource on start and again every 2.5
 * seconds, and shows a result message when GameState.gameState is "Finish" or "Death".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class MenuScript : MonoBehaviour
{
    public Canvas startMenu;

    public Button startButton;
    public Button exitButton;

    public string startScene;

    AudioSource source;

    public Text startText;

    float timer = 2.5f;

    // Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
        startButton.onClick.AddListener(StartClick);
        exitButton.onClick.AddListener(ExitClick);
        source.Play();
        if(GameState.gameState == "Finish")
        {
            startText.fontSize = 30;
            startText.text = "You reached the surface.\nThe Companion will miss you.\nPlay Again?";
        } else if (GameState.gameState == "Death")
        {
            startText.fontSize = 30;
            startText.text = "Your sub was destroyed.\nA fresh meal for the companion.\nPlay Again?";
        }
        // Cleared after reading, so the menu shows the result text only once.
        GameState.gameState = "Main Menu";
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down from 2.5 and replays the sound each time it reaches zero.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            source.Play();
            timer = 2.5f;
        }
    }

    void StartClick()
    {
        // Set before loading, so the state is already "inGame" when the next scene starts.
        GameState.gameState = "inGame";
        SceneManager.LoadScene(startScene); //goes to another scene
    }


    void ExitClick()
    {
        Application.Quit();
    }
}
