/*
 * Marks the scene's CameraManager as fading when this object starts, looking it up in Awake first.
 */
using UnityEngine;
using EGO;

public class SwitchingMode : MonoBehaviour {
    private CameraManager _cm;

    private void Awake() {
        _cm = FindObjectOfType<CameraManager>();
    }

    private void Start () {
        _cm.isFadeing = true;
    }
}
