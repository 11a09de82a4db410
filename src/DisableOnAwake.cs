/*
 * Deactivates its own GameObject when it awakes, hiding it at scene start.
 */
using UnityEngine;

public class DisableOnAwake : MonoBehaviour {

    void Awake() {
        gameObject.SetActive(false);
    }
}
