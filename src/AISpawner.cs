/*
 * Spawns AI seals from random prefabs at random spawn points on a timer that shortens over time,
 * caps how many are alive at once, and points each seal's movement and slap scripts at one shared
 * target. Each frame it advances both timers, spawns if due, then prunes destroyed seals so the
 * count stays current.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AISpawner : MonoBehaviour {
    public Transform[] spawnLocations;
    public GameObject[] seals;
    private List<GameObject> aiSealList;

    public int maxSpawn = 10;
    public float delay, yOffset = 40.0f, strengthMin = 600f, strengthMax = 1000f;
    public ParticleHandler particleHandler;

    private float timer;
    public float gameTime;
    public List<GameObject> AiSealList {
        get {
            return aiSealList;
        }
    }

    public GameObject Target {
        get {
            return target;
        }
        set {
            target = value;
        }
    }

    public static float TIME_SPAWNER_INCREASE_INTERVAL = 5f;

    public bool isMenu = false; // For menu scene to disable Status Script

    public GameObject target;

    void Awake()
    {
        if (target == null)
        {
            // Without an assigned target it falls back to the parent's third child, so the parent
            // must have at least three children.
            target = this.transform.parent.GetChild(2).gameObject;
        }
    }

    // Main Start
    void Start () {
        this.aiSealList = new List<GameObject>();
    }

    // Main update
    void Update() {
        this.timer += Time.deltaTime;
        this.gameTime += Time.deltaTime;

        if (this.gameTime >= TIME_SPAWNER_INCREASE_INTERVAL)
        {
            this.gameTime = 0;
            // Every 5 seconds the delay shrinks by 10%, e.g. 2 s, then 1.8 s, then 1.62 s.
            this.delay *= 0.9f;
        }

        // At most maxSpawn seals exist at once; a negative maxSpawn means no limit.
        if (this.timer > this.delay && !IsMax(this.aiSealList.Count))
        {
            SpawnSeals();
            // The spawn timer runs on while at the cap, so a freed slot is filled at once.
            this.timer = 0f;
        }

        RemoveEmpty();
    }

    // Method to spawn seals
    void SpawnSeals() {     
        int spawnIndex = UnityEngine.Random.Range(0, this.spawnLocations.Length);
        int sealIndex = UnityEngine.Random.Range(0, this.seals.Length);
        Vector2 spawnPosition = this.spawnLocations[spawnIndex].position;
        GameObject aiSeal = Instantiate(seals[sealIndex], spawnPosition, Quaternion.Euler(0, 0, 0));
        this.aiSealList.Add(aiSeal);
        
        AIMovement movement = aiSeal.GetComponent<AIMovement>();
        movement.target = this.target;

        AISlap aiSlap = aiSeal.GetComponent<AISlap>();
        aiSlap.target = this.target;

        if (this.isMenu)
        {
            aiSeal.GetComponent<AIStatus>().enabled = false;
        }

        Rigidbody2D rb = aiSeal.GetComponent<Rigidbody2D>();

        // Launch aims at the target horizontally with a fixed upward yOffset: a horizontal gap of
        // 40 with yOffset 40 gives a 45° direction, scaled by a random strength between
        // strengthMin and strengthMax.
        rb.AddForce(new Vector3(this.target.transform.position.x - aiSeal.transform.position.x, this.yOffset, 0).normalized * UnityEngine.Random.Range(this.strengthMin, this.strengthMax));

        try
        {
            // A failing particle call is swallowed so the spawn itself still completes.
            this.particleHandler.PlayParticle("ParticleSpawn", spawnPosition);
        }
        catch(Exception)
        {

        }
    }

    //Method to check if something is a null
    private void RemoveEmpty()
    {
        // Indexes backward so a removal does not skip the next entry.
        for (int i = this.aiSealList.Count - 1; i >= 0; i--)
        {
            GameObject go = this.aiSealList[i];
            // Unity's == reports destroyed objects as null, so seals destroyed elsewhere are
            // pruned here.
            if (go == null)
            {
                this.aiSealList.RemoveAt(i);
            }
        }
    }

    private bool IsMax(int sealNum) {
        // maxSpawn 0 makes every count a max, so nothing spawns.
        if (maxSpawn < 0) {
            return false;
        }
        return sealNum >= this.maxSpawn;
    }
}
