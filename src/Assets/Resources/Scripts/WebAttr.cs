/*
 * A web lives DisappearTime seconds, and each Fish collider entering it is sent SubFishLife with
 * its Attack.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebAttr : MonoBehaviour {

    public float DisappearTime;
    public int Attack;

    private void Start()
    {
        //时间到消失
        Destroy(gameObject, DisappearTime);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Fish")
        {
            collision.SendMessage("SubFishLife", Attack);
        }
    }
}
