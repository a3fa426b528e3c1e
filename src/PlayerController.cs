/*
 * Handles the player's jump, score and death, and drives how the mole obstacle reacts. Each frame
 * it reads Spawner's isMole, currentObstacle and moleJumpTriggered, and reads the ground's
 * scrollSpeed to count score. Landing on a Ground collider sets grounded again, which allows the
 * next jump. Touching a coin trigger adds 100 and asks Spawner for a new obstacle. Any other
 * trigger not tagged ScaredMole ends the game: it shows the game-over UI, hides the obstacle and
 * stops the ground.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float jumpForce;
    public Text gameOverText;
    public Text scoreText;
    public Button tryAgain;
    public GameObject spawner;
    public GameObject ground;
    int score;
    int scoreMeasure;
    bool grounded;
    void Start()
    {
        score = 0;
        grounded = true;
    }

    void Update()
    {
        if (spawner.GetComponent<Spawner>().isMole && !grounded)
        {
            // The mole is taken to be the first child of the current obstacle.
            GameObject mole = spawner.GetComponent<Spawner>().currentObstacle.transform.GetChild(0).gameObject;

            // While the player is in the air, the mole follows the player's height until landing
            // retags it.
            if (mole.tag != "ScaredMole")
                mole.transform.position = new Vector3(mole.transform.position.x, transform.position.y);

            // The flag is cleared only on each spawn, so PlayerJumped fires once per mole.
            if (!spawner.GetComponent<Spawner>().moleJumpTriggered)
            {
                mole.GetComponent<Animator>().SetTrigger("PlayerJumped");
                spawner.GetComponent<Spawner>().moleJumpTriggered = true;
            }
        }

        if (Input.GetKeyDown("space") && grounded)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            grounded = false;
        }
        // Truncated scroll speed adds up each frame and scores a point once the total passes 10.
        // For example, at speed 3 the total is 12 on the fourth frame. A speed below 1 never
        // scores.
        scoreMeasure += (int)ground.GetComponent<ScrollGround>().scrollSpeed;
        if (scoreMeasure > 10)
        {
            scoreMeasure = 0;
            score += 1;
        }
        scoreText.text = "Score: " + score;
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Coin")
        {
            score += 100;
            Destroy(collision.gameObject);
            spawner.GetComponent<Spawner>().SpawnObstacle();
            return;
        }
        else if (collision.tag == "ScaredMole")
        {
            return;
        }
        GetComponent<Animator>().enabled = false;
        gameOverText.enabled = true;
        tryAgain.gameObject.SetActive(true);
        spawner.GetComponent<Spawner>().GameOver();
        ground.GetComponent<ScrollGround>().scrollSpeed = 0;
    }


        private void OnCollisionEnter2D(Collision2D collision)
        {
        if (collision.gameObject.tag == "Ground" && !grounded)
        {
            grounded = true;
            if (spawner.GetComponent<Spawner>().isMole)
            {
                GameObject mole = spawner.GetComponent<Spawner>().currentObstacle.transform.GetChild(0).gameObject;
                mole.GetComponent<Animator>().SetTrigger("PlayerLanded");
                // After the retag, trigger contacts with this mole are ignored and it no longer
                // follows the player's height.
                mole.tag = "ScaredMole";
            }
        }
        }

}
