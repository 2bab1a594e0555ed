/*
 * Each Player collision lowers the virus's health by damage and updates the health bar to match.
 * At zero, Update calls Die every frame, which shows the win text, disables the collider, slows
 * time to 0.2 and reloads the scene on a left click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Virus : MonoBehaviour
{
    public GameObject virusHealthBar;

    public Image healthBar;
    public GameObject player;

    public float damage = 0.2f;
    public float health = 1f;
    public float speed = 2f;

    public int currentScene;
    public GameObject winText;
    public GameObject loseText;
    public Collider2D virusCollider;

    public bool isDead = false;
    public Transform target;
    float distance;

    public float minDistance = 3f;

    void Start()
    {
        currentScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void TakeDamage(float damage) 
    {
        health -= damage;
        healthBar.fillAmount = health;
        // Health is clamped only after the bar is set; the isDead flag is what hands control to
        // Die on later frames.
        if (health <= 0)
        {
            health = 0;
            isDead = true;
        }
    }

    public void Die()
    {
        winText.SetActive(true);
        loseText.SetActive(false);
        virusCollider.enabled = false;
        Time.timeScale = 0.2f;

        // GetMouseButtonDown is true only on the frame of the press, so Die must keep running each
        // frame to catch it.
        if (Input.GetMouseButtonDown(0))
        {
            Restart();
        }
    }

    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(currentScene);
        winText.SetActive(false);
        virusCollider.enabled = true;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            TakeDamage(damage);
        }
    }

    void Update()
    {
        if (isDead)
        {
            Die();
        }
    }
}
