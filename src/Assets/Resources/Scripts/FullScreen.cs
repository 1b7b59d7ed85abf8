/*
 * Sets a 1280 by 720 windowed resolution when the scene starts.
 */
using UnityEngine;

public class FullScreen : MonoBehaviour {

	void Start () {
        Screen.SetResolution(1280, 720, false);
	}
}
