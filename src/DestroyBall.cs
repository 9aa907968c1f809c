/*
 * Plays a ball's removal. Once Destroy is called the ball stops falling, is set to height 1.2 and
 * rises at 3 units per second. On reaching height 3 it plays a random sound, spawns a random
 * firework there and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyBall : MonoBehaviour {

    public List<GameObject> FireWorks;
    public List<string> Sounds;
    private bool enableDestroy;
    private Vector3 moveY = new Vector3(0, 3, 0);

    void Start() {
        enableDestroy = false;
    }

    void Update() {
        if (enableDestroy) {
            if (this.gameObject.transform.position.y < 3f) {
                this.gameObject.transform.position += this.moveY * Time.deltaTime;
            }

            if (this.gameObject.transform.position.y >= 3f) {
                // Sounds and FireWorks each need at least one entry, since an index from 0 to
                // Count - 1 is drawn.
                SoundMaster.Play2D(this.Sounds[Random.Range(0, Sounds.Count)], "SoundFireWork", 1f, 0f);
                GameObject fireWorks = (GameObject)Instantiate(this.FireWorks[Random.Range(0, FireWorks.Count)]);
                fireWorks.transform.position = this.gameObject.transform.position;
                Destroy(this.gameObject);
            }
        }
    }

    public void Destroy() {
        enableDestroy = true;
        this.gameObject.GetComponent<Rigidbody>().useGravity = false;
        Vector3 position = this.gameObject.transform.position;
        position.y = 1.2f;
        this.gameObject.transform.position = position;
    }

}
