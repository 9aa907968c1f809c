/*
 * Moves and toggles a Projector on this object; SetProjectorOnPosition takes only the x and z of
 * the target and keeps the projector's own height.
 */
using UnityEngine;

public class ProjectorControl : MonoBehaviour {
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetProjectorOnPosition(Vector3 pos) {
        pos.y = this.gameObject.transform.position.y;
        this.gameObject.transform.position = pos;        
    }
    
    public void EnableProjector() {
        this.gameObject.GetComponent<Projector>().enabled = true;
    }

    public void DisableProjector() {
        this.gameObject.GetComponent<Projector>().enabled = false;
    }

}
