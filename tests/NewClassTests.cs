using UnityEngine;
using Xunit;
using static Scenes;

public class NewClassTests : SceneTest {
    [Fact]
    public void MovingSealFacesItsWayOfTravelAndKeepsItsSize() {
        GameObject seal = Seal(Make("Target", null));
        Rigidbody2D rb = seal.GetComponent<Rigidbody2D>();
        Step();

        rb.velocity = new Vector2(-3, 1);
        Step();
        Assert.Equal(new Vector3(-1, 1, 1), seal.transform.localScale);
        // Off the ground the seal keeps its velocity.
        Assert.Equal(new Vector2(-3, 1), rb.velocity);

        rb.velocity = new Vector2(2, 0);
        Step();
        Assert.Equal(new Vector3(1, 1, 1), seal.transform.localScale);

        rb.velocity = new Vector2(0, 0);
        Step();
        Assert.Equal(1, seal.transform.localScale.x);
    }

    [Fact]
    public void SpawnPlacesAParticleSpawnCopyAtTheSpawnLocation() {
        Round();
        Step(1.1f);

        GameObject particle = GameObject.Find("ParticleSpawn(Clone)");
        Assert.NotNull(particle);
        Assert.Contains(particle.transform.position, new[] { new Vector3(-5, 3, 0), new Vector3(5, 3, 0) });
    }

    [Fact]
    public void ShowMenuClosesTheOpenMenuAndOpensTheNewOne() {
        Menu();
        Step();
        Menu main = GameObject.Find("MainMenu").GetComponent<Menu>();
        Menu options = GameObject.Find("OptionsMenu").GetComponent<Menu>();
        Assert.True(main.IsOpen);

        GameObject.Find("Menus").GetComponent<AnimationScript>().ShowMenu(options);

        Assert.False(main.IsOpen);
        Assert.True(options.IsOpen);
        Assert.True(options.GetComponent<Animator>().GetBool("IsOpen"));
    }

    [Fact]
    public void MusicToggleTakesTheSavedStateThenAClickFlipsTheMusic() {
        Menu();
        GameObject.Find("JukeBox").GetComponent<AudioSource>().mute = true;
        UnityEngine.UI.Toggle toggle = GameObject.Find("Music").GetComponent<UnityEngine.UI.Toggle>();
        Step(0.2f);

        // The sync on start does not flip the music.
        Assert.True(toggle.isOn);
        Assert.True(GameManager.instance.MusicPlayer.IsMute);

        toggle.isOn = false;
        Assert.False(GameManager.instance.MusicPlayer.IsMute);
        toggle.isOn = true;
        Assert.True(GameManager.instance.MusicPlayer.IsMute);
    }

    [Fact]
    public void SignedInClicksAndAHigherScoreReachTheGameServices() {
        Menu();
        GameObject achievements = Make("Achievements", null, typeof(UnityEngine.UI.Button), typeof(AchievementButton));
        GameObject logout = Make("Logout", null, typeof(UnityEngine.UI.Button), typeof(LogoutButton));
        Step();
        Host.Records.Clear();

        Click(GameObject.Find("Login"));
        Assert.True(GooglePlayServicesAndGameCenter.IsConnectedToGameServices);
        Click(achievements);
        ScoreKeeper.instance.score = 50;
        ScoreKeeper.instance.UpdateScore();
        Click(logout);

        Assert.False(GooglePlayServicesAndGameCenter.IsConnectedToGameServices);
        Assert.Equal(new[] { "Signed in", "Achievements shown", "Score 50 posted to YOUR_LEADERBOARD_ID", "Signed out" }, Host.Records.ToArray());
    }
}
