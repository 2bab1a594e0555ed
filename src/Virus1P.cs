/*
 * Same health, damage, win and restart logic as the two-player virus. Update also moves the virus
 * along the straight line to target so that it holds about minDistance from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Virus1P : MonoBehaviour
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
    // Start is called before the first frame update
    void Start()
    {
        currentScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void TakeDamage(float damage)
    {
        health -= damage;
        // The bar fill tracks health directly, so health from 1 down to 0 shows as full to empty.
        healthBar.fillAmount = health;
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

        // Distance is measured in 2D, so z is ignored.
        distance = Vector2.Distance(transform.position, target.position);

        // When farther than minDistance, the virus closes in at speed per second, e.g. 2 units/s
        // is about 0.033 units per frame at 60 fps.
        if (distance > minDistance)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
        // A negative step makes MoveTowards go away from target, so closer than minDistance the
        // virus retreats; at exactly minDistance it stays put.
        if (distance < minDistance)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, -speed * Time.deltaTime);
        }
    }
}
