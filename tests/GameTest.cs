/*
 * Tests the game scene built by Program.Load by stepping the stub engine at a fixed 1/60 s and
 * checking score text, positions and object state. The constructor reloads the scene for each
 * test, which empties GameObject.scene, then runs one frame so every behaviour's Start has been
 * called. Run advances frames and returns the player's height, and Spawn swaps the current
 * obstacle for one of a chosen prefab.
 */
using UnityEngine;
using Xunit;

public class GameTest
{
    PlayerController player => Program.player;
    Spawner spawner => player.spawner.GetComponent<Spawner>();
    string score => player.scoreText.text;

    public GameTest()
    {
        Program.Load();
        Run(1);
    }

    float Run(int frames, bool jump = false)
    {
        // Only the first frame sees the key, since each Engine.Frame clears Input.keys at its end.
        if (jump)
            Input.keys.Add("space");
        for (int i = 0; i < frames; i++)
            Engine.Frame(1 / 60f);
        return player.transform.position.y;
    }

    GameObject Spawn(int index)
    {
        Object.Destroy(spawner.currentObstacle);
        spawner.SpawnObstacle();
        // Retries until the spawned obstacle's name matches obstacles[index]; each wrong one is
        // destroyed first, so only the match stays in the scene.
        return spawner.currentObstacle.name == spawner.obstacles[index].name ? spawner.currentObstacle : Spawn(index);
    }

    [Fact]
    public void ScoreCountsAndPassedObstacleIsReplaced()
    {
        Run(7);
        Assert.Equal("Score: 2", score);
        GameObject pterodactyl = Spawn(1);
        Run(240);
        Assert.True(!GameObject.scene.Contains(pterodactyl) && spawner.currentObstacle.transform.position.x > 8);
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        Assert.True(Run(10, true) > 1);
        Assert.Equal(1, Run(80, true));
        Assert.True(Run(1, true) > 1);
    }

    [Fact]
    public void CoinAddsHundred()
    {
        GameObject coin = Spawn(2);
        Run(170);
        Assert.Equal("Score: 142", score);
        Assert.True(!GameObject.scene.Contains(coin) && spawner.currentObstacle != coin);
    }

    [Fact]
    public void CrashEndsRunAndTryAgainRestarts()
    {
        GameObject cactus = Spawn(0);
        Run(170);
        Assert.True(player.ground.GetComponent<ScrollGround>().scrollSpeed == 0 && player.gameOverText.enabled && player.tryAgain.gameObject.activeSelf && !cactus.activeSelf);
        player.tryAgain.GetComponent<ResetScene>().Restart();
        Run(1);
        Assert.Equal("Score: 0", score);
    }

    [Fact]
    public void MoleFollowsJumpAndIsScaredByLanding()
    {
        GameObject mole = Spawn(3).transform.GetChild(0).gameObject;
        Run(20, true);
        Assert.True(mole.transform.position.y > 1);
        Run(60);
        Assert.Equal(["PlayerJumped", "PlayerLanded"], mole.GetComponent<Animator>().triggers);
        Run(100);
        Assert.False(player.gameOverText.enabled);
    }
}
