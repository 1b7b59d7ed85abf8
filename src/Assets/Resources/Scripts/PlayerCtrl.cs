/*
 * Runs the player side of the game from one instance, reached through the static UIAttr that fish
 * and shop scripts use to add gold and experience. Update runs in a fixed order each frame. The
 * mouse wheel may switch cannon level, and a left click fires when gold covers that level's price.
 * UpdateUI ticks both timers, applies level-ups and refreshes the labels, and ChangeBg swaps the
 * background once per band of twenty levels. PaoLv also indexes PlayerPao, which needs as many
 * cannons as ShootMoney has prices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerCtrl : MonoBehaviour
{
    private static PlayerCtrl _UIAttr;

    public Image BgImage;                   //背景图片
    
    public GameObject[] PlayerPao;          //炮台预制体
    public GameObject[] BulletType1;        //渔网预制体
    public GameObject[] BulletType2;
    public GameObject[] BulletType3;
    public GameObject[] BulletType4;
    public GameObject[] BulletType5;
    public Sprite[] BgSprite;               //背景图片
    public GameObject LvUp;                 //升级
    public GameObject Fire_Ef;              //开火特效
    public GameObject ChangePao_Ef;         //换炮特效
    public GameObject LvUp_Ef;              //升级特效
    public GameObject Gold_Ef;              //获得金币奖励时的特效
    public GameObject SeaWave_Ef;           //海浪特效
    public Transform PlayerBulletGroup;     //母对象
    public Text ShootMoneyText;             //加钱消费
    public Text GoldText;                   //玩家金币
    public Text LvText;                     //玩家等级
    public Text LvNameText;                 //等级称号
    public Text SmallTimeCountText;         //小倒计时
    public Text BigTimeCountText;           //大倒计时
    public Button BigTimeCountButton;       //领取倒计时奖励按钮
    public Button BackButton;               //返回按钮
    public Button SettingButton;            //设置按钮
    public Slider ExpSlider;                //经验条

    /// <summary>
    /// Price per shot at each cannon level. PaoFire also makes it the bullet's Attack, so level 2
    /// costs 300 and hits for 300.
    /// </summary>
    public int[] ShootMoney = new int[5] { 10, 100,300, 500, 1000};
    /// <summary>
    /// After a swap this holds Lv / 20, the background band, so ChangeBg fires only when the band
    /// changes.
    /// </summary>
    public int BgIndex;                 //背景图片下标
    /// <summary>
    /// One title per ten levels: UpdateUI uses index Lv / 10 and holds the last title from level
    /// 110 on.
    /// </summary>
    string[] LvName = { "学徒", " 渔夫","水手" ,"大副", "船长", "维京人", "两栖怪鱼", "北海巨妖", "海妖塞壬", "涅柔斯", "深海阎王", "波塞冬" };
    public int PaoLv = 0;               //炮台等级
    public int Lv = 1;                  //玩家等级
	public int PlayerGold = 1000;       //玩家金币
    public int PlayerExp = 0;           //经验
    public float BigTime = BigCountDown; //大倒计时4分钟
    public float SmallTime = SmallCountDown; //小倒计时1分钟
    public const int BigCountDown = 240;//倒计时常量
    public const int SmallCountDown = 60;
    public Color GoldColor;             //没有金币时的颜色

    public static PlayerCtrl UIAttr
    {
        get { return _UIAttr; }
    }
    void Awake()
    {
        // Set in Awake so UIAttr is ready before any script's Start or Update uses it.
        _UIAttr = this;
    }
    /// <summary>
    /// 切换背景图片、海浪特效
    /// </summary>
    private void ChangeBg()
    {
        // Example: with BgIndex 0, reaching Lv 20 makes Lv / 20 equal 1, so one wave and one swap
        // happen; Lv 21 to 39 then match.
        if (BgIndex != Lv / 20)
        {
            Instantiate(SeaWave_Ef);
            // BgIndex briefly holds a random sprite index from 0 to 3. So BgSprite needs four
            // sprites, and the picture isn't tied to the band.
            BgIndex = Random.Range(0, 4);
            BgImage.sprite = BgSprite[BgIndex];
            BgIndex = Lv / 20;
        }

    }
    /// <summary>
    /// 界面更新
    /// </summary>
    private void UpdateUI()
    {
        //倒计时更新
        BigTime -= Time.deltaTime;
        SmallTime -= Time.deltaTime;
        // Pays 200 gold each minute; resetting to 60 drops any overshoot below zero.
        if (SmallTime <= 0)
        {
            PlayerGold += 200;
            SmallTime = SmallCountDown;
        }
        //切换到领取奖励的UI
        if (BigTime <= 0&&!BigTimeCountButton.gameObject.activeSelf)
        {
            BigTimeCountText.gameObject.SetActive(false);
            BigTimeCountButton.gameObject.SetActive(true);
        }
        //玩家升级
        while (PlayerExp >= 1000 + 200 * Lv)
        {
            // The threshold is 1000 + 200 × Lv and leftovers carry over. The loop allows several
            // levels at once: 10000 experience at Lv 1 reaches Lv 6 with 2000 left.
            PlayerExp -= (1000 + 200 * Lv);
            Lv += 1;
            //升级的时候生成提示
            LvUp.SetActive(true);
            LvUp.transform.Find("Text").GetComponent<Text>().text = Lv.ToString();
            //特效
            Instantiate(LvUp_Ef);
            //延迟隐藏
            StartCoroutine(LvUp.GetComponent<DelayHideSelf>().HideSelf(1));
        }
        //玩家金币更新
		GoldText.text = "$" + PlayerGold;
        //玩家等级更新
        LvText.text = Lv.ToString();
        //玩家称号更新
        if (Lv / 10 < 11)
            LvNameText.text = LvName[Lv / 10];
        else
            LvNameText.text = LvName[11];
        //小倒计时
        SmallTimeCountText.text = (int)SmallTime / 10 + " " + (int)SmallTime % 10;
        //大倒计时
        BigTimeCountText.text = (int)BigTime + "S";
        //经验条更新
        ExpSlider.value = (float)PlayerExp / (1000 + 200 * Lv);
    }
    /// <summary>
    /// 玩家攻击逻辑，鼠标左键触发
    /// 根据玩家当前炮台等级
    /// 决定渔网种类和攻击力
    /// 根据玩家等级
    /// 决定渔网等级
    /// </summary>
    void PaoFire()
    {
        //默认最初炮的子弹种类
        GameObject[] BulletType = BulletType1;

        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            // Firing needs gold at or above the price, so exactly 300 gold still pays for a 300
            // shot and leaves 0.
            if (PlayerGold - ShootMoney[PaoLv] >= 0)
            {
                //根据玩家当前炮等级选择发射的渔网预制体
                switch (PaoLv)
                {
                    case 0:
                        BulletType = BulletType1;
                        break;
                    case 1:
                        BulletType = BulletType2;
                        break;
                    case 2:
                        BulletType = BulletType3;
                        break;
                    case 3:
                        BulletType = BulletType4;
                        break;
                    case 4:
                        BulletType = BulletType5;
                        break;                   
                }
                //根据玩家当前等级选择当前等级的渔网子弹
                int i = Lv / 10;
                // Ten levels per bullet tier, capped at 9, so each bullet array needs ten prefabs:
                // Lv 57 uses 5, and Lv 120 uses 9.
                i = Lv / 10 > 9 ? 9 : i;

                //扣钱
                PlayerGold -= ShootMoney[PaoLv];
                //创建发射特效
                GameObject Bullet_Ef = Instantiate(Fire_Ef);
                Bullet_Ef.transform.position = PlayerPao[PaoLv].transform.position;
                Bullet_Ef.transform.rotation = PlayerPao[PaoLv].transform.rotation;
                //创建子弹预制体
                GameObject Bullet = Instantiate(BulletType[i]);
                //设置父对象
                Bullet.transform.SetParent(PlayerBulletGroup, false);
                //设置子弹的位置、角度
                Bullet.transform.position = PlayerPao[PaoLv].transform.Find("FirePos").transform.position;
                // The cannon needs a child named FirePos; the bullet takes its world position and
                // rotation.
                Bullet.transform.rotation = PlayerPao[PaoLv].transform.Find("FirePos").transform.rotation;
                //添加子弹移动组件
                Bullet.AddComponent<Ef_ObjectMove>().Speed = Bullet.GetComponent<BulletAttr>().Speed;
                // Bullets travel along their local up, while fish use the default local right.
                Bullet.GetComponent<Ef_ObjectMove>().Direction = Vector3.up;
                Bullet.GetComponent<BulletAttr>().Attack = ShootMoney[PaoLv];
            }
            else
            {
                StartCoroutine(PlayerNoShootGold());
            }
        }

    }
    /// <summary>
    ///  切换炮台向上
    ///  切换等级
    /// </summary>
    public void AtUpButtonDown()
    {
        PlayerPao[PaoLv].SetActive(false);
        PaoLv += 1;
        //播放切换炮台特效
        Instantiate(ChangePao_Ef);
        // Wraps both ways: from level 4, up returns to 0, and AtDownButtonDown sends 0 down to 4.
        PaoLv = PaoLv > ShootMoney.Length - 1 ? 0 : PaoLv;
        PlayerPao[PaoLv].SetActive(true);
        ShootMoneyText.text = "$" + ShootMoney[PaoLv];

    }
    /// <summary>
    /// 切换炮台向下
    /// 切换等级
    /// </summary>
    public void AtDownButtonDown()
    {
        PlayerPao[PaoLv].SetActive(false);
        PaoLv -= 1;
        //播放切换炮台特效
        Instantiate(ChangePao_Ef);
        PaoLv = PaoLv < 0 ? ShootMoney.Length - 1 : PaoLv;
        PlayerPao[PaoLv].SetActive(true);
        ShootMoneyText.text = "$" + ShootMoney[PaoLv];

    }
    /// <summary>
    /// 领取倒计时奖励
    /// </summary>
    public void BigTimeCountButtonDown()
    {
        // The reward is 500 gold. The timer restarts at four minutes, and the countdown text
        // replaces the button.
        PlayerGold += 500;       
        Instantiate(Gold_Ef);
        BigTimeCountButton.gameObject.SetActive(false);
        BigTimeCountText.gameObject.SetActive(true);
        BigTime = BigCountDown;
    }
    /// <summary>
    /// 滚轮切换炮台等级
    /// </summary>
    void ChangeBulletLv()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            AtUpButtonDown();
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            AtDownButtonDown();
        }
    }
    void Update()
    {
        // Switching runs before firing, so a scroll and a click in one frame use the new cannon.
        // UpdateUI applies level-ups before ChangeBg reads Lv.
        ChangeBulletLv();
        PaoFire();
        UpdateUI();
        ChangeBg();
    }
    /// <summary>
    /// 金币文字变色警示玩家没金币了
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayerNoShootGold()
    {
        // Skipped while the text is red, so repeated clicks during a flash don't save red as the
        // original color.
        if(GoldText.color!=Color.red)
        {
            GoldColor = GoldText.color;//保存原始颜色
            GoldText.color = Color.red;//警示文本变红
            yield return new WaitForSeconds(1);
            GoldText.color = GoldColor;//修改颜色为原来的     
        }
    }
}
