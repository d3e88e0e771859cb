/*
 * Register adds five scene builders, and Engine.Load later calls one of them while its building
 * flag is set. Each builder makes its objects through Obj, which applies the tag, the parent and
 * the local position. It then adds the game's scripts and fills in the textures, styles, clips and
 * object references those scripts read. No Awake runs until the builder returns, so a script that
 * searches by tag in Awake finds objects made later in the same builder. Prefab removes template
 * objects from the scene, so only copies of them take part in frames.
 */
using System.Linq;
using UnityEngine;

// The host's part of the scene files: each builder makes the objects its scene holds and sets
// the fields the scripts read, with blank textures named after the field that holds them.
public static class Scenes
{
    /// <summary>
    /// The order matters: GamePlayScene casts each index to WeaponScript.gunType, and the shop's
    /// Amount array lines up with these entries by index.
    /// </summary>
    public static readonly string[] Guns = { "MachineGun", "GrenadeLauncher", "ShotGun", "Knife" };

    /// <summary>
    /// The order of these calls is the build order. Index 0, Splash, is what Program loads when no
    /// scene name is given.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Splash", SplashScene);
        Engine.AddScene("Main", MainScene);
        Engine.AddScene("GunSelection", GunSelectionScene);
        Engine.AddScene("Guide", GuideScene);
        Engine.AddScene("GamePlay", GamePlayScene);
    }

    /// <summary>
    /// The position is set as localPosition, so it is relative to the parent when one is given.
    /// Objects left as "Untagged" are skipped by Program's show.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = position;
        return go;
    }

    static Texture2D Tex(string name, int width = 256, int height = 128) => new Texture2D(width, height) { name = name };
    static GUIStyle Style(string name) => new GUIStyle { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    public static void SplashScene()
    {
        Obj("SplashScreen").AddComponent<SplashScreen>().bg = Tex("bg", 1280, 800);
    }

    public static void MainScene()
    {
        GameObject go = Obj("Menu");
        MainMenu menu = go.AddComponent<MainMenu>();
        menu.bg = Tex("bg", 1280, 800);
        menu.Play_ = Style("Play_");
        menu.HowToPlay_ = Style("HowToPlay_");
        menu.Story_ = Style("Story_");
        // The story screen starts disabled on the menu's own object; MainMenu's Story button sends
        // EnableStory to this object.
        SplashScreen story = go.AddComponent<SplashScreen>();
        story.bg = Tex("story", 1280, 800);
        story.enabled = false;
    }

    public static void GunSelectionScene()
    {
        GameObject go = Obj("GunSelection");
        go.AddComponent<AudioSource>();
        gunselection shop = go.AddComponent<gunselection>();
        // Each gun gets its own root object named after it, and all of them sit at the same spot,
        // (20, 0, 0).
        shop.guns = Guns.Select(name => Obj(name, position: new Vector3(20, 0, 0))).ToArray();
        // There is one amount per entry of Guns, in the same order: MachineGun 0, GrenadeLauncher
        // 150, ShotGun 100, Knife 50.
        shop.Amount = new[] { 0, 150, 100, 50 };
        shop.Play_ = Style("Play_"); shop.left_ = Style("left_"); shop.right_ = Style("right_");
        shop.cash_ = Style("cash_"); shop.ammount_ = Style("ammount_"); shop.gunName = Style("gunName");
        shop.Buy_ = Style("Buy_"); shop.Equip_ = Style("Equip_"); shop.selected_ = Style("selected_");
        shop.buy_sound = Clip("buy_sound");
        shop.eqp_sound = Clip("eqp_sound");
        shop.loading = Tex("loading", 1280, 800);
        shop.bg = Tex("bg", 1280, 800);
        shop.Main_Music = Obj("Main_Music");
        Sound(shop.Main_Music, "Main_Music");
        // The banner sits on an object tagged AdMob, so a tag search can reach it from the shop's
        // scripts.
        Obj("AdMob", "AdMob").AddComponent<AdMobBanner>();
    }

    public static void GuideScene()
    {
        GameObject go = Obj("Guide");
        GUIDE guide = go.AddComponent<GUIDE>();
        // This makes thirteen hint textures, named Hint_Tex0 to Hint_Tex12.
        guide.Hint_Tex = Enumerable.Range(0, 13).Select(i => Tex("Hint_Tex" + i, 600, 300)).ToArray();
        guide.HowToPlay = Tex("HowToPlay", 400, 200);
        guide.B_Skip = Tex("B_Skip", 200, 80);
        guide.combo_Tex = Tex("combo_Tex", 300, 150);
        guide.LabelStyle = Style("LabelStyle");
        guide.gui_Skip = Style("gui_Skip");
        guide.Anim = go.AddComponent<Animator>();
    }

    public static void GamePlayScene()
    {
        // The chain runs Player (yaw), then LookObject at eye height 1.6 (pitch), then Camera, so
        // turning the player also carries the pitch and the camera with it.
        GameObject player = Obj("Player", "Player");
        player.AddComponent<FPScontroller>();
        FPSMouseLook yaw = player.AddComponent<FPSMouseLook>();
        GameObject look = Obj("LookObject", "LookObject", player, new Vector3(0, 1.6f, 0));
        FPSMouseLook pitch = look.AddComponent<FPSMouseLook>();
        pitch.axes = FPSMouseLook.RotationAxes.MouseY;
        GameObject cam = Obj("Camera", "MainCamera", look);
        cam.AddComponent<Camera>();
        AutoScript auto = cam.AddComponent<AutoScript>();

        GameObject hud = Obj("HUD");
        PowerBar bar = hud.AddComponent<PowerBar>();
        // GyroLook finds the LookObject by tag in Awake. The LookObject was made earlier in this
        // builder, and Awake waits for the builder to finish anyway.
        hud.AddComponent<GyroLook>();
        bar.p1_progressBarEmpty = Tex("p1_progressBarEmpty", 300, 40);
        bar.pause_bg = Tex("pause_bg", 800, 500);
        bar.lose_texture = Tex("lose_texture", 1280, 800);
        bar.count_tex = Enumerable.Range(0, 3).Select(i => Tex("count_tex" + i, 100, 100)).ToArray();
        bar.control = Tex("control", 1280, 800);
        // The custom styles are in the order Menu, Restart, Resume.
        bar.gui = new GUISkin { customStyles = new[] { Style("Menu"), Style("Restart"), Style("Resume") } };
        bar.Heart_ = Style("Heart_"); bar.Text_style = Style("Text_style");
        bar.gyro_btn = Style("gyro_btn"); bar.touch_btn = Style("touch_btn");
        bar.gyro_btn1 = Style("gyro_btn1"); bar.touch_btn1 = Style("touch_btn1");
        bar.mouselook = yaw;
        bar.mouselook1 = pitch;
        // The two navigator types share these field names but no common type, so dynamic sets them
        // alike. A field missing on either type would throw a RuntimeBinderException when this
        // code runs.
        foreach (MonoBehaviour eye in new MonoBehaviour[] { cam.AddComponent<NavigatorLeftEye>(), cam.AddComponent<NavigatorRighteye>() })
        {
            dynamic nav = eye;
            nav.EnemyTag = new[] { "Enemy" };
            nav.Navtexture = new[] { Tex("Navtexture", 16, 16) };
            nav.NavBG = Tex("NavBG", 200, 200);
            nav.NavCompass = Tex("NavCompass", 200, 200);
            nav.powerbar = bar;
        }

        // The weapon holder is a child of the camera, placed slightly below it and ahead of it, so
        // it follows the look.
        GameObject manager = Obj("WeaponManager", "WeaponManager", cam, new Vector3(0, -0.2f, 0.3f));
        manager.AddComponent<WalkSway>();
        WeaponManager weapons = manager.AddComponent<WeaponManager>();
        auto.weapon_ = weapons;
        // Bullet and Grenade are taken out of the scene as templates, and every gun below shares
        // these same two.
        Transform bullet = Engine.Prefab(Obj("Bullet")).transform;
        GameObject grenade = Engine.Prefab(Obj("Grenade"));
        grenade.AddComponent<SphereCollider>().radius = 0.1f;
        Rigidbody projectile = grenade.AddComponent<Rigidbody>();
        // The index i becomes the gun type, so Guns must follow the enum's order. For example, i =
        // 0 makes MachineGun, the only gun that is not single-fire.
        weapons.weapons = Guns.Select((name, i) =>
        {
            GameObject gun = Obj(name, parent: manager);
            WeaponScript w = gun.AddComponent<WeaponScript>();
            w.weaponName = name;
            w.GunType = (WeaponScript.gunType)i;
            w.singleFire = w.GunType != WeaponScript.gunType.MACHINE_GUN;
            // Every gun except the knife has recoil.
            w.Recoil = w.GunType != WeaponScript.gunType.KNIFE;
            w.firePoint = Obj("FirePoint", parent: gun, position: new Vector3(0, 0, 0.5f)).transform;
            gun.AddComponent<WeaponAnimation>().anim = gun.AddComponent<Animator>();
            w.machineGun.bullet = w.ShotGun.bullet = w.knife.bullet = bullet;
            w.machineGun.muzzleFlash = Obj("MuzzleFlash", parent: w.firePoint.gameObject);
            w.machineGun.pointLight = w.machineGun.muzzleFlash.AddComponent<Light>();
            w.ShotGun.smoke = w.firePoint.gameObject.AddComponent<ParticleEmitter>();
            w.grenadeLauncher.projectile = projectile;
            // Each gun's clips are named after it, for example "ShotGun_fireSound".
            w.machineGun.fireSound = w.ShotGun.fireSound = w.grenadeLauncher.fireSound = w.knife.fireSound = Clip(name + "_fireSound");
            w.machineGun.reloadSound = w.ShotGun.reloadSound = w.grenadeLauncher.reloadSound = Clip(name + "_reloadSound");
            return w;
        }).ToArray();

        Sound(Obj("Bg_Sound", "Bg_Sound"), "Bg_Sound");
        // The zombie template carries the Enemy tag, which is the tag the navigators were given in
        // EnemyTag.
        GameObject zombie = Engine.Prefab(Obj("Zombie", "Enemy"));
        zombie.AddComponent<SphereCollider>().radius = 1;
        // The spawn point sits 10 units ahead at eye height and is its own single spawn point,
        // with a Delay of 5.
        ZpmbieSpawnPoint spawn = Obj("ZombieSpawnPoint", position: new Vector3(0, 1.6f, 10)).AddComponent<ZpmbieSpawnPoint>();
        spawn.obj = new[] { zombie };
        spawn.spawn_point = new[] { spawn.gameObject };
        spawn.Delay = 5;
        GunSpawner spawner = Obj("GunSpawner").AddComponent<GunSpawner>();
        spawner.weapons = Guns.Select(name =>
        {
            // Each pickup shares its name with a gun's weaponName, is tagged Weapon, and starts
            // inactive, so frames and tag searches skip it until something activates it.
            GameObject pickup = Obj(name, "Weapon", position: new Vector3(10, 1.6f, 10));
            pickup.AddComponent<gunRotater>().rotationSpeed = new Vector3(0, 60, 0);
            pickup.AddComponent<SphereCollider>().radius = 1;
            pickup.SetActive(false);
            return pickup;
        }).ToArray();
    }
}
