/*
 * Menu handlers load the one- or two-player scene, quit, or return to the menu. Update copies the
 * dropdown choice into the static difficulty, which SpawnCells reads as its cell count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUImenu : MonoBehaviour
{
    public Dropdown difficulties;
    public static int difficulty;
    public int difEasy = 20;
    public int difNormal = 30;
    public int difHard = 40;

    void Start()
    {

    }
    public void Play1P()
    {
        SceneManager.LoadScene("Level1P");
    }
    public void Play2P()
    {
        SceneManager.LoadScene("Level2P");
    }

    public void Quit()
    {
        Application.Quit();
    }
    public void Exit()
    {
        SceneManager.LoadScene("MainMenu");
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            Exit();

        // Indices 0, 1 and 2 map to difEasy, difNormal and difHard; any other index keeps the last
        // value.
        if (difficulties.value == 0)
            difficulty = difEasy;
        if (difficulties.value == 1)
            difficulty = difNormal;
        if (difficulties.value == 2)
            difficulty = difHard;
    }
}
