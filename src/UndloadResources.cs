/*
 * Asks Unity to unload assets that are no longer referenced once this object starts.
 */
using UnityEngine;

public class UndloadResources : MonoBehaviour {

	void Start () {
        Resources.UnloadUnusedAssets();
	}
}
