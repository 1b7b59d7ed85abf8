/*
 * Holds a fish's stats and handles its removal. Touching a Border destroys the fish. Once
 * SubFishLife drops FishHp to zero or below, it credits the player's gold and experience, spawns a
 * death sprite and a gold pickup at the fish's pose, plays any Ef_PlayEf effects, and destroys the
 * fish.
 */
using UnityEngine;

public class FishAttr : MonoBehaviour
{
    public int MaxNum;
    public int MaxSpeed;
    public int FishHp;
    public int FishExp;
    public int FishGold;
    public GameObject FishDiePrefabs;
    public GameObject FishGoldPrefabs;

    void OnTriggerEnter2D(Collider2D collision)
    {
        //如果碰到边框
        if (collision.tag == "Border")
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// WebAttr reaches this method by name through SendMessage, so renaming it stops webs from
    /// dealing damage.
    /// </summary>
    void SubFishLife(int Value)
    {

        FishHp -= Value;
        if (FishHp <= 0)
        {
            PlayerCtrl.UIAttr.PlayerGold += FishGold;
            PlayerCtrl.UIAttr.PlayerExp += FishExp;

            //死亡金币鱼
            GameObject DeadFish = Instantiate(FishDiePrefabs);
            DeadFish.transform.SetParent(gameObject.transform.parent, false);
            DeadFish.transform.position = transform.position;
            DeadFish.transform.rotation = transform.rotation;
            //金币
            GameObject GetGold = Instantiate(FishGoldPrefabs);
            GetGold.transform.SetParent(gameObject.transform.parent, false);
            GetGold.transform.position = transform.position;
            GetGold.transform.rotation = transform.rotation;

            if (gameObject.GetComponent<Ef_PlayEf>() != null)
            {
                gameObject.GetComponent<Ef_PlayEf>().PlayEffect();
            }
            Destroy(gameObject);
            Destroy(DeadFish, 1.5f);//死亡的鱼延迟消失
        }
    }
}
