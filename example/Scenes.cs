/*
 * Builds each named scene in code. SceneManager calls Build through the registered sceneBuilder;
 * Build clears Objects, adds a camera and a sound controller, then builds the Home tree, the level
 * map or the play screen. Every object is created through Make, so Objects lists it and Get and
 * Find can reach it even while it is inactive. Home puts the home menu, main, map, shop and play
 * screens under one canvas and leaves only the home menu active. MapLevel and Lever1 build the map
 * and play trees as root objects instead. MakeBoss1 reads enemy bullets from the ManagerController
 * that BuildPlay creates, so it only works after a play screen has been built.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// The engine's part: the scenes that the scripts name ("Home", "MapLevel", "Lever1"), built from
/// the project's own classes with the fields that the inspector would set. Sprites, clips and
/// materials are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>Every object of the scene loaded last, prefabs included.</summary>
    public static readonly List<GameObject> Objects = new List<GameObject>();

    /// <summary>
    /// One sprite object shared by most bodies and buttons; objects that need separate sprites,
    /// such as shop icons and boss bodies, get their own instances.
    /// </summary>
    static readonly Sprite Blank = new Sprite(0.5f, 0.5f);

    public static void Register()
    {
        // This must run before the first SceneManager.LoadScene, as Program.Main does, or no scene
        // gets built.
        SceneManager.sceneBuilder = Build;
    }

    static void Build(string name)
    {
        // Clearing first means Get and Find only see the scene built last.
        Objects.Clear();
        MakeCamera();
        MakeSound();
        // A name not listed here gets only the camera and the sound controller.
        switch (name)
        {
            case "Home":
                BuildHome();
                break;
            case "MapLevel":
                // With a null parent the screen root becomes a top-level object instead of a child
                // of the Home canvas.
                BuildMap(null);
                break;
            case "Lever1":
                BuildPlay(null);
                break;
        }
    }

    /// <summary>The first component of this type in the scene, on an active object or not.</summary>
    public static T Get<T>() where T : Component =>
        Objects.Where(o => o != null).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>The first object of the scene with this name, active or not.</summary>
    public static GameObject Find(string name) => Objects.FirstOrDefault(o => o != null && o.name == name);

    // ---- helpers ----

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        // worldPositionStays is false, so the local position set next is measured from the parent;
        // a null parent makes the object a root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Registering every object here is what lets Get and Find see inactive objects and
        // prefabs.
        Objects.Add(go);
        return go;
    }

    static Text MakeText(string name, Transform parent, string text = "")
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A button with an Image, and its label Text as child 0.</summary>
    static Button MakeButton(string name, Transform parent, UnityAction onClick = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>().sprite = Blank;
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        // The label's text is the button's own name, and it becomes child 0 of the button.
        MakeText("Label", go.transform, name);
        return button;
    }

    static List<GameObject> Markers(string name, Transform parent, int count)
    {
        var list = new List<GameObject>();
        // Names get the index appended, so Markers("Power", …, 10) yields Power0 to Power9, all
        // inactive.
        for (int i = 0; i < count; i++) list.Add(Make(name + i, parent, active: false));
        return list;
    }

    /// <summary>
    /// Each slot gets its own sprite instance rather than the shared Blank.
    /// </summary>
    static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(_ => new Sprite(0.5f, 0.5f)).ToArray();

    static void MakeCamera()
    {
        // The camera sits at z = -10, in front of the z = 0 plane where everything else is placed.
        // An orthographic size of 5 gives a view 10 units tall.
        GameObject go = Make("Main Camera", tag: "MainCamera");
        go.transform.position = new Vector3(0, 0, -10);
        go.AddComponent<Camera>().orthographicSize = 5f;
        go.AddComponent<CameraShake>();
    }

    static void MakeSound()
    {
        GameObject go = Make("SoundController");
        SoundController sound = go.AddComponent<SoundController>();
        // Three pooled AudioSources plus a separate background source, all on the same object.
        for (int i = 0; i < 3; i++) sound.Sources.Add(go.AddComponent<AudioSource>());
        sound.Backgound = go.AddComponent<AudioSource>();
        sound.Danplayer = new AudioClip("Danplayer", 0.1f);
        sound.Danenemy = new AudioClip("Danenemy", 0.2f);
        sound.enemydie = new AudioClip("enemydie", 0.5f);
        sound.Ready = new AudioClip("Ready", 1f);
        sound.star = new AudioClip("star", 0.2f);
        sound.button = new AudioClip("button", 0.2f);
        sound.ulti = new AudioClip("ulti", 1f);
        sound.eat = new AudioClip("eat", 0.3f);
        sound.playerdie = new AudioClip("playerdie", 1f);
    }

    // ---- Home ----

    static void BuildHome()
    {
        // The IAP and ad objects exist only in the Home scene, not in the MapLevel or Lever1
        // builds.
        Make("UnityIap").AddComponent<UnityIap>();
        Make("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
        GameObject canvas = Make("Canvas");
        CanvasController controller = canvas.AddComponent<CanvasController>();

        GameObject home = Make("HomeMenu", canvas.transform);
        MakeButton("BtnPlay", home.transform, controller.GoMain);
        MakeButton("BtnShop", home.transform, controller.GoShop);
        MakeButton("BtnBXH", home.transform, controller.GoBXH);
        // The remove-ads button carries both the IAPButton with its product id and ItemInap, and
        // the controller keeps a reference to it.
        Button removeAds = MakeButton("BtnRemoveAds", home.transform, controller.OnButtonRemoveAdsClicked);
        removeAds.gameObject.AddComponent<IAPButton>().productId = "remove_ads";
        removeAds.gameObject.AddComponent<ItemInap>();
        controller.BtnRemoveAds = removeAds;

        // List order is 0 home, 1 main, 2 map, 3 shop, 4 play. The play screen is also stored as
        // GamePlay.
        controller.Scenes.Add(home);
        controller.Scenes.Add(BuildMain(canvas.transform, controller));
        controller.Scenes.Add(BuildMap(canvas.transform));
        controller.Scenes.Add(BuildShop(canvas.transform, controller));
        controller.GamePlay = BuildPlay(canvas.transform);
        controller.Scenes.Add(controller.GamePlay);
        // Starting at index 1 leaves only the home menu active after the build.
        for (int i = 1; i < controller.Scenes.Count; i++) controller.Scenes[i].SetActive(false);
    }

    static GameObject BuildMain(Transform parent, CanvasController canvas)
    {
        GameObject main = Make("MainScreen", parent);
        ActionBtnMapLevel action = main.AddComponent<ActionBtnMapLevel>();
        action.GroupMain = Make("GroupMain", main.transform);
        action.money = MakeText("money", main.transform);
        action.LvPower = MakeText("LvPower", main.transform);
        action.TextCost = MakeText("TextCost", main.transform);
        action.BtnPow = MakeButton("BtnPow", action.GroupMain.transform);
        // Ten inactive markers under GroupMain for the power display.
        action.Power1 = Markers("Power", action.GroupMain.transform, 10);
        action.animator = Make("Player", main.transform).AddComponent<Animator>();
        action.Animatorpet1 = Make("Pet1", main.transform).AddComponent<Animator>();
        action.Animatorpet2 = Make("Pet2", main.transform).AddComponent<Animator>();
        action.Circle1 = Make("Circle1", main.transform).transform;
        action.Circle2 = Make("Circle2", main.transform).transform;
        action.Circle3 = Make("Circle3", main.transform).transform;
        action.Circle4 = Make("Circle4", main.transform).transform;
        action.CirclePet1 = Make("CirclePet1", main.transform).transform;
        action.CirclePet2 = Make("CirclePet2", main.transform).transform;
        action.Fighters.AddRange(Sprites(3));
        MakeButton("BtnBack", main.transform, action.ActionBtnBackClick);
        // Program clicks BtnCampaign and BtnEndless by name. Names such as BtnShop, BtnBack and
        // BtnExit repeat on other screens, and Scenes.Find returns the first one registered.
        MakeButton("BtnCampaign", action.GroupMain.transform, action.BtnCampageClick);
        MakeButton("BtnEndless", action.GroupMain.transform, action.BtnEndlessClick);
        MakeButton("BtnShop", action.GroupMain.transform, action.BtnShopClick);
        MakeButton("BtnUpgrade", action.GroupMain.transform, action.BtnUpgradeClick);
        MakeButton("BtnFighterShop", action.GroupMain.transform, canvas.GoShop);
        MakeButton("BtnHome", action.GroupMain.transform, canvas.GoHome);

        // The upgrade popup starts hidden, and its BtnExit goes through the same handler as the
        // shop's.
        action.PopupUpgrade = Make("PopupUpgrade", main.transform, active: false);
        MakeButton("BtnExit", action.PopupUpgrade.transform, action.BtnExitClick);

        // The item shop; before an endless run it also holds the start button.
        GameObject shop = Make("PopupShop", main.transform, active: false);
        action.PopupShop = shop;
        MakeButton("BtnExit", shop.transform, action.BtnExitClick);
        // The start button is hidden on creation, so Program's click on it only lands once it and
        // the shop popup have been activated.
        action.StartEndless = MakeButton("BtnStartEndless", shop.transform, action.BtnStartEndlessClick);
        action.StartEndless.gameObject.SetActive(false);
        // ItemBonus sits on the shop popup itself, and its text and view fields point at children
        // built below it.
        ItemBonus bonus = shop.AddComponent<ItemBonus>();
        bonus.TxtCostUlti = MakeText("TxtCostUlti", shop.transform);
        bonus.TxtCostProtect = MakeText("TxtCostProtect", shop.transform);
        bonus.TxtSumItemUlti = MakeText("TxtSumItemUlti", shop.transform);
        bonus.TxtSumItemProtect = MakeText("TxtSumItemProtect", shop.transform);
        MakeButton("BtnUlti", shop.transform, bonus.ShowPanelBuyUlti);
        MakeButton("BtnProtect", shop.transform, bonus.ShowPanelBuyProtect);
        // The buy pane and its nested AreYsure confirmation both start inactive, so the Yes and No
        // buttons are unreachable until both are shown.
        bonus.PaneBuyItem = Make("PaneBuyItem", shop.transform, active: false);
        Transform pane = bonus.PaneBuyItem.transform;
        bonus.UltiView = Make("UltiView", pane);
        bonus.ProtectView = Make("ProtectView", pane);
        bonus.TxtSumItemUltiBuy = MakeText("TxtSumItemUltiBuy", bonus.UltiView.transform);
        bonus.TxtSumItemProtectBuy = MakeText("TxtSumItemProtectBuy", bonus.ProtectView.transform);
        bonus.BonusTxt = MakeText("BonusTxt", pane, "0");
        MakeButton("BtnCong", pane, bonus.Cong);
        MakeButton("BtnTru", pane, bonus.Tru);
        MakeButton("BtnBuy", pane, bonus.BtnBuy);
        MakeButton("BtnExitPanel", pane, bonus.ExitPanelBuy);
        bonus.AreYsure = Make("AreYsure", pane, active: false);
        MakeButton("BtnYes", bonus.AreYsure.transform, bonus.BtnYes);
        MakeButton("BtnNo", bonus.AreYsure.transform, bonus.ExitAreYoySure);
        return main;
    }

    static GameObject BuildShop(Transform parent, CanvasController canvas)
    {
        GameObject root = Make("ShopScreen", parent);
        ShopController shop = root.AddComponent<ShopController>();
        // The counts match the item loops below: 3 fighters and 5 wings, each with an icon and a
        // view sprite.
        shop.IconFighter.AddRange(Sprites(3));
        shop.IconWings.AddRange(Sprites(5));
        shop.ViewImageFighter.AddRange(Sprites(3));
        shop.ViewImageWings.AddRange(Sprites(5));
        shop.Select = new Sprite(0.5f, 0.5f);
        shop.Coin = MakeText("Coin", root.transform);
        MakeButton("BtnBack", root.transform, canvas.GoMain);
        MakeButton("BtnTabFighters", root.transform, shop.BtnFightersOnclick);
        MakeButton("BtnTabWings", root.transform, shop.BtnWingsOnclick);

        shop.TabFighters = Make("TabFighters", root.transform);
        shop.BtnFighterIcon = Make("BtnFighterIcon", root.transform);
        shop.ViewImage = Make("ViewImage", shop.TabFighters.transform).AddComponent<Image>();
        shop.LvFighter = MakeText("LvFighter", shop.TabFighters.transform);
        // The buy and equip buttons stay shown whichever tab is open.
        shop.BtnBuy = MakeButton("BtnBuy", root.transform, shop.BtnBuyOrUpFighter);
        shop.EquipFighter = MakeButton("BtnEquip", root.transform, shop.BtnEquipFighter);
        // Ten inactive damage markers per tab, named DamageFighter0 to DamageFighter9 and, further
        // down, DamageWing0 to DamageWing9.
        shop.LstDamageFighter = Markers("DamageFighter", shop.TabFighters.transform, 10);
        for (int i = 0; i < 3; i++)
        {
            // A copy per iteration gives each lambda its own index; capturing i directly would
            // make every item call SelectFighter(3), the loop's final value.
            int id = i;
            shop.ItemFighter.Add(ShopItem("Fighter" + i, shop.TabFighters.transform, () => shop.SelectFighter(id)));
        }

        shop.TabWings = Make("TabWings", root.transform);
        shop.BtnWingsIcon = Make("BtnWingsIcon", root.transform);
        shop.ViewWings = Make("ViewWings", shop.TabWings.transform).AddComponent<Image>();
        shop.LvWing = MakeText("LvWing", shop.TabWings.transform);
        shop.BtnBuyWings = MakeButton("BtnBuyWings", root.transform, shop.BtnBuyOrUpWings);
        shop.EquipWings = MakeButton("BtnEquipWings", root.transform, shop.BtnEquipWings);
        shop.LstDamageWing = Markers("DamageWing", shop.TabWings.transform, 10);
        for (int i = 0; i < 5; i++)
        {
            int id = i;
            shop.ItemWings.Add(ShopItem("Wing" + i, shop.TabWings.transform, () => shop.SelectWings(id)));
        }
        return root;
    }

    /// <summary>A shop item: its icon as child 0, its lock overlay as child 1.</summary>
    static Image ShopItem(string name, Transform parent, UnityAction select)
    {
        // The button's own Image is returned, so ItemFighter and ItemWings hold images. The label
        // from MakeButton is child 0 and Lock is child 1.
        Button button = MakeButton(name, parent, select);
        Make("Lock", button.transform);
        return button.GetComponent<Image>();
    }

    // ---- MapLevel ----

    static GameObject BuildMap(Transform parent)
    {
        GameObject root = Make("MapScreen", parent);
        GameObject background = Make("Background", root.transform);
        Image image = background.AddComponent<Image>();
        image.material = new Material();
        // ScrollLevel gets the Image whose material was just set, and the scroll listener below
        // calls ScrollBG with the ScrollRect on every value change.
        ScrollLevel scrollLevel = background.AddComponent<ScrollLevel>();
        scrollLevel.IMG = image;
        ScrollRect scroll = Make("Scroll", root.transform).AddComponent<ScrollRect>();
        scroll.onValueChanged.AddListener(_ => scrollLevel.ScrollBG(scroll));
        Make("Planet", root.transform).AddComponent<rotate>();

        GameObject content = Make("Content", scroll.transform);
        LevelControler levels = content.AddComponent<LevelControler>();
        levels.lvOn = new Sprite(0.5f, 0.5f);
        levels.lvPlay = new Sprite(0.5f, 0.5f);
        levels.lvLock = new Sprite(0.5f, 0.5f);
        levels.lvBoss = new Sprite(0.5f, 0.5f);
        // Forty level items, all named "Level", each with a Button that has no listener here,
        // three inactive stars, a box and a Text.
        for (int i = 0; i < 40; i++)
        {
            GameObject go = Make("Level", content.transform);
            go.AddComponent<Image>().sprite = levels.lvPlay;
            go.AddComponent<Button>();
            levelitem item = go.AddComponent<levelitem>();
            item.star1 = Make("Star1", go.transform, active: false);
            item.star2 = Make("Star2", go.transform, active: false);
            item.star3 = Make("Star3", go.transform, active: false);
            item.box = Make("Box", go.transform);
            MakeText("Text", go.transform);
        }
        return root;
    }

    // ---- Lever1: the play screen ----

    /// <summary>Items in ManagerController.listVatPham: weapons 0-3, health, rocket, shield.</summary>
    static GameObject BuildPlay(Transform parent)
    {
        GameObject root = Make("GamePlay", parent);
        // PlayArea becomes ManagerController.Trans and is the parent of the player ship.
        GameObject area = Make("PlayArea", root.transform);
        GameObject prefabs = Make("Prefabs", root.transform);
        Transform p = prefabs.transform;

        // One explosion prefab is shared by the manager, every enemy and the ship's health
        // component.
        GameObject explosion = Explosion("Explosion", p);
        GameObject bossDie = Make("BossDie", p);
        bossDie.AddComponent<explosion_popup>();

        EffectManager effects = Make("EffectManager", root.transform).AddComponent<EffectManager>();
        effects.hoimau = Explosion("HoiMau", p);
        effects.eatitem = Explosion("EatItem", p);
        effects.khien = Explosion("Khien", p);
        effects.eatpearl = Explosion("EatPearl", p);
        effects.Bossdie = bossDie;

        var danEnemy = new List<GameObject>();
        // Three enemy bullet prefabs go into one list shared by every enemy, and MakeBoss1 takes
        // them by index 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            GameObject bullet = Body("DanEnemy" + i, p, "DanEnemy", 0.08f);
            // Past level 30 no band applies and a bullet keeps this value.
            bullet.AddComponent<DanEnemy>().scoreDanEnemy = 60;
            danEnemy.Add(bullet);
        }

        ManagerController manager = Make("ManagerController", root.transform).AddComponent<ManagerController>();
        manager.Trans = area.transform;
        manager.ExplosionDan = explosion;
        // The score star gets a rigidbody with the default gravity of 1.
        manager.StarDiem = Body("StarDiem", p, "StarDiem", 0.15f, rigidbody: true);
        manager.StarDiem.AddComponent<StarDiem>().speed = 4f;
        // Each weapon pick-up's ID equals its index in listVatPham.
        for (int id = 0; id < 4; id++)
        {
            GameObject item = Body("ItemBullet" + id, p, "ItemBullet", 0.2f, rigidbody: true);
            item.AddComponent<itemDanControl>().ID = id;
            manager.listVatPham.Add(item);
        }
        GameObject health = Body("TangMau", p, null, 0.2f, rigidbody: true);
        health.AddComponent<TangMau>();
        manager.listVatPham.Add(health);
        // The rocket and shield pick-ups fall at gravity 0.2; the weapon and health pick-ups use
        // the default of 1.
        manager.listVatPham.Add(Body("TangRocket", p, null, 0.2f, rigidbody: true, gravity: 0.2f));
        manager.listVatPham.Add(Body("MangBaove", p, "MangBaove", 0.2f, rigidbody: true, gravity: 0.2f));
        // Twenty-one enemy prefabs; the indices in the level files refer to this list.
        for (int i = 0; i < 21; i++) manager.listQuaiPrefab.Add(Enemy(i, p, danEnemy, explosion));
        foreach (Vector3[] points in Paths())
        {
            // The name uses Paths.Count before the Add, so the paths are named Path0 to Path15.
            // Their Point children, in order, are what ManagerController.Awake reads into VPath.
            GameObject path = Make("Path" + manager.Paths.Count, root.transform);
            foreach (Vector3 point in points) Make("Point", path.transform, point.x, point.y);
            manager.Paths.Add(path.transform);
        }
        manager.thanhmauBoss = Make("ThanhMauBoss", root.transform, active: false);
        manager.HealthBoss = Make("healthBarBoss", manager.thanhmauBoss.transform).AddComponent<Image>();
        // The win popup starts inactive at zero scale; Program watches its activeSelf to end the
        // run.
        manager.popUpWin = Make("PopUpWin", root.transform, active: false);
        manager.popUpWin.transform.localScale = Vector3.zero;
        manager.popUpWin.AddComponent<PopUpWinDoMove>();

        // The spawner's enemy field is set to prefab 0.
        Make("SpawnEnemyPath", root.transform).AddComponent<SpawnEnemyPath>().enemy = manager.listQuaiPrefab[0];
        GameObject ui = Make("GamePlayCanvas", root.transform);
        GamePlayCanvas canvas = ui.AddComponent<GamePlayCanvas>();
        canvas.LvBull = MakeText("LvBull", ui.transform);
        Make("MauBoss", ui.transform);
        Make("PopUp", ui.transform).AddComponent<PopUp>();

        GameObject background = Make("Background", root.transform);
        background.AddComponent<MeshRenderer>();
        ScrollingBackground scrolling = background.AddComponent<ScrollingBackground>();
        scrolling.mat1 = new Material { name = "Map1" };
        scrolling.mat2 = new Material { name = "Map2" };
        scrolling.matphu1 = Make("MatPhu1", background.transform);
        scrolling.matphu2 = Make("MatPhu2", background.transform);
        Make("Planet", background.transform).AddComponent<rotate>();

        // A kinematic box 8 wide and 14 tall, centred on the play root, that carries Destroyobj.
        GameObject boundary = Make("Boundary", root.transform);
        boundary.AddComponent<BoxCollider2D>().size = new Vector2(8f, 14f);
        boundary.AddComponent<Rigidbody2D>().isKinematic = true;
        boundary.AddComponent<Destroyobj>();

        // The ship is built before the loop below, so the bullet and explosion prefabs it adds
        // under Prefabs are deactivated too.
        BuildShip(root.transform, ui.transform, area.transform, p, explosion);
        // Prefabs wait inactive until the pool or Instantiate makes their copies.
        foreach (Transform prefab in p) prefab.gameObject.SetActive(false);
        return root;
    }

    static void BuildShip(Transform root, Transform ui, Transform area, Transform prefabs, GameObject explosion)
    {
        // A kinematic body with zero gravity, placed at y = -3.5 in PlayArea, so it is not moved
        // by physics.
        GameObject ship = Body("Player", area, "Player", 0.3f, rigidbody: true, gravity: 0f);
        ship.GetComponent<Rigidbody2D>().isKinematic = true;
        ship.transform.localPosition = new Vector3(0, -3.5f, 0);
        Animator animator = ship.AddComponent<Animator>();
        PlayerControler player = ship.AddComponent<PlayerControler>();
        player.speed = 10f;
        // healthBar lives on the ship but holds the HUD texts, buttons and lost popup built under
        // the UI object.
        healthBar health = ship.AddComponent<healthBar>();
        health.animator = animator;
        health.player = ship;
        health.ColorDefault = Color.white;
        health.Bar = Make("HealthBar", ui);
        health.Bar.AddComponent<Image>();
        health.mangText = MakeText("MangText", ui);
        health.level = MakeText("Level", ui);
        health.ScorePlayer = MakeText("ScorePlayer", ui);
        health.textProtect = MakeText("TextProtect", ui);
        health.textUlti = MakeText("TextUlti", ui);
        MakeButton("Protect", ui, health.Showprotected);
        MakeButton("Ultimate", ui, player.Ultimate);
        // The lost popup starts inactive; Program ends the run when it becomes active.
        health.popUpLost = Make("PopUpLost", ui, active: false);
        health.ScorePlayerLost = MakeText("ScorePlayerLost", health.popUpLost.transform);
        health.highScore = MakeText("HighScore", health.popUpLost.transform);
        health.ExplosionEnemy = explosion;
        health.ExplosionPlayer = Explosion("ExplosionPlayer", prefabs);
        health.ExplosionStar = Explosion("ExplosionStar", prefabs);
        health.ExplosionItem = Explosion("ExplosionItem", prefabs);
        health.ExplosionDinhDan = Explosion("ExplosionDinhDan", prefabs);
        health.ExplosionLost = Explosion("ExplosionLost", prefabs);
        player.Explosion = health.ExplosionPlayer;

        Pause pause = Make("Pause", ui).AddComponent<Pause>();
        pause.ShowLevel = MakeText("ShowLevel", ui);
        pause.popUpPause = Make("PopUpPause", ui);
        MakeButton("BtnPause", ui, pause.PauseScreen);
        MakeButton("BtnResume", pause.popUpPause.transform, pause.btnResume);

        // A shield circle of radius 0.8 on the ship, tagged Khien, with its own kinematic body.
        health.Baoveobj = Body("Baove", ship.transform, "Khien", 0.8f, rigidbody: true, gravity: 0f);
        health.Baoveobj.GetComponent<Rigidbody2D>().isKinematic = true;
        health.Baoveobj.AddComponent<Baove>().explosion_Dan = health.ExplosionDinhDan;
        // The Magnet circle of radius 1.5 has no script of its own; only its tag and collider are
        // set.
        Body("Magnet", ship.transform, "magnet", 1.5f);
        Body("Eat", ship.transform, "Eat", 0.4f).AddComponent<EatItem>();

        var bullets = new List<GameObject>();
        // The prefabs Dan1 to Dan4 get TypeDan values 0 to 3 by cast, all tagged BulletPlayer.
        for (int i = 0; i < 4; i++) bullets.Add(PlayerBullet("Dan" + (i + 1), prefabs, (DanControler.TypeDan)i, "BulletPlayer"));
        GameObject gun = Make("Gun", ship.transform, 0, 0.4f);
        gun.AddComponent<Bullet_Player>().bullet_player = bullets;
        player.bullet = gun;

        GameObject petShot = PlayerBullet("PetShot", prefabs, DanControler.TypeDan.Dan4, "BulletPlayer");
        GameObject splitShot = PlayerBullet("PetShot5", prefabs, DanControler.TypeDan.Dan5, "BulletPlayer");
        // The split shot carries the plain pet shot as its ChildDan, and both pets share the same
        // pair of prefabs.
        splitShot.GetComponent<DanControler>().ChildDan = petShot;
        player.pet1 = Pet("Pet1", ship.transform, -0.6f, petShot, splitShot);
        player.pet2 = Pet("Pet2", ship.transform, 0.6f, petShot, splitShot);

        GameObject rocket = PlayerBullet("Rocket", prefabs, DanControler.TypeDan.Dan3, "Rocket");
        Make("DanRocket", ship.transform).AddComponent<DanRocket>().rocket = rocket;
    }

    static GameObject Pet(string name, Transform ship, float x, GameObject shot, GameObject splitShot)
    {
        GameObject go = Make(name, ship, x, -0.2f);
        Pet_Script pet = go.AddComponent<Pet_Script>();
        pet.animator = go.AddComponent<Animator>();
        pet.shot = shot;
        // Three of the four shot slots hold the same plain shot and the fourth holds the split
        // shot; every shot spawns from the pet's own transform.
        pet.shot1 = shot;
        pet.shot2 = shot;
        pet.shot3 = splitShot;
        pet.shotSpawn1 = go.transform;
        return go;
    }

    static GameObject PlayerBullet(string name, Transform prefabs, DanControler.TypeDan type, string tag)
    {
        // Player bullets have a 0.1 collider and no rigidbody, and all of them use speed 8.
        GameObject bullet = Body(name, prefabs, tag, 0.1f);
        DanControler dan = bullet.AddComponent<DanControler>();
        dan._typeDan = type;
        dan.speed = 8f;
        return bullet;
    }

    /// <summary>Enemies 0-12 ordinary, 13-20 bosses with a collider that wakes on arrival.</summary>
    static GameObject Enemy(int index, Transform prefabs, List<GameObject> danEnemy, GameObject explosion)
    {
        bool boss = index >= 13;
        GameObject go = Make("Enemy" + index, prefabs, tag: "enemyShip");
        // Bosses get a 2 by 1.5 sprite matching their polygon collider; ordinary enemies use the
        // shared Blank sprite and a circle of radius 0.3.
        go.AddComponent<SpriteRenderer>().sprite = boss ? new Sprite(2f, 1.5f) : Blank;
        if (boss)
        {
            PolygonCollider2D poly = go.AddComponent<PolygonCollider2D>();
            poly.size = new Vector2(2f, 1.5f);
            poly.enabled = false;
        }
        else
        {
            go.AddComponent<CircleCollider2D>().radius = 0.3f;
        }
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        EnemyShip ship = go.AddComponent<EnemyShip>();
        ship.vaChamColor = Color.red;
        ship.DanEnemy = danEnemy;
        ship.ExplosionEnemy = explosion;
        // Ordinary enemies are worth 10 points and bosses 100.
        ship.ScoreValue = boss ? 100 : 10;
        return go;
    }

    /// <summary>A Boss_1 prefab (inactive), which fires on its own timer and drives its own bar.</summary>
    public static GameObject MakeBoss1()
    {
        // Boss_1 is made without a parent, so it is a root object, and it starts inactive.
        GameObject go = Make("Boss_1", tag: "Boss_1", active: false);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(2f, 1.5f);
        go.AddComponent<PolygonCollider2D>().size = new Vector2(2f, 1.5f);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        Boss_1 boss = go.AddComponent<Boss_1>();
        // This needs a ManagerController in Objects, so it fails unless a play screen was built
        // last. The bullet list it reads is the one every enemy prefab shares.
        ManagerController manager = Get<ManagerController>();
        List<GameObject> bullets = manager.listQuaiPrefab[0].GetComponent<EnemyShip>().DanEnemy;
        boss.DanEnemy = bullets[0];
        boss.DanEnemy1 = bullets[1];
        boss.DanEnemy2 = bullets[2];
        boss.ScoreValue = 500;
        boss.max_HealthBoss = 1000;
        return go;
    }

    static GameObject Explosion(string name, Transform prefabs)
    {
        GameObject go = Make(name, prefabs);
        // Every explosion prefab gets Destroytime 0.5.
        go.AddComponent<explosions_script>().Destroytime = 0.5f;
        return go;
    }

    /// <summary>An object with a sprite and a circle collider, and a falling rigidbody if asked.</summary>
    static GameObject Body(string name, Transform parent, string tag, float radius, bool rigidbody = false, float gravity = 1f)
    {
        GameObject go = Make(name, parent, tag: tag);
        go.AddComponent<SpriteRenderer>().sprite = Blank;
        go.AddComponent<CircleCollider2D>().radius = radius;
        // gravity only matters when a rigidbody is requested; without one the body has just a
        // sprite and a collider.
        if (rigidbody) go.AddComponent<Rigidbody2D>().gravityScale = gravity;
        return go;
    }

    /// <summary>
    /// 0-8: entries from above that end at the formation spots; 9: a spare; 10-15: the boss's
    /// patrol loops, which start and end where path 3 leaves it.
    /// </summary>
    static IEnumerable<Vector3[]> Paths()
    {
        // The nine end spots of the entry paths, paired by index, for example path 3 ends at (0,
        // 3).
        float[] endX = { -2f, -1f, 0f, 0f, 1f, 2f, -1.5f, 1.5f, -0.5f };
        float[] endY = { 3.5f, 3.5f, 3.5f, 3f, 3.5f, 3.5f, 2f, 2f, 2.5f };
        for (int i = 0; i < 9; i++)
        {
            // Even paths start on the left; for i = 0: (-2.5, 6) → (1.5, 1) → (-0.5, 0) → (-2,
            // 3.5). Odd paths mirror the first three points.
            float side = i % 2 == 0 ? -1 : 1;
            yield return new[]
            {
                new Vector3(side * 2.5f, 6f), new Vector3(-side * 1.5f, 1f), new Vector3(side * 0.5f, 0f), new Vector3(endX[i], endY[i])
            };
        }
        // Path 9 drops straight from (0, 6) to (0, 2).
        yield return new[] { new Vector3(0, 6f), new Vector3(0, 2f) };
        for (int i = 0; i < 6; i++)
        {
            // The loops grow with i, from w = 0.8, h = 0.3 at i = 0 to w = 1.8, h = 0.8 at i = 5,
            // and each starts and ends at (0, 3).
            float w = 0.8f + 0.2f * i, h = 0.3f + 0.1f * i;
            yield return new[]
            {
                new Vector3(0, 3f), new Vector3(-w, 3f - h), new Vector3(-w, 3f + h), new Vector3(w, 3f - h), new Vector3(w, 3f + h), new Vector3(0, 3f)
            };
        }
    }
}
