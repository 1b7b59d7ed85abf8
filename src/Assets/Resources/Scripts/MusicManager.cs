/*
 * Declares Start and Update with empty bodies, so it adds no behaviour.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    private void Start()
    {
    }

    void Update () {
    }
}
