// Plays the Unity player's part.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene entirely in code, then runs it in the console one fixed step at a time.
/// </summary>
public static class Program
{
    /// <summary>
    /// Reassigned on every SampleScene run, so after a restart Main and the tests read the new
    /// scene's player.
    /// </summary>
    public static PlayerController player;

    public static void SampleScene()
    {
        GameObject prefabs = new("Prefabs");
        // An inactive parent keeps every prefab out of the engine's update and collision passes;
        // Instantiate copies them with no parent, so the copies are active.
        prefabs.SetActive(false);
        // Order matters: index 2 gets the Coin tag and index 3 a Mole child, and the tests pick
        // obstacles by these indices.
        string[] names = "Cactus Pterodactyl Coin Mole".Split();
        GameObject[] obstacles = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject body = obstacles[i] = Place(names[i], 0, 0, prefabs);
            body.AddComponent<Obstacle>();
            if (i == 3)
                (body = Place("Mole", 0, -1, body)).AddComponent<Animator>();
            body.AddComponent<Collider2D>().isTrigger = true;
        }
        obstacles[2].tag = "Coin";
        GameObject ground = new("Ground");
        ScrollGround scrollGround = ground.AddComponent<ScrollGround>();
        scrollGround.scrollSpeed = 3;
        scrollGround.groundSprites = [new Sprite()];
        scrollGround.groundObjs = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Pieces sit one unit apart at y 0, from x -1 through x 10.
            GameObject piece = scrollGround.groundObjs[i] = Place("Ground", i - 1, 0, ground);
            piece.tag = "Ground";
            piece.AddComponent<SpriteRenderer>();
            piece.AddComponent<Collider2D>();
        }
        GameObject spawner = Place("Spawner", 10, 1);
        Spawner spawn = spawner.AddComponent<Spawner>();
        spawn.obstacles = obstacles;
        spawn.scrollGround = scrollGround;
        Collider2D passed = spawner.AddComponent<Collider2D>();
        // Centered 12 units left of the spawner's x 10, at (-2, 1); 1 wide and 5 tall, so it spans
        // y -1.5 to 3.5.
        passed.offset = new(-12, 0);
        passed.size = new(1, 5);
        passed.isTrigger = true;
        GameObject runner = Place("Player", 1, 1);
        player = runner.AddComponent<PlayerController>();
        runner.AddComponent<Rigidbody2D>();
        runner.AddComponent<Animator>();
        // Resting on a ground piece centered at y 0, the engine snaps this collider's center to 0
        // + (1 + 1) / 2 = 1.
        runner.AddComponent<Collider2D>().size = new(0.8f, 1);
        player.jumpForce = 6;
        player.spawner = spawner;
        player.ground = ground;
        player.scoreText = new GameObject("Score").AddComponent<Text>();
        player.gameOverText = new GameObject("Game Over").AddComponent<Text>();
        player.gameOverText.text = "Game Over\n";
        player.gameOverText.enabled = false;
        GameObject tryAgain = new("Try again");
        player.tryAgain = tryAgain.AddComponent<Button>();
        tryAgain.AddComponent<ResetScene>();
        tryAgain.SetActive(false);
    }

    static GameObject Place(string name, float x, float y, GameObject parent = null)
    {
        GameObject placed = new(name);
        placed.transform.parent = parent?.transform;
        placed.transform.localPosition = new(x, y);
        return placed;
    }

    public static void Load()
    {
        SceneManager.scenes["SampleScene"] = SampleScene;
        SceneManager.LoadScene("SampleScene");
    }

    public static void Main()
    {
        Load();
        while (true)
        {
            // Drains every pending key before the frame; a space added here counts for that one
            // frame only, since Engine.Frame clears Input.keys.
            while (Console.KeyAvailable)
            {
                ConsoleKey key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.Spacebar)
                    Input.keys.Add("space");
                if (key == ConsoleKey.Enter && player.tryAgain.gameObject.activeSelf)
                    player.tryAgain.GetComponent<ResetScene>().Restart();
            }
            Engine.Frame(1 / 60f);
            GameObject obstacle = player.spawner.GetComponent<Spawner>().currentObstacle;
            // \r returns to the start of the line and \e[K clears what is left of the old text, so
            // the status redraws in place.
            Console.Write($"\r{player.scoreText.text} y {player.transform.position.y:0.0} {obstacle.name} x {obstacle.transform.position.x:0.0} {(player.gameOverText.enabled ? player.gameOverText.text.Trim() : "")}\e[K");
            System.Threading.Thread.Sleep(16);
        }
    }
}
