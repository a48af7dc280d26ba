/*
 * Builds the three scenes' objects in code and gives each builder to Host under the name that
 * SceneManager.LoadScene uses. When a load is processed at the end of a frame, Host destroys the
 * objects that are not kept and runs the matching builder. Every object comes from Make, which
 * adds the components and sets the parent; Text and Clip are shortcuts for UI texts and named
 * clips. Round connects the spawner, player, timer and scoring through direct field references,
 * and Seal builds the seal template that the spawner holds. The layer numbers set both the
 * objects' layers and the masks, so the two must stay in step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Anima2D;

/// <summary>
/// Builds the objects of the game's scenes in code, in place of the scene files, and registers
/// them with the host under the names that the scripts load. Art is left out.
/// </summary>
public static class Scenes {
    /// <summary>
    /// The Ice sits on this layer, and the seals' whatIsGround mask is built from it; PLAYER_LAYER
    /// plays the same part for the slap check's targetLayer.
    /// </summary>
    public const int GROUND_LAYER = 8;
    public const int PLAYER_LAYER = 9;

    /// <summary>
    /// This must run before the first LoadScene is processed. A name with no builder still becomes
    /// the active scene, but nothing is built for it.
    /// </summary>
    public static void Register() {
        Host.Register("Menu", Menu);
        Host.Register("Seltevik", Round);
        Host.Register("LevelRecap", Recap);
    }

    /// <summary>
    /// A new object starts at the origin. SetParent keeps the world position, so the object stays
    /// at the origin whether or not a parent is given.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params Type[] components) {
        GameObject obj = new GameObject(name, components);
        obj.transform.SetParent(parent);
        return obj;
    }

    /// <summary>
    /// The RectTransform lets Graphic.rectTransform cast the object's transform without failing.
    /// </summary>
    public static TextMeshProUGUI Text(string name) {
        return Make(name, null, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// A clip carries only its name. AudioSource.Play reports isPlaying only when a clip is set, so
    /// every source that must play needs one.
    /// </summary>
    public static AudioClip Clip(string name) {
        return new AudioClip { name = name };
    }

    // The kept objects, the menus, the Login button and the music Toggle.
    public static void Menu() {
        Make("GameManager", null, typeof(GameManager));
        // With the Theme clip set, a later PlaySound leaves isPlaying true, and Program prints
        // that value at the end.
        Make("JukeBox", null, typeof(AudioSource), typeof(MusicPlayer)).GetComponent<AudioSource>().clip = Clip("Theme");
        Make("ScoreKeeper", null, typeof(ScoreKeeper));
        Make("AchievementTracker", null, typeof(AchievementTracker));
        Make("AdManager", null, typeof(AdManager));
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));

        // Menu.IsOpen reads and writes the Animator's IsOpen bool, so each menu object must carry
        // an Animator.
        Menu main = Make("MainMenu", null, typeof(Animator), typeof(Menu)).GetComponent<Menu>();
        Make("OptionsMenu", null, typeof(Animator), typeof(Menu));
        Make("Menus", null, typeof(AnimationScript)).GetComponent<AnimationScript>().currentMenu = main;
        // Program finds this object by its name and invokes its Button's onClick.
        Make("Login", null, typeof(RectTransform), typeof(Button), typeof(LoginButton));
        Make("Music", null, typeof(RectTransform), typeof(Toggle), typeof(MusicButtonToggle));
    }

    // A round on the ice: the spawner group, the player, the timer, the scoring and the edge.
    public static void Round() {
        // The holder is made inactive, so the templates under it never wake or update, and
        // GameObject.Find and OverlapCircle skip them. Instantiate copies a template's own active
        // flag (true) and gives the copy no parent, so each copy runs.
        Transform prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        // OverlapCircle only finds objects that have a Collider2D, so the player and the Ice each
        // carry one along with their layer.
        GameObject player = Make("Player", null, typeof(Rigidbody2D), typeof(PolygonCollider2D));
        player.tag = "Player";
        player.layer = PLAYER_LAYER;
        Make("Ice", null, typeof(PolygonCollider2D)).layer = GROUND_LAYER;

        ParticleHandler particleHandler = Make("ParticleHandler", null, typeof(ParticleHandler)).GetComponent<ParticleHandler>();
        // ParticleSpawn also sits under the inactive holder. PlayParticle finds it by this name
        // and instantiates a copy at the given position.
        particleHandler.particles = new GameObject[] { Make("ParticleSpawn", prefabs) };

        Transform group = Make("AI", null).transform;
        AISpawner spawner = Make("Spawner", group, typeof(AISpawner)).GetComponent<AISpawner>();
        // The two spawn points are created without a parent, so these positions are world
        // positions: 10 units apart, at height 3.
        spawner.spawnLocations = new Transform[] { Make("SpawnLeft", null).transform, Make("SpawnRight", null).transform };
        spawner.spawnLocations[0].position = new Vector3(-5, 3, 0);
        spawner.spawnLocations[1].position = new Vector3(5, 3, 0);
        spawner.seals = new GameObject[] { Seal(prefabs) };
        spawner.delay = 1;
        spawner.particleHandler = particleHandler;
        Make("TargetSystem", group, typeof(PolygonCollider2D), typeof(AITargetSystem)).GetComponent<AITargetSystem>().player = player;
        Make("DefaultTarget", group);

        GameObject timer = Make("Timer", null, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(AudioSource), typeof(TimerUI));
        timer.GetComponent<TimerUI>().roundLength = 8;
        timer.GetComponent<AudioSource>().clip = Clip("Beep");

        Scoring scoring = Make("Scoring", null, typeof(AudioSource), typeof(Scoring)).GetComponent<Scoring>();
        scoring.GetComponent<AudioSource>().clip = Clip("Combo");
        scoring.scoreText = Text("Score");
        scoring.multText = Text("Multiplier");
        scoring.comboText = Text("Combo");
        scoring.pointsText = Text("Points");
        scoring.comboStreak = 3;
        scoring.comboBreakDelay = 3;

        Make("ScoreKeeper", null, typeof(ScoreKeeper));
        Make("Edge", null, typeof(PolygonCollider2D), typeof(EdgeScript));
    }

    // A seal prefab: body with four parts first, then the ground and slap checks and the hats.
    public static GameObject Seal(Transform holder) {
        // Each copy of this template gets its own children, so groundCheck and slapCheck in a copy
        // point at that copy's own check objects.
        GameObject seal = Make("Seal", holder, typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(AudioSource),
            typeof(AIMovement), typeof(AISlap), typeof(AISounds), typeof(AIStatus));
        seal.tag = "AI";
        Transform body = Make("Body", seal.transform, typeof(Animator)).transform;
        for (int i = 0; i < 4; i++) {
            Make("Part" + i, body, typeof(SpriteMeshInstance));
        }

        AIMovement movement = seal.GetComponent<AIMovement>();
        movement.speed = 4;
        movement.jumpForce = 300;
        movement.groundCheck = Make("GroundCheck", seal.transform).transform;
        // 1 << 8 gives the mask 256, which has only the bit for the Ice's layer set; 1 << 9 below
        // gives 512, for the player.
        movement.whatIsGround = 1 << GROUND_LAYER;

        AISlap slap = seal.GetComponent<AISlap>();
        slap.slapCheck = Make("SlapCheck", seal.transform).transform;
        slap.targetLayer = 1 << PLAYER_LAYER;

        seal.GetComponent<AISounds>().clips = new AudioClip[] { Clip("Arf") };
        // The Hat sits under the holder, not inside the seal. A copy's hats array therefore still
        // points at the template Hat, and the array itself is shared by the template and every
        // copy, because Host.Copy only redirects direct object references.
        Make("Hats", seal.transform, typeof(Hats)).GetComponent<Hats>().hats = new GameObject[] { Make("Hat", holder) };
        return seal;
    }

    // The recap with its five texts.
    public static void Recap() {
        // Program reads these five texts by their object names after one frame has run in the
        // recap scene.
        LevelRecap recap = Make("LevelRecap", null, typeof(LevelRecap)).GetComponent<LevelRecap>();
        recap.slappedText = Text("Slaps");
        recap.scoreText = Text("Score");
        recap.scorePerSec = Text("ScorePerSec");
        recap.comboCountText = Text("Combos");
        recap.highScore = Text("HighScore");
    }
}
