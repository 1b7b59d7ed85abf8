/*
 * A fired bullet lasts until its trigger meets a collider. A Border tag removes it, and a Fish tag
 * replaces it with a web prefab at the same spot that inherits the bullet's Attack.
 */
using UnityEngine;
using UnityEngine.UI;


public class BulletAttr : MonoBehaviour {

    public int Speed;                  //子弹速度
    public int Attack;                 //子弹攻击力
    public GameObject WebPrefabs;      //子弹预制体

    void OnTriggerEnter2D(Collider2D collision)
    {
        //如果碰到边框
        if (collision.tag == "Border")
        {
            Destroy(gameObject);
        }
        //如果碰到鱼
        if (collision.tag == "Fish")
        {
            //生成漩涡
            GameObject web = Instantiate(WebPrefabs);
            web.transform.SetParent(gameObject.transform.parent, false);
            web.transform.position = gameObject.transform.position;
            //更改漩涡攻击
            web.GetComponent<WebAttr>().Attack = Attack;
            Destroy(gameObject);
        }
    }
}
