using UnityEngine;

public class Ef_SeaWave : MonoBehaviour {

    Vector3 temp;

    private void Start()
    {
        temp = -transform.position;
    }
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, temp, 10 * Time.deltaTime);
    }
}
