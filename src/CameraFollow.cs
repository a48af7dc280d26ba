/*
 * Each frame moves the camera part of the way toward the followed object, using speed as the
 * fraction per axis and adding offset.y above the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public GameObject followObject;
	public Vector2 offset;
	public Vector2 speed;

	Vector2 followPosition;

	// Use this for initialization
	void Start () {
		followPosition = followObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector2 cameraPosition = transform.position;
		followPosition = followObject.transform.position;

		// With speed.x 0.1 and a gap of 5 units, the camera moves 0.5 this frame, so it eases in
		// without overshooting.
		cameraPosition.x += (followPosition.x - cameraPosition.x) * speed.x;
		cameraPosition.y += (followPosition.y + offset.y - cameraPosition.y) * speed.y;

		transform.position = new Vector3(cameraPosition.x, cameraPosition.y, -10);
	}
}
