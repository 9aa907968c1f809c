/*
 * Moves the game camera between a fixed main viewpoint and an orbit around the board. While
 * orbiting, the camera is parented to the CameraRotate pivot, which Update turns about the board's
 * position; ReturnCameraToMainPoint detaches it and restores the main pose.
 */
using UnityEngine;

public class ControlCameraGame : MonoBehaviour {
    
    public Transform PointMain;
    public Transform PointStart;
    public GameObject CameraRotate;

    private bool enableRotate;
    private Vector3 rotY = new Vector3(0, -1, 0);

    void Start () {
        this.enableRotate = false;
        ReturnCameraToMainPoint();

        // PointStart is aimed at the board once here, so each orbit begins facing it.
        PointStart.transform.LookAt(GameObject.Find("Board").transform.position);
        CameraRotate.transform.position = PointStart.position;
        CameraRotate.transform.rotation = PointStart.rotation;
    }
	
	// Update is called once per frame
	void Update () {
	    if (this.enableRotate) {
            // Ten degrees per second about the downward axis.
            CameraRotate.transform.RotateAround(GameObject.Find("Board").transform.position, this.rotY, 10 * Time.deltaTime);
        }
	}

    public void ReturnCameraToMainPoint() {
        this.enableRotate = false;
        // Detaching first stops the pivot's rotation from moving the camera.
        this.gameObject.transform.parent = null;
        this.gameObject.transform.position = PointMain.position;
        this.gameObject.transform.rotation = PointMain.rotation;
    }

    public void StartRotateCamera() {
        this.enableRotate = true;
        this.gameObject.transform.position = PointStart.position;
        this.gameObject.transform.rotation = PointStart.rotation;
        // The pivot is back at PointStart before the camera is parented, so the camera keeps its pose.
        CameraRotate.transform.position = PointStart.position;
        CameraRotate.transform.rotation = PointStart.rotation;
        this.gameObject.transform.parent = CameraRotate.transform;
    }

}
