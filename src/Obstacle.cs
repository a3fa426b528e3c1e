/*
 * Moves its object along x by scrollSpeed units per second each frame; Spawner sets a negative
 * speed so obstacles travel left.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float scrollSpeed;
    void Update()
    {
        transform.position = new Vector3(transform.position.x + scrollSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }
}
