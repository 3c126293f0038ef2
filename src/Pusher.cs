/*
 * On spawn, randomly shows one of two arm objects and hides the other, with even odds.
 */
using UnityEngine;

public class Pusher : MonoBehaviour {
    // Pushers have a left and right static variant.
    public GameObject arm1;
    public GameObject arm2;

    void OnSpawned() {
        PickArm();
    }

    void PickArm() {
        // Range(0, 2) returns 0 or 1.
        var r = Random.Range(0, 2);

        if (r == 0) {
            arm1.gameObject.SetActive(true);
            arm2.gameObject.SetActive(false);
        } else {
            arm1.gameObject.SetActive(false);
            arm2.gameObject.SetActive(true);
        }
    }
}
