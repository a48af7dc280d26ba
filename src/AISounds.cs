/*
 * Plays one randomly chosen clip repeatedly, on a period picked once at start between 3 and 6
 * seconds.
 */
using System;
using UnityEngine;

public class AISounds : MonoBehaviour {
    AudioSource audioSource;
    public AudioClip[] clips;

    private float arfDelay;
    private float timer;
    // Use this for initialization
    void Start ()
    {
        this.audioSource = GetComponent<AudioSource>();        
        // clips must be non-empty; with none, index 0 is out of range.
        int index = UnityEngine.Random.Range(0, clips.Length);
        this.audioSource.clip = clips[index];
        this.arfDelay = UnityEngine.Random.Range(3f, 6f);
    }

    // Update is called once per frame
    void Update () {
        this.timer += Time.deltaTime;
        if (this.timer > this.arfDelay) {
            this.audioSource.Play();
            this.timer = 0;
        }
	}
}
