using UnityEngine;

/// <summary>
/// Handles the camera shake when the player slaps the AI
/// </summary>
public class CameraShake : MonoBehaviour {
	public Camera camera;
	public float amplitude;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Each shake starts from wherever the last one left the camera, so offsets add up across
		// frames rather than centring on a fixed point.
		Vector2 cameraPosition = camera.gameObject.transform.position;
		Shake(cameraPosition, amplitude);
	}

    
    /// <summary>
    /// Moves the camera at random to give a shake effect
    /// </summary>
    /// <param name="initPosition">The Camera's default position</param>
    /// <param name="amplitude">The range to which to let the camera shake</param>
    public void Shake (Vector2 initPosition, float amplitude) {
		Vector2 shakePosition = new Vector2(0f, 0f);

		// Each axis moves by at most amplitude either way: amplitude 0.2 gives an offset between
		// -0.2 and 0.2.
		shakePosition.x = initPosition.x + PositiveNegative() * Random.Range(0f, 1.0f) * amplitude;
		shakePosition.y = initPosition.y + PositiveNegative() * Random.Range(0f, 1.0f) * amplitude;

		camera.gameObject.transform.position = new Vector3(shakePosition.x, shakePosition.y, -10);

	}

	/// <summary>
	/// Determines what side of the axis to let the camera move
	/// </summary>
	int PositiveNegative() {
		// Roughly an even split between +1 and -1.
		return (Random.Range (0f, 1.0f) > 0.5) ? 1 : -1;
	}
}
