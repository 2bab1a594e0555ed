/*
 * Spawns cells at random positions and rotations, using GUImenu.difficulty for the count. Each
 * frame it scans the Cell-tagged objects to detect when all of them are sick, then shows the lose
 * text, slows time and restarts the scene on a left click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SpawnCells : MonoBehaviour
{
    public int cellQuantity;
    public int sickCheck;
    public int happyCheck;
    public int currentScene;
    public GameObject cell;
    public GameObject loseText;
    public GameObject winText;

    private float spawnX;
    private float spawnY;
    GameObject[] cells;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        cellQuantity = GUImenu.difficulty;
        SpawnCell();
        currentScene = SceneManager.GetActiveScene().buildIndex;
    }

    void SpawnCell()
    {
        // Starting at 1 makes this create cellQuantity - 1 cells, e.g. 19 for difficulty 20; with
        // difficulty 0 it creates none.
        for (int q = 1; q < cellQuantity; q++)
        {
            // Width over dpi gives inches, and half of it times 0.65 bounds x, e.g. 1920 px at 96
            // dpi gives ±6.5.
            spawnX = Random.Range(-(Screen.width / Screen.dpi * 0.5f * 0.65f), Screen.width / Screen.dpi * 0.5f * 0.65f);
            spawnY = Random.Range(-(Screen.height / Screen.dpi * 0.5f), Screen.height / Screen.dpi * 0.5f);
            Instantiate(cell, new Vector3(spawnX, spawnY, 0), Quaternion.Euler(0f, 0f, Random.Range(0, 360)));
        }
    }

    // Update is called once per frame
    void Update()
    {
        cells = GameObject.FindGameObjectsWithTag("Cell");

        sickCheck = 0;
        // Counts sick cells in array order and stops at the first healthy one, so sickCheck
        // reaches cellQuantity - 1 only when every indexed cell is sick; the array needs at least
        // that many entries.
        for (int i = 0; i < cellQuantity - 1; i++)
        { 
                if (cells[i].GetComponent<Animator>().GetBool("isSick")) 
                {
                    sickCheck++;
                    Debug.Log(sickCheck);
                    if (sickCheck >= (cellQuantity - 1)) 
                    {
                        loseText.SetActive(true);
                        winText.SetActive(false);

                        Time.timeScale = 0.2f;

                        if (Input.GetMouseButtonDown(0))
                        {
                            Debug.Log("Pressed left click");
                            Restart();
                        }
                    }
                }
                else
                {
                    sickCheck = 0;
                    break;
                }
        }
    }

    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(currentScene);
        loseText.SetActive(false);
    }
}
