/*
 * Builds each scene's objects in code. Register maps "Menu" to Menu and the four level names to
 * Level, and SceneManager.LoadScene runs the builder before waking the objects, so every field set
 * here is in place before any script starts. Menu wires the shop, weapon choice, level maps,
 * arena, rate and daily reward. Level wires the player, weapons, end panels, shops, settings and
 * zombie spawning. Make, Label and Box do the building, Rocket and Zombie build inactive prefabs,
 * and Costs sizes every per-weapon array in both scenes.
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the scene files hold: the objects that the scripts look up by name or reach through their
/// fields, with their fields set. Art is blank placeholders; prefabs are built inactive.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One id is shared by both menu ad components, the rewarded ad and each level's IapGameMoney.
    /// </summary>
    const string GameId = "1234567";
    // Weapon numbers: 3 is the bazooka, 5 the flamethrower, 9 and 12 hand weapons, the rest guns.
    static readonly int[] Costs = { 0, 100, 300, 3000, 1500, 4000, 2000, 2500, 5000, 0, 800, 1200, 400 };

    /// <summary>
    /// Hand weapons get a reach of 2 and 999 bullets in Level, and the hand flag on their buy
    /// button in Menu.
    /// </summary>
    static bool Hand(int weapon) => weapon == 9 || weapon == 12;

    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        // Every level shares one builder, so the Arena differs only where Level checks the active
        // scene's name. FPS.Start and FPS.Win parse any name other than "Arena" as an integer, so
        // a new level name must be a number.
        foreach (string level in new[] { "1", "2", "3", "Arena" }) SceneManager.Register(level, Level);
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas");
        MenuController menu = canvas.AddComponent<MenuController>();
        IapGame shop = canvas.AddComponent<IapGame>();
        canvas.AddComponent<Purchaser>();
        IapGameMoney ads = canvas.AddComponent<IapGameMoney>();
        // The chained assignment gives IapGameMoney and UnityAdsExample the same id.
        ads.gameID = canvas.AddComponent<UnityAdsExample>().gameID = GameId;
        Make("RewardedAd").AddComponent<SimpleRewardedAd>().gameID = GameId;
        menu.Money = Label("Money", canvas);
        shop.IAP = Make("IAP", canvas, false);
        shop.moneyText = new[] { Label("IAPMoney", shop.IAP) };
        ads.NetworkLost = Make("NetworkLost", canvas, false);
        ads.UIBlock2 = Make("UIBlock", canvas, false);
        ads.UIBlock2.AddComponent<UIBlock>();
        Make("PlusMoney", canvas);
        // CameraPosMenu slides this camera along x by "Mouse X". Program lists "Main Camera" among
        // its views, so its position and angles are printed.
        Make("Main Camera", null, true, 0, 5, -10).AddComponent<CameraPosMenu>();

        menu.WeaponSystem = Make("WeaponSystem");
        menu.Plane = Make("Plane");
        menu.ChooseWeapon = Make("ChooseWeapon", canvas, false);
        // Index i names the same weapon in Weapons, weaponSprites, BuyButtons and FPS's arrays,
        // because all are Costs.Length long.
        menu.Weapons = new GameObject[Costs.Length];
        menu.weaponSprites = new Sprite[Costs.Length];
        menu.BuyButtons = new GameObject[Costs.Length];
        for (int i = 0; i < Costs.Length; i++)
        {
            menu.Weapons[i] = Make("Weapon" + i, menu.WeaponSystem);
            menu.weaponSprites[i] = new Sprite { name = "Weapon" + i };
            // Each buy button starts inactive under ChooseWeapon. For i = 3 it carries weapon 3
            // and a cost of 3000, and its Text sits on the same object as textBuy.
            BUYScript buy = Make("BUY", menu.ChooseWeapon, false).AddComponent<BUYScript>();
            buy.numberOfWeapon = i;
            buy.cost = Costs[i];
            buy.hand = Hand(i);
            buy.IAP = shop.IAP;
            buy.textBuy = buy.gameObject.AddComponent<Text>();
            menu.BuyButtons[i] = buy.gameObject;
        }
        menu.WeaponChoosePanel = new Sprite { name = "WeaponChoosePanel" };
        menu.FirstWeaponSlot = Make("FirstWeaponSlot", menu.ChooseWeapon).AddComponent<Image>();
        menu.SecondWeaponSlot = Make("SecondWeaponSlot", menu.ChooseWeapon).AddComponent<Image>();
        menu.ThirdWeaponSlot = Make("ThirdWeaponSlot", menu.ChooseWeapon).AddComponent<Image>();
        menu.Close1 = Make("Close (1)", menu.ChooseWeapon, false);
        menu.Close2 = Make("Close (2)", menu.ChooseWeapon, false);
        menu.Close3 = Make("Close (3)", menu.ChooseWeapon, false);
        foreach (GameObject close in new[] { menu.Close1, menu.Close2, menu.Close3 }) close.AddComponent<UIScript>();
        menu.StartButton = Make("StartButton", menu.ChooseWeapon, false);
        Label("Play", menu.StartButton, "PLAY").gameObject.AddComponent<TextTranslator>().Translation = "ИГРАТЬ";

        menu.MenuLocations = Make("MenuLocations");
        // One open and one closed material are shared by all three maps.
        Material open = new Material { name = "Open" }, closed = new Material { name = "Closed" };
        for (int level = 1; level <= 3; level++)
        {
            // Maps stand 3 apart along x, so level 2 is at x 6 and the Arena follows at 12. Their
            // MeshRenderer starts without a material, so Show prints nothing for it until one is
            // set.
            GameObject map = Make("Level" + level, menu.MenuLocations, true, level * 3, 0, 0);
            map.AddComponent<MeshRenderer>();
            ChooseLevel choose = map.AddComponent<ChooseLevel>();
            choose.levelNumber = level;
            choose.openMat = open;
            choose.closeMat = closed;
        }
        ArenaTransfer arena = Make("Arena", menu.MenuLocations, true, 12, 0, 0).AddComponent<ArenaTransfer>();
        arena.ArenaUI = Make("ArenaUI", canvas, false);
        arena.CaseClose = Make("CaseClose", arena.ArenaUI);
        arena.CaseOpen = Make("CaseOpen", arena.ArenaUI);
        arena.countTickets = Label("Tickets", arena.CaseOpen);

        GameObject rate = Make("Rate", canvas, false);
        // The Rate panel is also handed to DailyReward below, so both scripts act on this one
        // object.
        rate.AddComponent<RateScript>().Rate = rate;
        DailyReward daily = Make("DailyReward", canvas).AddComponent<DailyReward>();
        // Day1 to Day5 get an Image each, and Reward also has five entries.
        daily.Panels = Enumerable.Range(1, 5).Select(day => Make("Day" + day, daily.gameObject).AddComponent<Image>()).ToArray();
        daily.Reward = new[] { 100, 200, 300, 400, 0 };
        daily.WinColor = new Color(1, 0.8f, 0);
        daily.Rate = rate;
    }

    static void Level()
    {
        // FPS.Start and FPS.EndRound find this object by the name "Canvas" to reach IapGame and
        // IapGameMoney, so the name must stay.
        GameObject canvas = Make("Canvas");
        IapGame shop = canvas.AddComponent<IapGame>();
        canvas.AddComponent<Purchaser>();
        IapGameMoney ads = canvas.AddComponent<IapGameMoney>();
        Settings settings = canvas.AddComponent<Settings>();

        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        // Box centre (0, 1, 0) with size (1, 2, 1) puts the player's box from y 0 to 2 above its
        // feet.
        Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        FPS fps = player.AddComponent<FPS>();
        // FPS.Shoot finds "Player_Rot" by name and casts its ray forward from here, 1.6 above the
        // player.
        GameObject view = Make("Player_Rot", player, true, 0, 1.6f, 0);
        view.AddComponent<RotateCam>();
        CameraShaker shaker = view.AddComponent<CameraShaker>();
        // Each kill in FPS.Shoot adds these 10 to earnedMoney.
        fps.moneyForKill = 10;
        fps.Weapons = new GameObject[Costs.Length];
        fps.AllBullets = new int[Costs.Length];
        for (int i = 0; i < Costs.Length; i++)
        {
            // Weapons start inactive, and ChangeWeaponVoid activates only the one in hand.
            Weapon weapon = Make("Weapon" + i, view, false).AddComponent<Weapon>();
            weapon.Player = fps;
            weapon.cameraShaker = shaker;
            weapon.shake = new Vector3(1, 1, 1);
            weapon.damage = 25;
            // FPS.Shoot uses hitDistance as the ray's maximum length: 2 for hand weapons, 100 for
            // guns.
            weapon.hitDistance = Hand(i) ? 2 : 100;
            fps.AllBullets[i] = Hand(i) ? 999 : 30;
            fps.Weapons[i] = weapon.gameObject;
        }
        // The bazooka's x axis points ahead; its damage is the blast's radius.
        Weapon bazooka = fps.Weapons[3].GetComponent<Weapon>();
        bazooka.transform.localRotation = Quaternion.Euler(0, -90, 0);
        bazooka.Bazooka = true;
        bazooka.damage = 10;
        bazooka.RocketObj = Rocket();
        // The bazooka starts with 5 rockets and the flamethrower with 200 shots, instead of 30.
        fps.AllBullets[3] = 5;
        Weapon flamethrower = fps.Weapons[5].GetComponent<Weapon>();
        flamethrower.Flamethrower = true;
        flamethrower.Flame = Flame(flamethrower.gameObject);
        fps.AllBullets[5] = 200;
        fps.AllAmmo = Label("AllAmmo", canvas);
        fps.PlusAmmo = Make("PlusAmmo", canvas, false);

        fps.WinLosePanel = Make("WinLosePanel", canvas, false);
        fps.WinPanel = Make("Win", fps.WinLosePanel, false);
        fps.LosePanel = Make("Lose", fps.WinLosePanel, false);
        fps.TotalMoney = Label("Total", fps.WinLosePanel);
        // DoubleReward and Revive are active children of the inactive Win and Lose panels, so they
        // appear only when EndRound activates a panel.
        UIBlock block = Make("UIBlock", canvas, false).AddComponent<UIBlock>();
        block.Reward = Make("DoubleReward", fps.WinPanel);
        block.Revive = Make("Revive", fps.LosePanel);

        ads.gameID = GameId;
        ads.NetworkLost = Make("NetworkLost", canvas, false);
        ads.Doubled = Make("Doubled", fps.WinLosePanel, false);
        ads.UIBlock = block.gameObject;
        ads.VignetteGreen = Make("VignetteGreen", canvas, false);
        // DeleteObjTime gets a delay of 1.
        ads.VignetteGreen.AddComponent<DeleteObjTime>().delay = 1;

        shop.ammoBuyerPanel = Make("AmmoShop", canvas, false);
        // Three pack prices pair with the three Cost labels and the three Amount labels.
        shop.BulletsCost = new[] { 20, 35, 60 };
        shop.BulletCostText = new[] { Label("Cost1", shop.ammoBuyerPanel), Label("Cost2", shop.ammoBuyerPanel), Label("Cost3", shop.ammoBuyerPanel) };
        shop.amount1 = Label("Amount1", shop.ammoBuyerPanel);
        shop.amount2 = Label("Amount2", shop.ammoBuyerPanel);
        shop.amount3 = Label("Amount3", shop.ammoBuyerPanel);
        shop.moneyText = new[] { Label("AmmoMoney", shop.ammoBuyerPanel) };
        shop.IAP = Make("IAP", canvas, false);
        shop.successfullyBought = Make("Bought", canvas, false);
        // Animator.Tick plays this clip while "hide" is 1. After 0.5 s it sends AnimFalse once,
        // since the event does not loop and played is set to -1.
        shop.successfullyBought.AddComponent<Animator>().events = new[] { new AnimationEvent { parameter = "hide", value = 1, time = 0.5f, functionName = "AnimFalse" } };
        shop.successfullyBought.AddComponent<closeUIScript>();
        shop.successfullyBought.AddComponent<UIScript>();

        settings.SensitivitySlider = Make("Sensitivity", canvas).AddComponent<Slider>();
        // Program's "value N" sets slider.value, whose setter calls this and so
        // SensitivitySliderValue.
        settings.SensitivitySlider.onValueChanged = value => settings.SensitivitySliderValue();
        // Index 0 is the MusicOff sprite and 1 the MusicOn sprite.
        settings.music = new[] { new Sprite { name = "MusicOff" }, new Sprite { name = "MusicOn" } };
        settings.musicImage = Make("Music", canvas).AddComponent<Image>();

        // FPS.HealthVoid finds "Health" by name to pass the new health to VignetteHealth.
        VignetteHealth health = Make("Health", canvas).AddComponent<VignetteHealth>();
        health.gameObject.AddComponent<Image>();
        health.UIMask = new Sprite { name = "UIMask" };
        health.vignette1 = new Sprite { name = "vignette1" };
        health.vignette2 = new Sprite { name = "vignette2" };
        health.vignette3 = new Sprite { name = "vignette3" };
        health.vignette4 = new Sprite { name = "vignette4" };
        health.vignette5 = new Sprite { name = "vignette5" };

        Tips tips = Make("LoadScreen", canvas).AddComponent<Tips>();
        tips.tip = new[] { Make("Tip1", tips.gameObject, false), Make("Tip2", tips.gameObject, false) };
        Label("Loading", tips.gameObject, "LOADING").gameObject.AddComponent<TextTranslator>().Translation = "ЗАГРУЗКАNEWLINEподождите";
        Make("Untouchable", canvas).AddComponent<Untouchable>();
        Make("SelectLevel", canvas).AddComponent<SelectLevel>();
        Make("ToMenu", canvas).AddComponent<UIScript>();
        Make("EventSystem");

        // FPS.HealthVoid and FPS.PauseVoid find "Spawners" by name for ZombieCreator.
        ZombieCreator creator = Make("Spawners").AddComponent<ZombieCreator>();
        creator.zombies = new[] { Zombie() };
        creator.distanceClose = 20;
        creator.distanceTooClose = 3;
        creator.ZombiesLeft = Label("ZombiesLeft", canvas);
        // Zombies don't walk here, so a numbered level runs fast until its wave comes near; the
        // arena sends no wave, and one of its spawn points is near.
        creator.spawners = new[] { Spot(player, 0, 14), Spot(player, -7, 12), Spot(player, 7, 12) };
        // The point (1, 0, 2) lies about 2.24 from the player's origin, inside the
        // distanceTooClose of 3.
        if (SceneManager.GetActiveScene().name == "Arena") creator.spawners = creator.spawners.Append(Spot(player, 1, 2)).ToArray();
        // The obstacle spans x −1 to 1, y 0.5 to 1.2 and z 13.1 to 13.3, across the line from the
        // spawn point at z 14 to the player.
        Box(Make("Obstacle", null, true, 0, 0, 13.2f), new Vector3(0, 0.85f, 0), new Vector3(2, 0.7f, 0.2f));
        Wave wave = Make("Wave").AddComponent<Wave>();
        wave.percents = 50;
        // Wave points at (−2, 12) and (2, 2) both face the player.
        wave.SpawnerObjects = new[] { Spot(player, -2, 12), Spot(player, 2, 2) };
    }

    static GameObject Rocket()
    {
        GameObject rocket = Make("Rocket", null, false);
        Bazooka bazooka = rocket.AddComponent<Bazooka>();
        // Physics.Step skips kinematic bodies, so a rocket does not move until its body stops
        // being kinematic. Its trigger box still makes Step report OnTriggerEnter.
        bazooka.enabled = false;
        Rigidbody body = rocket.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        Box(rocket, default, new Vector3(0.3f, 0.3f, 0.3f)).isTrigger = true;
        rocket.AddComponent<AudioSource>();
        bazooka.RocketBoom = Make("Boom", rocket).AddComponent<ParticleSystem>();
        bazooka.RocketTrail = Make("Trail", rocket).AddComponent<ParticleSystem>();
        bazooka.rocketMesh = Make("Mesh", rocket);
        return rocket;
    }

    static ParticleSystem Flame(GameObject weapon)
    {
        // The flame sits 3 ahead of its weapon, and its 2 by 2 by 6 trigger box is centred there.
        // FPS.FireVoid takes FlamethrowerScript from Weapon.Flame's object, so the script and the
        // returned ParticleSystem must share it.
        GameObject flame = Make("Flame", weapon, true, 0, 0, 3);
        FlamethrowerScript script = flame.AddComponent<FlamethrowerScript>();
        script.audioS = flame.AddComponent<AudioSource>();
        script.audioS.volume = 0;
        script.volumeSpeed = 2;
        Box(flame, default, new Vector3(2, 2, 6)).isTrigger = true;
        return flame.AddComponent<ParticleSystem>();
    }

    static GameObject Zombie()
    {
        // The zombie is built at the root, so FPS.Shoot's hit.collider.transform.root lands on
        // this object and finds ZombieController.
        GameObject zombie = Make("Zombie", null, false);
        zombie.tag = "Zombie";
        ZombieController controller = zombie.AddComponent<ZombieController>();
        controller.health = 100;
        controller.ZombieSounds = new[] { new AudioClip { name = "Growl" } };
        // The clips' events: the dead body goes 2 s after death, and each attack strikes once a second.
        zombie.AddComponent<Animator>().events = new[]
        {
            new AnimationEvent { parameter = "Death", value = 1, time = 2, functionName = "AnimOff" },
            new AnimationEvent { parameter = "Attack", value = 0, time = 1, functionName = "Strike", intParameter = -1, loop = true },
            new AnimationEvent { parameter = "Attack", value = 1, time = 1, functionName = "Strike", intParameter = -1, loop = true },
        };
        zombie.AddComponent<AudioSource>();
        Box(zombie, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        GameObject rays = Make("Rays", zombie);
        controller.Rays = rays.transform;
        ZombieObst obst = zombie.AddComponent<ZombieObst>();
        obst.zc = controller;
        // The six ray points sit 1 up and 0.4 ahead, at x offsets ±0.15, ±0.3 and ±0.6.
        obst.leftRay = Make("leftRay", rays, true, -0.3f, 1, 0.4f).transform;
        obst.rightRay = Make("rightRay", rays, true, 0.3f, 1, 0.4f).transform;
        obst.leftSmallRay = Make("leftSmallRay", rays, true, -0.15f, 1, 0.4f).transform;
        obst.rightSmallRay = Make("rightSmallRay", rays, true, 0.15f, 1, 0.4f).transform;
        obst.leftBigRay = Make("leftBigRay", rays, true, -0.6f, 1, 0.4f).transform;
        obst.rightBigRay = Make("rightBigRay", rays, true, 0.6f, 1, 0.4f).transform;
        ZombieMat mat = zombie.AddComponent<ZombieMat>();
        mat.mat = new Material { name = "Real" };
        // Body starts with the "Low" material, so Show prints "Body shows Low" until ZombieMat
        // swaps in another.
        mat.colorHolders = new[] { Make("Body", zombie).AddComponent<SkinnedMeshRenderer>() };
        mat.colorHolders[0].material = new Material { name = "Low" };
        return zombie;
    }

    // A spawn point facing the player.
    static Transform Spot(GameObject player, float x, float z)
    {
        // LookAt needs the player already built, which Level does before any spawn point.
        Transform spot = Make("SpawnPoint", null, true, x, 0, z).transform;
        spot.LookAt(player.transform);
        return spot;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // x, y and z are local to the parent, or world coordinates when there is no parent. Active
        // is applied last.
        g.transform.parent = parent == null ? null : parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The label is an active child whose text starts empty, and Program prints it as "name:
        // text".
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static BoxCollider Box(GameObject g, Vector3 center, Vector3 size)
    {
        // Physics treats the box as world-aligned, from position + center − size/2 to position +
        // center + size/2.
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }
}
