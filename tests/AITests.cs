/*
 * Exercises the seal enemies through stepped scenes: spawning with a shrinking delay, chasing and
 * jumping toward a target, slapping a player in reach, barking, taking damage and dying, wearing
 * hats, crowding ice until it falls, and being removed at the edge. Each test builds objects with
 * Make, Seal or a prepared Round scene, then advances time with Step, which runs round(seconds /
 * 0.02) frames of 0.02 s each, and checks component state. Several tests call trigger handlers
 * through SendMessage instead of waiting for physics overlap, so enter and exit events arrive
 * exactly in the written order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class AITests : SceneTest {
    [Fact]
    public void SpawnerLaunchesSealsAtItsTargetAndSpeedsUp() {
        Round();
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        spawner.isMenu = true;
        // A missing ParticleHandler does not stop spawning.
        spawner.particleHandler = null;
        // Step(1.1f) runs 55 frames. The test expects exactly one seal by then, so the first spawn
        // falls inside this window and a second does not.
        Step(1.1f);

        GameObject seal = Assert.Single(spawner.AiSealList);
        Assert.Equal("Seal(Clone)", seal.name);
        // The spawner's Target is expected to be DefaultTarget at this point, and both the
        // movement and slap components are expected to get it.
        Assert.Same(GameObject.Find("DefaultTarget"), seal.GetComponent<AIMovement>().target);
        Assert.Same(spawner.Target, seal.GetComponent<AISlap>().target);
        // A positive y velocity means the new seal was sent upward from its spawn point.
        Assert.True(seal.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.False(seal.GetComponent<AIStatus>().enabled);

        // After 200 more frames the delay is expected to have dropped to 0.9. The check uses four
        // decimals so float rounding does not fail it.
        Step(4f);
        Assert.Equal(0.9f, spawner.delay, 4);
    }

    [Fact]
    public void GroundedSealHeadsForItsTargetAndJumps() {
        GameObject target = Make("Target", null);
        // The target sits to the left, so the expected horizontal velocity is negative.
        target.transform.position = new Vector3(-10, 0, 0);
        GameObject seal = Seal(target);
        // Ground and target that move with the seal keep it grounded and heading the same way.
        Make("Ice", seal.transform, typeof(PolygonCollider2D)).layer = GROUND_LAYER;
        target.transform.SetParent(seal.transform);
        // This is 105 frames, long enough for the seal to reach its running speed and start a
        // jump.
        Step(2.1f);

        Vector2 velocity = seal.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-4, velocity.x);
        Assert.True(velocity.y > 0);
        Animator animator = seal.transform.GetChild(0).GetComponent<Animator>();
        // The animator's speed parameter is expected to hold the horizontal speed with the sign
        // dropped, here 4.
        Assert.Equal(-velocity.x, animator.GetFloat("speed"));
        Assert.True(animator.GetBool("isJump"));
    }

    [Fact]
    public void SealSlapsATargetInReachAtMostEveryQuarterSecond() {
        GameObject player = Make("Player", null, typeof(Rigidbody2D), typeof(PolygonCollider2D));
        player.layer = PLAYER_LAYER;
        // One unit to the right is within reach. A slap sets the player's velocity to (20, 20),
        // away from the seal and upward.
        player.transform.position = new Vector3(1, 0, 0);
        Seal(player);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Step(0.3f);
        Assert.Equal(new Vector2(20, 20), body.velocity);

        // The velocity is cleared and the player moved to the seal's left, so the next slap can be
        // told apart from the first.
        body.velocity = new Vector2(0, 0);
        player.transform.position = new Vector3(-1, 0, 0);
        // Five frames later no new slap has landed, because the quarter-second gap since the last
        // slap has not passed.
        Step(0.1f);
        Assert.Equal(new Vector2(0, 0), body.velocity);
        // Six more frames cross that gap, and the slap pushes left, giving (-20, 20).
        Step(0.12f);
        Assert.Equal(new Vector2(-20, 20), body.velocity);

        body.velocity = new Vector2(0, 0);
        // Three units away is out of reach, so 25 frames pass with the velocity left at zero.
        player.transform.position = new Vector3(3, 0, 0);
        Step(0.5f);
        Assert.Equal(new Vector2(0, 0), body.velocity);
    }

    [Fact]
    public void SealBarksWithOneOfItsClipsWithinThreeToSixSeconds() {
        AISounds sounds = Make("Seal", null, typeof(AudioSource), typeof(AISounds)).GetComponent<AISounds>();
        sounds.clips = new AudioClip[] { Clip("Arf"), Clip("Ork") };
        AudioSource source = sounds.GetComponent<AudioSource>();
        // 145 frames is under three seconds, so no bark has played yet. A clip is still expected
        // to be chosen from the array already.
        Step(2.9f);
        Assert.Contains(source.clip, sounds.clips);
        Assert.False(source.isPlaying);

        // 160 more frames bring the total to 6.1 s, past the six-second maximum, so the bark must
        // be playing.
        Step(3.2f);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void HitsTintAndCountSlapsUntilTheSealDiesAndGoes() {
        GameObject seal = Seal(Make("Target", null));
        AIStatus status = seal.GetComponent<AIStatus>();
        // One frame lets the seal's components start before damage. SlapCounter is static, so the
        // test reads a baseline instead of assuming zero.
        Step();
        int slaps = AchievementTracker.SlapCounter;

        // One point of damage takes health from 3 to 2. Passing true counts it as a slap on the
        // shared counter.
        status.DamageAI(1, true);
        Assert.Equal(2, status.Health);
        Assert.Equal(slaps + 1, AchievementTracker.SlapCounter);
        // The hit tints this sprite mesh child to alpha 0.85.
        Assert.Equal(0.85f, seal.transform.GetChild(0).GetChild(3).GetComponent<Anima2D.SpriteMeshInstance>().color.a);

        // Two more points of damage that is not a slap bring health to 0. Two frames later the
        // seal is dead: its collider is a trigger, and movement and animation are off.
        status.DamageAI(2, false);
        Step(0.04f);
        Assert.False(status.IsAlive);
        Assert.True(seal.GetComponent<PolygonCollider2D>().isTrigger);
        Assert.False(seal.GetComponent<AIMovement>().enabled);
        Assert.False(seal.transform.GetChild(0).GetComponent<Animator>().enabled);

        // A slap on a dead seal is not counted.
        status.DamageAI(1, true);
        Assert.Equal(slaps + 1, AchievementTracker.SlapCounter);
        Step(2f);
        // 100 frames later the seal is gone. Unity's overloaded == reports a destroyed object as
        // null.
        Assert.True(seal == null);
    }

    [Fact]
    public void PlayerInRangeBecomesTheTargetOfTheSpawnerAndItsSeals() {
        Round();
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        // With delay 0, three frames are enough for seals to exist before the target changes.
        spawner.delay = 0;
        Step(0.06f);
        GameObject targetSystem = GameObject.Find("TargetSystem");
        GameObject player = GameObject.Find("Player");

        // Calling the handler directly stands for the player entering the detection area. The new
        // target reaches the spawner and every existing seal.
        targetSystem.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Same(player, spawner.Target);
        Assert.All(spawner.AiSealList, seal => Assert.Same(player, seal.GetComponent<AIMovement>().target));
        Assert.All(spawner.AiSealList, seal => Assert.Same(player, seal.GetComponent<AISlap>().target));

        // A seal leaving the area does not reset the target; only the player's exit does.
        targetSystem.SendMessage("OnTriggerExit2D", spawner.AiSealList[0].GetComponent<Collider2D>());
        Assert.Same(player, spawner.Target);

        targetSystem.SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
        // Once the player leaves, the spawner and all seals fall back to DefaultTarget.
        Assert.Same(GameObject.Find("DefaultTarget"), spawner.Target);
        Assert.All(spawner.AiSealList, seal => Assert.Same(spawner.Target, seal.GetComponent<AIMovement>().target));
        Assert.All(spawner.AiSealList, seal => Assert.Same(spawner.Target, seal.GetComponent<AISlap>().target));
    }

    [Fact]
    public void SealWearsOneOfTheHats() {
        GameObject prefabs = Make("Prefabs", null);
        // The hat templates live under an inactive parent. The test checks that the worn copy is
        // active in the hierarchy even though its source is not.
        prefabs.SetActive(false);
        Hats hats = Make("Seal", null, typeof(Hats)).GetComponent<Hats>();
        hats.hats = new GameObject[] { Make("Cap", prefabs.transform), Make("Crown", prefabs.transform) };
        Step();

        // Exactly one hat copy is made, as a child of the seal.
        Assert.Equal(1, hats.transform.childCount);
        Transform hat = hats.transform.GetChild(0);
        Assert.Contains(hat.gameObject.name, new[] { "Cap(Clone)", "Crown(Clone)" });
        Assert.True(hat.gameObject.activeInHierarchy);
    }

    [Fact]
    public void CrowdedIceFallsAndGoes() {
        GameObject floe = Make("Floe", null);
        floe.transform.position = new Vector3(3, 0, 0);
        IceScript ice = Make("Ice", floe.transform, typeof(Rigidbody2D), typeof(IceScript)).GetComponent<IceScript>();
        // An x scale of 2 is expected to set the rigidbody mass to 2 once the ice starts.
        ice.transform.localScale = new Vector3(2, 1, 1);
        ice.limit = 1;
        ice.fallDelay = 0.5f;
        // Both seals are children of the floe, so the whole floe, seals included, is what falls
        // and is removed.
        Collider2D[] seals = { Seal(floe).GetComponent<Collider2D>(), Seal(floe).GetComponent<Collider2D>() };
        Collider2D player = Make("Player", null, typeof(PolygonCollider2D)).GetComponent<Collider2D>();
        player.gameObject.tag = "Player";
        Step();
        Assert.Equal(2, ice.GetComponent<Rigidbody2D>().mass);

        // After these four calls, one seal and the player are on the ice. The test expects that
        // not to tip it, with limit 1.
        ice.gameObject.SendMessage("OnTriggerEnter2D", seals[0]);
        ice.gameObject.SendMessage("OnTriggerEnter2D", seals[1]);
        ice.gameObject.SendMessage("OnTriggerEnter2D", player);
        ice.gameObject.SendMessage("OnTriggerExit2D", seals[1]);
        Step(1f);
        // After 50 frames the floe has not moved.
        Assert.Equal(0, floe.transform.position.y);

        // A second seal back on the ice is expected to make it fall within 35 frames. This leaves
        // room for the 0.5 s fallDelay.
        ice.gameObject.SendMessage("OnTriggerEnter2D", seals[1]);
        Step(0.7f);
        Assert.True(floe.transform.position.y < 0);
        // It falls straight down.
        Assert.Equal(3, floe.transform.position.x);
        // The mass still matches the x scale after the fall starts.
        Assert.Equal(ice.transform.localScale.x, ice.GetComponent<Rigidbody2D>().mass);
        Step(1.5f);
        // 75 more frames later the floe, the parent object, has been destroyed.
        Assert.True(floe == null);
    }

    [Fact]
    public void EdgeRemovesSealsAndEndsTheRoundForThePlayer() {
        Round();
        Make("AdManager", null, typeof(AdManager));
        GameObject seal = Make("Seal", null, typeof(PolygonCollider2D));
        seal.tag = "AI";
        GameObject edge = GameObject.Find("Edge");
        Step();

        // A seal reaching the edge is destroyed one frame later. The active scene name stays
        // empty, so no scene was loaded.
        edge.SendMessage("OnTriggerEnter2D", seal.GetComponent<Collider2D>());
        Step();
        Assert.True(seal == null);
        Assert.Equal("", SceneManager.GetActiveScene().name);

        // The player reaching the edge ends the round by loading LevelRecap.
        edge.SendMessage("OnTriggerEnter2D", GameObject.Find("Player").GetComponent<Collider2D>());
        Step();
        Assert.Equal("LevelRecap", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MovingSealFacesItsWayOfTravelAndKeepsItsSize() {
        GameObject seal = Seal(Make("Target", null));
        Rigidbody2D rb = seal.GetComponent<Rigidbody2D>();
        Step();

        // Moving left flips localScale.x to -1, while y and z stay at 1.
        rb.velocity = new Vector2(-3, 1);
        Step();
        Assert.Equal(new Vector3(-1, 1, 1), seal.transform.localScale);
        // Off the ground the seal keeps its velocity.
        Assert.Equal(new Vector2(-3, 1), rb.velocity);

        // Moving right turns it back to 1.
        rb.velocity = new Vector2(2, 0);
        Step();
        Assert.Equal(new Vector3(1, 1, 1), seal.transform.localScale);

        // Zero velocity leaves x at 1, neither flipped nor squashed.
        rb.velocity = new Vector2(0, 0);
        Step();
        Assert.Equal(1, seal.transform.localScale.x);
    }

    [Fact]
    public void SpawnPlacesAParticleSpawnCopyAtTheSpawnLocation() {
        Round();
        // The first spawn happens within 55 frames. The particle copy is placed on one of the
        // round's two spawn locations.
        Step(1.1f);

        GameObject particle = GameObject.Find("ParticleSpawn(Clone)");
        Assert.NotNull(particle);
        Assert.Contains(particle.transform.position, new[] { new Vector3(-5, 3, 0), new Vector3(5, 3, 0) });
    }

    [Fact]
    public void OnePassRemovesEveryDestroyedSeal() {
        Round();
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        spawner.delay = 0;
        spawner.particleHandler = null;
        // Three frames at delay 0 give three seals.
        Step(0.06f);
        Assert.Equal(3, spawner.AiSealList.Count);

        // maxSpawn 0 stops new spawns, so the count after cleanup shows only removals.
        spawner.maxSpawn = 0;
        // Two neighbouring entries are destroyed. Two frames later both must be gone, leaving the
        // live one.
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
        // Ten frames at delay 0 offer more spawn chances than the cap, but the list stays at two.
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
        // A third location is added high above the others, so a seal from it is easy to spot at y
        // 20.
        spawner.spawnLocations = new Transform[] { spawner.spawnLocations[0], spawner.spawnLocations[1], third };
        // Heavy seals stay where they were spawned.
        spawner.seals[0].GetComponent<Rigidbody2D>().mass = 1e12f;
        // 40 frames give enough spawns that at least one is expected from the new location.
        Step(0.8f);

        Assert.Contains(spawner.AiSealList, seal => seal.transform.position.y == 20);
    }
}
