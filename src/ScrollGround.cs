/*
 * Scrolls a row of ground tiles left each frame. When a tile passes local x -1, it moves back to
 * the right end with a random sprite and flip.
 */
using UnityEngine;

public class ScrollGround : MonoBehaviour
{
    public GameObject[] groundObjs;
    public Sprite[] groundSprites;
    public float scrollSpeed;
    Vector3 rightMostPos;

    void Start()
    {
        rightMostPos = groundObjs[groundObjs.Length - 1].transform.position;
        // The wrap target is the last tile's starting world position, shifted 0.025 to the left.
        rightMostPos.x -= 0.025f;
    }

    void Update()
    {
        for (int i = 0; i < groundObjs.Length; i++)
        {
            groundObjs[i].transform.position += (Vector3)Vector2.left * scrollSpeed * Time.deltaTime;
            if (groundObjs[i].transform.localPosition.x <= -1)
            {
                groundObjs[i].GetComponent<SpriteRenderer>().sprite = groundSprites[Random.Range(0, groundSprites.Length)];
                groundObjs[i].GetComponent<SpriteRenderer>().flipX = Random.Range(0, 2) == 0;
                groundObjs[i].transform.position = rightMostPos;
            }
        }
    }
}
