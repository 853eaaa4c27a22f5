/*
 * Runs a timed round. Awake stores this component in the static Instance. Each physics step
 * updates RemainingTime and the timer text. Once the round length passes, or K is pressed, the
 * Player-tagged object is kept through the load and EndBeachScene opens. Escape quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSession : MonoBehaviour
{
    public static GameSession Instance;
    public static Transform Result;

    private float _gameStartTime = -1.0f;
    /// <summary>
    /// Round length in seconds, measured from level load rather than from _gameStartTime.
    /// </summary>
    private float _gameDuration = 60.0f;

    // Values for other game stuff
    public float RemainingTime;

    public Text Timer;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
    }

    private void FixedUpdate()
    {
        if (Time.timeSinceLevelLoad > _gameDuration)
        {
            MoveToGameOver();
        }
        else
        {
            RemainingTime = _gameDuration - Time.timeSinceLevelLoad;
        }

        if (Timer != null)
        {
            // Shows whole seconds with the fraction dropped; for example, 12.7 remaining displays
            // 12.
            Timer.text = $"{(int)RemainingTime}";
        }
    }

    private void MoveToGameOver()
    {
        Debug.Log("Moving to next level");
        Result = GameObject.FindWithTag("Player").transform;
        // Keeping the player object alive through the load is what lets EndResult read it from
        // Result.
        DontDestroyOnLoad(Result.gameObject);
        SceneManager.LoadScene("EndBeachScene");
    }

    void Update()
    {
        // Keys are read once a frame, as a frame may have no physics step to see a press.
        if (Input.GetKeyDown(KeyCode.K))
        {
            MoveToGameOver();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
