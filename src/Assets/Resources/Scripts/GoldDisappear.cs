using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Destroys any Gold-tagged object whose collider enters this trigger.
/// </summary>
public class GoldDisappear : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag == "Gold")
        {
            Destroy(collision.gameObject);
        }
    }
}
