/*
 * On spawn, sets a random spin direction for the arms, and half that speed in the opposite
 * direction for the top.
 */
using UnityEngine;

public class Sweeper : MonoBehaviour {
    public float   speed;
    public Spin    armsSpin;
    public Spin    topSpin;

    void OnSpawned() {
        // Random direction.
        if (Random.Range(0, 2) == 0) {
            speed *= -1;
        }

        // Speed.
        armsSpin.speed = Vector3.forward * speed;
        topSpin.speed  = Vector3.forward * (speed / 2f) * -1;
    }
}
