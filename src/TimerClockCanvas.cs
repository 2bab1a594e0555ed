/*
 * Resets time scale, then shows the elapsed scaled time as an mm:ss label each frame; Escape
 * returns to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerClockCanvas : MonoBehaviour
{
    public float timer;
    public string clockTime;
    public Text clockText;

    void Start()
    {
        Time.timeScale = 1;
    }

    public void Exit()
    {
        SceneManager.LoadScene("MainMenu");
    }

    void Update()
    {
        timer += Time.deltaTime;
        int m = Mathf.FloorToInt(timer / 60);
        // Seconds left after whole minutes: 125.7 gives m 2 and s 5, shown as 02:05.
        int s = Mathf.FloorToInt(timer - (m * 60));
        clockTime = string.Format("{00:00}:{01:00}", m, s);
        clockText.text = clockTime;

        if (Input.GetKey(KeyCode.Escape))
            Exit();
    }
}
