/*
 * Each frame this moves the object toward the GetGold object, found once at Start, at ten units
 * per second.
 */
using UnityEngine;

public class Ef_GoldMove : MonoBehaviour
{
    private GameObject GetGold;

    void Start()
    {
        GetGold = GameObject.Find("GetGold");
    }
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, GetGold.transform.position, 10 * Time.deltaTime);
    }
}
