/*
 * Keeps one obstacle active at a time. It spawns one at start, and whenever something enters its
 * trigger it destroys the current obstacle and spawns another. A spawn picks a random prefab,
 * raises pterodactyls by one unit, and gives the obstacle the ground's speed negated so both move
 * left together.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] obstacles;
    public ScrollGround scrollGround;
    enum ObstacleTypes
    {
        cactus,
        pterodactyl,
        coin,
        mole
    };
    public GameObject currentObstacle;
    public bool isMole;
    public bool moleJumpTriggered;
    void Start()
    {
        SpawnObstacle();
    }

    public void SpawnObstacle()
    {
    // Mole flags are reset on every spawn; PlayerController reads them and sets moleJumpTriggered.
    isMole = false;
    moleJumpTriggered = false;
        // The random index must match the order of the obstacles array and the enum.
        int obstacleIndex = Random.Range(0, 4);
        Vector3 spawnPos = transform.position;
        if (obstacleIndex == (int)ObstacleTypes.pterodactyl)
            spawnPos += new Vector3(0, 1);
        GameObject obstacle = Instantiate(obstacles[obstacleIndex], spawnPos, transform.rotation);
    // The speed is copied at spawn time, so later changes to the ground speed do not reach this
    // obstacle.
    obstacle.GetComponent<Obstacle>().scrollSpeed = -scrollGround.scrollSpeed;
        currentObstacle = obstacle;
    if (obstacleIndex == (int)ObstacleTypes.mole)
        isMole = true;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(currentObstacle);
        SpawnObstacle();
    }

    public void GameOver()
    {
        // Hiding instead of destroying keeps currentObstacle non-null for PlayerController's later
        // reads.
        currentObstacle.SetActive(false);
    }
}
