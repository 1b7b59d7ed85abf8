/*
 * Slides its object at ten units per second toward the point mirrored through the world origin
 * from where it started.
 */
using UnityEngine;

public class Ef_SeaWave : MonoBehaviour {

    Vector3 TargetPos;

    private void Start()
    {
        TargetPos = -transform.position;
    }
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, TargetPos, 10 * Time.deltaTime);
    }
}
