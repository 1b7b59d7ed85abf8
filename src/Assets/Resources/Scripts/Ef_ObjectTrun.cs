/*
 * Spins its object about z by Speed degrees per second.
 */
using UnityEngine;

public class Ef_ObjectTrun : MonoBehaviour {

    public float Speed = 1;

    private void Update() {
        transform.Rotate(new Vector3(0, 0, 1), Speed * Time.deltaTime);
    }
}
