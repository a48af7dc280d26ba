using UnityEngine;

/// <summary>
///Handles the instantiation of seal hats
/// </summary>
public class Hats : MonoBehaviour {

	public GameObject[] hats;
	private GameObject hat;
	private int randomHat;
	// Use this for initialization
	void Start () {

		// The int Range excludes the upper bound, so any hat can be picked. An empty hats array
		// throws. The hat is parented to this object.
		randomHat = Random.Range (0, hats.Length);
		hat = Instantiate (hats [randomHat], transform);
	}

	// Update is called once per frame
	void Update () {

	}
}
