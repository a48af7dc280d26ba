using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class MendTests : SceneTest {
    [Fact]
    public void GameManagerPlaysMusicWhenARoundSceneLoadsButNotOnTheRecap() {
        Make("GameManager", null, typeof(GameManager));
        AudioSource music = Make("JukeBox", null, typeof(AudioSource), typeof(MusicPlayer)).GetComponent<AudioSource>();
        music.clip = Clip("Theme");
        Step();

        SceneManager.LoadScene("LevelRecap");
        Step(0.1f);
        Assert.False(music.isPlaying);

        SceneManager.LoadScene("Seltevik");
        Step(0.1f);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void OnePassRemovesEveryDestroyedSeal() {
        Round();
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        spawner.delay = 0;
        spawner.particleHandler = null;
        Step(0.06f);
        Assert.Equal(3, spawner.AiSealList.Count);

        spawner.maxSpawn = 0;
        Object.Destroy(spawner.AiSealList[0]);
        Object.Destroy(spawner.AiSealList[1]);
        Step(0.04f);

        Assert.Single(spawner.AiSealList);
        Assert.True(spawner.AiSealList[0] != null);
    }

    [Fact]
    public void AtMostMaxSpawnSealsAreAlive() {
        Round();
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        spawner.delay = 0;
        spawner.maxSpawn = 2;
        Step(0.2f);

        Assert.Equal(2, spawner.AiSealList.Count);
    }

    [Fact]
    public void SealsArePickedFromEverySpawnLocation() {
        Round();
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        spawner.delay = 0;
        spawner.maxSpawn = -1;
        Transform third = Make("SpawnHigh", null).transform;
        third.position = new Vector3(0, 20, 0);
        spawner.spawnLocations = new Transform[] { spawner.spawnLocations[0], spawner.spawnLocations[1], third };
        // Heavy seals stay where they were spawned.
        spawner.seals[0].GetComponent<Rigidbody2D>().mass = 1e12f;
        Step(0.8f);

        Assert.Contains(spawner.AiSealList, seal => seal.transform.position.y == 20);
    }

    [Fact]
    public void AchievementsUnlockWhenACounterPassesItsMilestoneBetweenFrames() {
        Make("AchievementTracker", null, typeof(AchievementTracker));
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        Step();
        GooglePlayServicesAndGameCenter.instance.Login();

        AchievementTracker.SlapCounter += 2;
        AchievementTracker.PowerupCounter += 21;
        Step();

        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_1 at 100%", Host.Records);
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_2 at 100%", Host.Records);
    }
}
