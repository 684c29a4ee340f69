/*
 * Declares Start and Update with empty bodies, so it does nothing at runtime.
 */
using UnityEngine;

public class Thunder : MonoBehaviour {
	void Start () {
	}

    void Update () {
    }
}
