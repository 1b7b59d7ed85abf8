/*
 * Plays the fishing game end to end by feeding text commands (press, wait, click, aim, wheel) to
 * Program and then checking scene objects, UI texts and PlayerCtrl fields. Program, Engine and the
 * loaded scene are static and shared, so test parallelization is switched off and most tests call
 * NewGame first to begin from a fresh start. Some outcomes are random, such as whether a school
 * turns or whether a fish plays effects. Tests that need each outcome repeat NewGame until both
 * have been seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test for each thing the game does, played through the example's scenes and commands, then the rules they rest on.
public class GameTests
{
    /// <summary>
    /// Runs the commands in order and joins their replies, so a test can assert on a reply such as
    /// the "is not shown" message.
    /// </summary>
    static string Run(params string[] lines) { return string.Concat(lines.Select(Program.Run)); }
    static GameObject Find(string name) { return GameObject.Find(name); }
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// An object counts as alive only while Engine.Objects still holds it, which is how the tests
    /// detect removal.
    /// </summary>
    static bool Live(GameObject o) { return Engine.Objects.Contains(o); }
    static GameObject[] Fishes() { return Engine.Objects.Where(o => o.tag == "Fish").ToArray(); }
    // the screen point of a world point: 1280x720 through the camera at (0, 0) with size 5
    static string At(Vector3 w) { return (640 + w.x * 72) + " " + (360 + w.y * 72); }

    /// <summary>
    /// Start reloads scene 0, and pressing NewGameButton loads scene 1. The result is the static
    /// PlayerCtrl.UIAttr that the main scene sets.
    /// </summary>
    static PlayerCtrl NewGame()
    {
        Program.Start();
        Run("press NewGameButton");
        return PlayerCtrl.UIAttr;
    }

    [Fact]
    public void StartShowsTheStartScreenAt1280x720()
    {
        // A different resolution is set first so the assertion proves Start forces 1280x720.
        Screen.SetResolution(1024, 768, false);
        Program.Start();
        Assert.Equal((0, 1280, 720), (SceneManager.current, Screen.width, Screen.height));
        Assert.NotNull(Find("NewGameButton"));
    }

    [Fact]
    public void NewGameLoadsTheMainScreen()
    {
        NewGame();
        Assert.Equal((1, "$1000"), (SceneManager.current, Text("GoldText")));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Program.Start();
        Run("press QuitButton");
        Assert.True(Program.Ended);
    }

    [Fact]
    public void NameListSlidesInThenBackAndHides()
    {
        Program.Start();
        // One second after the press the list has slid to y -98. After a second press and 2.1 more
        // seconds it is hidden and back at -200.
        Run("press NameListButton", "wait 1");
        Transform list = Find("NameList").transform;
        Assert.Equal(-98, list.position.y, 3);
        Run("wait 1.1", "press NameListButton", "wait 2.1");
        Assert.False(list.gameObject.activeSelf);
        Assert.Equal(-200, list.position.y);
    }

    [Fact]
    public void FishSchoolsSwimInAndBordersTakeThem()
    {
        var straight = new HashSet<bool>();
        // The school type is random, so new games are played until both a straight school and a
        // turning school have appeared.
        while (straight.Count < 2)
        {
            NewGame();
            // A new game begins with one fish, placed within 0.1 of one of the spawn points.
            Assert.Contains(Find("CreateFish").GetComponent<CreateFish>().CreatePositions, c => (c.position - Fishes().Single().transform.position).magnitude < 0.1f);
            Run("wait 2.1");
            GameObject[] school = Fishes();
            // After 2.1 seconds that fish has become a school of three, ordered 0, 1, 2, sharing
            // name, speed and whether they turn.
            Assert.Equal(new[] { 0, 1, 2 }, school.Select(f => f.GetComponent<SpriteRenderer>().sortingOrder));
            Assert.Single(school.Select(f => f.name + f.GetComponent<Ef_ObjectMove>().Speed + (f.GetComponent<Ef_ObjectTrun>() == null)).Distinct());
            straight.Add(school[0].GetComponent<Ef_ObjectTrun>() == null);
        }
        Run("wait 1");
        // A second group has begun a second later, so two fishes carry order 0.
        Assert.Equal(2, Fishes().Count(f => f.GetComponent<SpriteRenderer>().sortingOrder == 0));
        for (int i = 0; i < 20; i++)
        {
            Run("wait 2");
            foreach (GameObject fish in Fishes())
            {
                FishAttr attr = fish.GetComponent<FishAttr>();
                // Every fish keeps a speed between half its MaxSpeed and MaxSpeed and an order
                // below MaxNum. A turning fish turns at 10 to 20 in either direction.
                Assert.InRange(fish.GetComponent<Ef_ObjectMove>().Speed, attr.MaxSpeed / 2, attr.MaxSpeed);
                Assert.InRange(fish.GetComponent<SpriteRenderer>().sortingOrder, 0, attr.MaxNum - 1);
                if (fish.GetComponent<Ef_ObjectTrun>() != null)
                    Assert.InRange(Math.Abs(fish.GetComponent<Ef_ObjectTrun>().Speed), 10, 20);
            }
        }
        GameObject first = Fishes()[0];
        // x = 11 lies past the border, so one 0.02 frame later the fish is gone.
        first.transform.position = new Vector3(11, 0, 0);
        Run("wait 0.02");
        Assert.False(Live(first));
    }

    [Fact]
    public void CannonFollowsTheMouse()
    {
        NewGame();
        Transform pao = Find("Pao1").transform;
        foreach (Vector3 target in new[] { new Vector3(4, 1, 0), new Vector3(-3, -2, 0) })
        {
            // For example, (4, 1, 0) becomes "928 432": 640 + 4·72 and 360 + 1·72.
            Run("aim " + At(target));
            // The cannon's up axis must point at the target within 0.1 degrees.
            Assert.InRange(Vector3.Angle(pao.rotation * Vector3.up, target - pao.position), 0, 0.1f);
        }
    }

    [Fact]
    public void ClickFiresABulletThatTheBorderTakes()
    {
        PlayerCtrl ctrl = NewGame();
        var target = new Vector3(2, 3, 0);
        Run("click " + At(target));
        GameObject bullet = Find("Bullet1_0(Clone)");
        Vector3 start = Find("FirePos").transform.position;
        Assert.True(bullet.transform.position == start);
        // A level-0 shot costs 10 gold, so 1000 drops to 990. The bullet has attack 10 and speed
        // 20.
        Assert.Equal((990, 10, 20f), (ctrl.PlayerGold, bullet.GetComponent<BulletAttr>().Attack, bullet.GetComponent<Ef_ObjectMove>().Speed));
        Assert.NotNull(Find("Fire_Ef(Clone)"));
        Run("wait 0.1");
        // After 0.1 s the bullet is 20 × 0.1 = 2 units from FirePos, along the cannon-to-target
        // direction.
        Assert.Equal(2, (bullet.transform.position - start).magnitude, 3);
        Assert.InRange(Vector3.Angle(bullet.transform.position - start, target - Find("Pao1").transform.position), 0, 0.1f);
        Run("wait 1");
        Assert.False(Live(bullet));
    }

    [Fact]
    public void NetCatchesAFishForGoldAndExperience()
    {
        PlayerCtrl ctrl = NewGame();
        // The wheel wraps the cannon from level 0 down to 4, the $1000 cannon.
        Run("wheel -1");
        GameObject fish = Fishes().Single();
        FishAttr attr = fish.GetComponent<FishAttr>();
        // Aims ahead of the fish by 0.55 s of travel along its facing, so the net lands on it.
        Vector3 lead = fish.transform.rotation * Vector3.right * (fish.GetComponent<Ef_ObjectMove>().Speed * 0.55f);
        Run("click " + At(fish.transform.position + lead));
        for (int i = 0; i < 50 && Live(fish); i++)
            Run("wait 0.02");
        Assert.False(Live(fish));
        // The $1000 shot leaves 0 gold, so the totals equal exactly the fish's gold and
        // experience.
        Assert.Equal((attr.FishGold, attr.FishExp), (ctrl.PlayerGold, ctrl.PlayerExp));
        Assert.NotNull(Find(attr.FishDiePrefabs.name + "(Clone)"));
        Assert.NotNull(Find("Gold(Clone)"));
        // The death effect and the gold coin are both removed within 2 seconds.
        Run("wait 2");
        Assert.Null(Find(attr.FishDiePrefabs.name + "(Clone)"));
        Assert.Null(Find("Gold(Clone)"));
    }

    [Fact]
    public void ClickWithoutEnoughGoldTurnsTheGoldTextRed()
    {
        PlayerCtrl ctrl = NewGame();
        // The $1000 shot at world (0, 4.72) spends all 1000 gold.
        Run("wheel -1", "click 640 700");
        Assert.Equal(0, ctrl.PlayerGold);
        // With 0 gold, further clicks fire no bullet and turn the gold text red. The text is white
        // again 0.6 s after the last failed click.
        Run("wait 1", "click 640 700", "wait 0.5", "click 640 700");
        Assert.Null(Find("Bullet5_0(Clone)"));
        Assert.True(ctrl.GoldText.color == Color.red);
        Run("wait 0.6");
        Assert.True(ctrl.GoldText.color == new Color(1, 1, 1));
    }

    [Fact]
    public void ButtonsAndWheelChangeTheCannonRoundAndRound()
    {
        PlayerCtrl ctrl = NewGame();
        Run("press AtUpButton");
        // AtUp moves the cannon from level 0 to 1, costing $100, and plays the change effect.
        Assert.Equal((1, "$100"), (ctrl.PaoLv, Text("ShootMoneyText")));
        Assert.NotNull(Find("ChangePao_Ef(Clone)"));
        Run("press AtDownButton", "wheel -1");
        // AtDown returns to 0, the wheel wraps to 4, and only the Pao5 cannon remains.
        Assert.Equal((4, "$1000"), (ctrl.PaoLv, Text("ShootMoneyText")));
        Assert.Equal("Pao5", Engine.Objects.Single(o => o.name.StartsWith("Pao")).name);
        // Wheeling up from 4 wraps back to level 0.
        Run("wheel 1");
        Assert.Equal(0, ctrl.PaoLv);
        Assert.NotNull(Find("Pao1"));
    }

    [Fact]
    public void CountdownsGiveGold()
    {
        PlayerCtrl ctrl = NewGame();
        Assert.Equal("5 9", Text("SmallTimeCountText"));
        Run("wait 60");
        // Each 60-second countdown adds 200 gold: 1000 becomes 1200.
        Assert.Equal(1200, ctrl.PlayerGold);
        Assert.Null(Find("BigTimeCountButton"));
        // At 240.2 s the big countdown text gives way to its button, and four small rewards have
        // been paid.
        Run("wait 180.2");
        Assert.Null(Find("BigTimeCountText"));
        Run("press BigTimeCountButton");
        Assert.Equal(1000 + 4 * 200 + 500, ctrl.PlayerGold);
        Assert.NotNull(Find("Gold_Ef(Clone)"));
        Assert.Null(Find("BigTimeCountButton"));
        // Pressing the button pays 500 and restarts the big countdown at 239S.
        Assert.Equal("239S", Text("BigTimeCountText"));
    }

    [Fact]
    public void ExperienceRaisesLevelsAndTitles()
    {
        PlayerCtrl ctrl = NewGame();
        // One GetExp press lifts the player to level 6 with 2000 experience. The slider shows 2000
        // / 2200, the need at level 6.
        Run("press OpenShopButton", "press GetExpButton");
        Assert.Equal((6, 2000), (ctrl.Lv, ctrl.PlayerExp));
        Assert.Equal(("6", "6", "学徒"), (Text("Text"), Text("LvText"), Text("LvNameText")));
        Assert.Equal(2000f / 2200, ctrl.ExpSlider.value, 4);
        Assert.NotNull(Find("LvUp_Ef(Clone)"));
        Run("wait 1.1");
        Assert.Null(Find("LvUp"));
        // Title changes at 110: level 109 has one title, and 110 has the last.
        ctrl.Lv = 109;
        Run("wait 0.02");
        Assert.Equal("深海阎王", Text("LvNameText"));
        ctrl.Lv = 110;
        Run("wait 0.02");
        Assert.Equal("波塞冬", Text("LvNameText"));
    }

    [Fact]
    public void EveryTwentyLevelsTheSeaWaveChangesTheBackground()
    {
        PlayerCtrl ctrl = NewGame();
        // The sprite is cleared so the assertion proves the wave sets a new background.
        ctrl.BgImage.sprite = null;
        // Five presses stay below level 20. The sixth reaches 20, spawns the wave and moves
        // BgIndex to 1.
        Run("press OpenShopButton", "press GetExpButton", "press GetExpButton", "press GetExpButton", "press GetExpButton", "press GetExpButton");
        Assert.Null(Find("SeaWave_Ef(Clone)"));
        Run("press GetExpButton");
        GameObject wave = Find("SeaWave_Ef(Clone)");
        Assert.Equal((20, 1), (ctrl.Lv, ctrl.BgIndex));
        Assert.Contains(ctrl.BgImage.sprite, ctrl.BgSprite);
        Run("wait 1");
        // The wave is at x = 8 after one second and removed within three more.
        Assert.Equal(8, wave.transform.position.x, 3);
        Run("wait 3");
        Assert.False(Live(wave));
    }

    [Fact]
    public void ShopGivesGoldWhileOpen()
    {
        PlayerCtrl ctrl = NewGame();
        // A button that is not on screen is only reported, not pressed.
        Assert.Equal("GetGoldButton is not shown\n", Run("press GetGoldButton"));
        Run("press OpenShopButton", "press GetGoldButton");
        // GetGold adds 10000 to the starting 1000.
        Assert.Equal(11000, ctrl.PlayerGold);
        Assert.NotNull(Find("Gold_Ef(Clone)"));
        Run("press CloseShopButton");
        Assert.Null(Find("Shop"));
    }

    [Fact]
    public void BackReturnsToTheStartScreen()
    {
        NewGame();
        Run("press BackButton");
        Assert.Equal(0, SceneManager.current);
        Assert.NotNull(Find("NewGameButton"));
        Assert.Empty(Fishes());
    }

    [Fact]
    public void WaterShowsItsTexturesInTurn()
    {
        NewGame();
        GameObject water = Find("Water");
        Texture[] textures = water.GetComponent<Ef_WaterWave>().textures;
        // The 0.06 offset puts each check between texture swaps. Textures change every 0.1 s, so
        // check i shows texture i % 3; the third check shows texture 0.
        Run("wait 0.06");
        for (int i = 1; i <= 7; i++)
        {
            Run("wait 0.1");
            Assert.Same(textures[i % 3], water.GetComponent<MeshRenderer>().material.mainTexture);
        }
    }

    [Fact]
    public void ClicksOverTheUiFireNothingAndBulletLevelsStopAtNine()
    {
        PlayerCtrl ctrl = NewGame();
        // A press on a UI button fires no shot, so gold stays at 1000.
        Run("press SettingButton");
        Assert.Equal(1000, ctrl.PlayerGold);
        // At level 110, cannon level 1 fires bullet 2_9, the highest bullet level.
        ctrl.Lv = 110;
        Run("press AtUpButton", "click 640 700");
        Assert.NotNull(Find("Bullet2_9(Clone)"));
    }

    [Fact]
    public void NetsDamageAddsUpAndPaysOnlyWhenHpIsGoneWithOrWithoutEffects()
    {
        var withEffects = new HashSet<bool>();
        // Effects are random per fish, so games repeat until a fish with effects and one without
        // have been hit.
        while (withEffects.Count < 2)
        {
            PlayerCtrl ctrl = NewGame();
            GameObject fish = Fishes().Single();
            FishAttr attr = fish.GetComponent<FishAttr>();
            // With 25 hp, two hits of 10 leave 5 and pay nothing. The third hit kills and pays,
            // and Gold_Ef appears only when the fish has Ef_PlayEf.
            attr.FishHp = 25;
            fish.SendMessage("SubFishLife", 10);
            fish.SendMessage("SubFishLife", 10);
            Run("wait 0.02");
            Assert.Equal((5, 1000, 0), (attr.FishHp, ctrl.PlayerGold, ctrl.PlayerExp));
            Assert.True(Live(fish));
            fish.SendMessage("SubFishLife", 10);
            Assert.Equal((1000 + attr.FishGold, attr.FishExp), (ctrl.PlayerGold, ctrl.PlayerExp));
            bool hasEffects = fish.GetComponent<Ef_PlayEf>() != null;
            Assert.Equal(hasEffects, Find("Gold_Ef(Clone)") != null);
            withEffects.Add(hasEffects);
        }
    }
}
