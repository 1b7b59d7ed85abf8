// The start, doing Unity's part: it builds the two scenes in code as the Unity scenes wire them, runs the stand-in's
// frame loop (stubs/UnityEngine) at 50 frames a second and feeds it the input that standard input commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: registers the two scenes as build functions, steps frames of 0.02 s and
/// turns each text command into input, a frame step or a report.
/// </summary>
public static class Program
{
    /// <summary>
    /// Turns true through the handler Start hooks to Application.quitting; Main then stops reading
    /// commands.
    /// </summary>
    public static bool Ended { get; private set; }

    /// <summary>
    /// Reads one command a line until input ends or the game quits, writing whatever Run reports.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Ended && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    public static void Start()
    {
        // Scenes and the quit handler are added on the first call only, so a later Start reloads
        // without duplicating them; list order gives the indices, start scene 0 and main scene 1.
        if (SceneManager.scenes.Count == 0)
        {
            SceneManager.scenes.Add(StartScene);
            SceneManager.scenes.Add(MainScene);
            Application.quitting += () => Ended = true;
        }
        Ended = false;
        // LoadScene only records the index; the scene is built, and its scripts get Awake and
        // Start, inside this first frame.
        SceneManager.LoadScene(0);
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// Commands that change input or time break out of the switch into one shared 0.02 s frame, so
    /// scripts see the input in that frame's Update before Engine.Frame clears it; show, list,
    /// unknown commands and a press that finds no button return at once without advancing time.
    /// </summary>
    public static string Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return "";
        switch (a[0])
        {
            case "aim":
                Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0);
                break;
            case "click":
                // Going through aim already runs one frame with the pointer moved, so the button
                // goes down on the next frame and a click takes two frames.
                Run("aim " + a[1] + " " + a[2]);
                Input.leftButtonDown = true;
                break;
            case "wheel":
                Input.scrollWheel = float.Parse(a[1]);
                break;
            case "press":
                // Find sees only objects active in the hierarchy, so BigTimeCountButton, made
                // hidden, or any button inside the inactive Shop is reported as not shown until a
                // script shows it.
                Button button = GameObject.Find(a[1])?.GetComponent<Button>();
                if (button == null)
                    return a[1] + " is not shown\n";
                // Both flags hold for the frame that follows, so a script asking
                // IsPointerOverGameObject then gets true; the handler itself runs at once, before
                // that frame.
                EventSystem.pointerOverUI = Input.leftButtonDown = true;
                button.onClick();
                break;
            case "wait":
                // Starts at 1 because the frame after the switch is the last one: wait 1 gives
                // round(50) = 50, so 49 frames here plus one, exactly one second; wait 0 still
                // steps one frame.
                for (int i = 1; i < Math.Round(float.Parse(a[1]) * 50); i++)
                    Engine.Frame(0.02f);
                break;
            case "show":
                return Show(a[1]);
            case "list":
                // Counts active objects by name, so clones appear as the template name plus
                // (Clone) and templates under Prefabs are left out.
                return $"scene {SceneManager.current}, screen {Screen.width}x{Screen.height}\n"
                    + string.Concat(Engine.Objects.GroupBy(o => o.name).Select(g => $"{g.Key} x{g.Count()}\n"));
            default:
                return "unknown command: " + line + "\n";
        }
        Engine.Frame(0.02f);
        return "";
    }

    static string Show(string name)
    {
        GameObject o = GameObject.Find(name);
        if (o == null)
            return name + " is not shown\n";
        Vector3 p = o.transform.position;
        Quaternion q = o.transform.rotation;
        // Reads only the turn about z, in degrees: Euler(0, 0, 180) gives the quaternion (0, 0, 1,
        // 0), so atan2(0, 1 - 2) = 180.
        string s = $"{name} at ({p.x:0.##}, {p.y:0.##}, {p.z:0.##}) angle {Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.y * q.y + q.z * q.z)) * 180 / Math.PI:0.#}";
        Text text = o.GetComponent<Text>();
        if (text != null)
            s += $" text \"{text.text}\" colour ({text.color.r}, {text.color.g}, {text.color.b})";
        if (o.GetComponent<Image>() != null)
            s += " sprite " + o.GetComponent<Image>().sprite.name;
        if (o.GetComponent<Slider>() != null)
            s += $" value {o.GetComponent<Slider>().value:0.###}";
        return s + "\n";
    }

    /// <summary>
    /// Places the object under parent at the given local point, and adds a square trigger box of
    /// side box only when box is positive; a null parent leaves it at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float box = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        if (box > 0)
            o.AddComponent<BoxCollider2D>().size = new Vector2(box, box);
        return o;
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        label.color = new Color(1, 1, 1);
        return label;
    }

    /// <summary>
    /// The handler is stored as the click action itself, so press calls it directly; with shown
    /// false the button stays hidden until a script activates it.
    /// </summary>
    static Button AddButton(string name, Transform parent, Action handler, bool shown = true)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick = handler;
        button.gameObject.SetActive(shown);
        return button;
    }

    /// <summary>
    /// Both scenes start from this camera, 10 units back on z, an event system and a canvas; the
    /// GameObject constructor gives the canvas a RectTransform, which the cast relies on.
    /// </summary>
    static (Camera, RectTransform) Basics()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        Make("EventSystem").AddComponent<EventSystem>();
        return (camera, (RectTransform)new GameObject("Canvas", typeof(RectTransform)).transform);
    }

    static void StartScene()
    {
        Transform canvas = Basics().Item2;
        canvas.gameObject.AddComponent<FullScreen>();
        StartScenesUI ui = canvas.gameObject.AddComponent<StartScenesUI>();
        NameListMove move = canvas.gameObject.AddComponent<NameListMove>();
        move.NameList = Label("NameList", canvas, 0, -200, "Fishing: programming, art and music by the team").gameObject;
        move.NameList.SetActive(false);
        AddButton("NewGameButton", canvas, ui.NewGame);
        AddButton("LoadGameButton", canvas, ui.LoadGame);
        AddButton("QuitButton", canvas, ui.CloseGame);
        AddButton("NameListButton", canvas, move.NameListMoveButtonDown);
    }

    static void MainScene()
    {
        (Camera camera, RectTransform canvas) = Basics();
        // Templates sit under this inactive holder, so they get no Update or triggers and Find
        // skips them, while Instantiate copies have no parent and keep their own active flag, so
        // clones run.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        Transform p = prefabs.transform;
        GameObject Effect(string name, float delay, float x = 0)
        {
            GameObject effect = Make(name, p, x);
            effect.AddComponent<Ef_DestroySelf>().Delay = delay;
            return effect;
        }

        PlayerCtrl ctrl = canvas.gameObject.AddComponent<PlayerCtrl>();
        ctrl.BgSprite = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Bg" + i }).ToArray();
        ctrl.BgImage = Make("Background").AddComponent<Image>();
        ctrl.BgImage.sprite = ctrl.BgSprite[0];
        GameObject water = Make("Water");
        water.AddComponent<MeshRenderer>().material = new Material();
        water.AddComponent<Ef_WaterWave>().textures = Enumerable.Range(0, 3).Select(i => new Texture { name = "Water" + i }).ToArray();

        ctrl.Fire_Ef = Effect("Fire_Ef", 0.3f);
        ctrl.ChangePao_Ef = Effect("ChangePao_Ef", 0.5f);
        ctrl.LvUp_Ef = Effect("LvUp_Ef", 1);
        ctrl.Gold_Ef = Effect("Gold_Ef", 1);
        ctrl.SeaWave_Ef = Effect("SeaWave_Ef", 3.6f, 18);
        ctrl.SeaWave_Ef.AddComponent<Ef_SeaWave>();

        GameObject coin = Make("Gold", p, 0, 0, 0.5f, "Gold");
        coin.AddComponent<Ef_GoldMove>();
        Make("GetGold", null, -6, -4.6f, 0.5f).AddComponent<GoldDisappear>();
        // Fish templates are tagged Fish with a 1-unit box; the tuple fills MaxNum, MaxSpeed,
        // FishHp, FishExp and FishGold in that order, so Fish1 gets 8, 3, 10, 20 and 20, and each
        // drops the shared coin template.
        GameObject Fish(string name, int num, int speed, int hp, int exp, int gold)
        {
            GameObject fish = Make(name, p, 0, 0, 1, "Fish");
            fish.AddComponent<SpriteRenderer>();
            FishAttr attr = fish.AddComponent<FishAttr>();
            (attr.MaxNum, attr.MaxSpeed, attr.FishHp, attr.FishExp, attr.FishGold) = (num, speed, hp, exp, gold);
            attr.FishDiePrefabs = Make(name + "Die", p);
            attr.FishGoldPrefabs = coin;
            return fish;
        }
        GameObject bigFish = Fish("Fish3", 4, 2, 80, 400, 200);
        bigFish.AddComponent<Ef_PlayEf>().EffectPrefabs = new[] { ctrl.Gold_Ef };
        CreateFish create = Make("CreateFish").AddComponent<CreateFish>();
        create.Fish = Make("Fish").transform;
        create.FishPrefabs = new[] { Fish("Fish1", 8, 3, 10, 20, 20), Fish("Fish2", 6, 3, 30, 100, 60), bigFish };
        create.CreatePositions = new[] { (-8f, 1.5f, 0f), (-8f, -1f, 0f), (8f, 1.5f, 180f), (8f, -1f, 180f) }.Select(c =>
        {
            Transform at = Make("CreatePosition", create.transform, c.Item1, c.Item2).transform;
            at.localRotation = Quaternion.Euler(0, 0, c.Item3);
            return at;
        }).ToArray();
        (create.CreateFishsDelay, create.SameFishCreateDelay) = (3, 1);
        // Four Border boxes frame the play area, 30 by 1 bars at y 6.5 and -6.5 and 1 by 14 bars
        // at x -11 and 11; Make's 1-unit box is resized afterwards.
        foreach (var (x, y, w, h) in new[] { (0f, 6.5f, 30f, 1f), (0f, -6.5f, 30f, 1f), (-11f, 0f, 1f, 14f), (11f, 0f, 1f, 14f) })
            Make("Border", null, x, y, 1, "Border").GetComponent<BoxCollider2D>().size = new Vector2(w, h);

        // Each type gets one web template with a 1.2-unit box lasting 0.3 s and ten bullet
        // templates of speed 20 sharing it, so the five types make 50 bullet templates.
        GameObject[] Bullets(int type)
        {
            GameObject web = Make("Web" + type, p, 0, 0, 1.2f);
            web.AddComponent<WebAttr>().DisappearTime = 0.3f;
            return Enumerable.Range(0, 10).Select(i =>
            {
                GameObject bullet = Make("Bullet" + type + "_" + i, p, 0, 0, 0.3f);
                BulletAttr attr = bullet.AddComponent<BulletAttr>();
                (attr.Speed, attr.WebPrefabs) = (20, web);
                return bullet;
            }).ToArray();
        }
        (ctrl.BulletType1, ctrl.BulletType2, ctrl.BulletType3, ctrl.BulletType4, ctrl.BulletType5) = (Bullets(1), Bullets(2), Bullets(3), Bullets(4), Bullets(5));
        ctrl.PlayerBulletGroup = Make("BulletGroup").transform;
        Transform cannon = Make("Cannon", null, 0, -4.3f).transform;
        // Five cannon levels Pao1 to Pao5 under Cannon, each with a FirePos child 0.8 above it and
        // the canvas and camera for PaoFollow; only Pao1 starts active.
        ctrl.PlayerPao = Enumerable.Range(1, 5).Select(i =>
        {
            GameObject pao = Make("Pao" + i, cannon);
            Make("FirePos", pao.transform, 0, 0.8f);
            PaoFollow follow = pao.AddComponent<PaoFollow>();
            (follow.UGUICanvas, follow.MainCamera) = (canvas, camera);
            pao.SetActive(i == 1);
            return pao;
        }).ToArray();

        ctrl.ShootMoneyText = Label("ShootMoneyText", canvas, 0, -4.9f, "$10");
        ctrl.GoldText = Label("GoldText", canvas, -7, -4.6f);
        ctrl.LvText = Label("LvText", canvas, -8, 4.6f);
        ctrl.LvNameText = Label("LvNameText", canvas, -6.5f, 4.6f);
        ctrl.ExpSlider = Make("ExpSlider", canvas, -4, 4.6f).AddComponent<Slider>();
        ctrl.SmallTimeCountText = Label("SmallTimeCountText", canvas, 7, 4.6f);
        ctrl.BigTimeCountText = Label("BigTimeCountText", canvas, 7, 4);
        ctrl.BigTimeCountButton = AddButton("BigTimeCountButton", canvas, ctrl.BigTimeCountButtonDown, false);
        ctrl.LvUp = Make("LvUp", canvas);
        Label("Text", ctrl.LvUp.transform, 0, 0);
        ctrl.LvUp.AddComponent<DelayHideSelf>();
        ctrl.LvUp.SetActive(false);

        MainScenesUI ui = canvas.gameObject.AddComponent<MainScenesUI>();
        ui.Shop = Make("Shop", canvas);
        AddButton("CloseShopButton", ui.Shop.transform, ui.CloseShopButtonDown);
        AddButton("GetGoldButton", ui.Shop.transform, ui.Shop_GetGold);
        AddButton("GetExpButton", ui.Shop.transform, ui.Shop_GetExp);
        ui.Shop.SetActive(false);
        AddButton("AtUpButton", canvas, ctrl.AtUpButtonDown);
        AddButton("AtDownButton", canvas, ctrl.AtDownButtonDown);
        ctrl.BackButton = AddButton("BackButton", canvas, ui.BackButtonDown);
        ctrl.SettingButton = AddButton("SettingButton", canvas, ui.SettingButtonDown);
        AddButton("MuteButton", canvas, ui.SwitchMute);
        AddButton("OpenShopButton", canvas, ui.OpenShopButtonDown);
    }
}
