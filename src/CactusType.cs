/*
 * Holds a set of cactus sprites that is filled in from the Unity inspector.
 */
using UnityEngine;

public class CactusType : MonoBehaviour
{
    public Sprite[] cactusSprites;
}
