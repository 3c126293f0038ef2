/*
 * On start, moves this object under the main camera's child named Sky, destroying that child's
 * existing children first, then calls Reset on its transform; without a main camera nothing
 * happens.
 */
using UnityEngine;

public class CameraSky : MonoBehaviour {
    void Start() {
        var cam = Camera.main;

        // Make child of neighboring sky layer.
        if(cam != null) {
            foreach(Transform child in cam.transform) {
                if(child.name == "Sky") {
                    foreach(Transform grandChild in child) {
                        Destroy(grandChild.gameObject);
                    }
                    transform.parent = child;
                    transform.Reset();
                }
            }
        }
    }
}
