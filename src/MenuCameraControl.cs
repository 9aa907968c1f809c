/*
 * Turns toward the object named Board, then orbits it at ten degrees per second, carrying the
 * parented Cam along.
 */
using UnityEngine;

public class MenuCameraControl : MonoBehaviour {

	private Vector3 rotY = new Vector3(0,-1,0);
	public GameObject Cam;

	void Start () {
		gameObject.transform.LookAt(GameObject.Find("Board").transform);
		Cam.transform.parent = gameObject.transform;
	}

	void Update () {
		gameObject.transform.RotateAround (GameObject.Find("Board").transform.position, rotY, 10 * Time.deltaTime);

	}
}
