/*
 * Destroys its game object once time seconds have passed; a zero or negative time destroys it on
 * the first Update.
 */
using UnityEngine;

public class DestroyObjectOnTime : MonoBehaviour {

    public float time;
    private float timer;

    void Start () {
        timer = time;
    }
	
	// Update is called once per frame
	void Update () {
	    if (this.timer > 0) {
            this.timer -= Time.deltaTime;
        } else {
            Destroy(this.gameObject);
        }
	}
}
