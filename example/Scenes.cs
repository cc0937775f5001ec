// The two scenes, built in code from the project's scripts with their fields wired as the editor
// would wire them. Prefabs sit under an inactive holder, out of the scene until instantiated.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host registers each builder as a scene, and Engine calls it while loading that scene, so every
/// load rebuilds all objects from scratch.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set at the start of BuildDemo and read by Enemy and Health, so those helpers only work after
    /// the prefab section has run.
    /// </summary>
    static GameObject explosion, smoke;

    public static void BuildMainMenu()
    {
        Sound();
        var main = Make("MainPanel");
        // Only MainPanel starts active; each panel script gets references to the main panel and to
        // its own panel.
        var controls = Hidden(Make("ControlsPanel"));
        var about = Hidden(Make("AboutPanel"));
        var menu = main.AddComponent<MainMenu>();
        menu.MMenu = main;
        menu.ControlsMenu = controls;
        menu.AboutMenu = about;
        var controlMenu = controls.AddComponent<ControlMenu>();
        controlMenu.MainMenu = main;
        controlMenu.CMenu = controls;
        var aboutMenu = about.AddComponent<AboutMenu>();
        aboutMenu.MainMenu = main;
        aboutMenu.AMenu = about;
    }

    public static void BuildDemo()
    {
        Make("GM", "GM").AddComponent<GameManager>();
        Sound();

        // The holder is inactive, so everything under it is outside activeInHierarchy: Engine.Find
        // and Show skip it, and its scripts get no Start or Update while they stay there.
        var prefabs = Hidden(Make("Prefabs"));
        explosion = Make("Explosion", parent: prefabs);
        smoke = Make("Smoke", parent: prefabs);
        var heal = Make("HealParticle", parent: prefabs);
        var nBullet = Shell<Bullet>("NBullet", prefabs);
        var hsBullet = Shell<Bullet>("HSBullet", prefabs);
        // SBullet differs from the other two shells only in carrying SuperBullet instead of
        // Bullet.
        var sBullet = Shell<SuperBullet>("SBullet", prefabs);
        var missle = Make("Missle", parent: prefabs);
        missle.AddComponent<Rigidbody2D>();
        var follow = missle.AddComponent<MissleFollow>();
        follow.ForwardSpeed = 25;
        follow.Explosion = explosion;
        follow.Rotationspeed = 5;
        follow.rotationModifier = 90;
        var range = Make("MissleRange", parent: missle);
        range.AddComponent<CircleCollider2D>().enabled = false;
        range.AddComponent<MissleRadius>().Explosion = explosion;
        // MissleBehaviour gets the range child, and MissleFollow, MissleRadius and MissleBehaviour
        // share the one explosion prefab.
        var behaviour = missle.AddComponent<MissleBehaviour>();
        behaviour.Explosion = explosion;
        behaviour.MissleRange = range;
        // Gen is only a tagged object under the holder; the boss loop below hands it to BossHealth
        // four times as the GenPrefab fields.
        var gen = Make("Gen", "Gen", prefabs);

        var hpText = Make("HPText").AddComponent<TMP_Text>();
        hpText.text = "200";
        var hpBar = Make("HPBar").AddComponent<Image>();
        // ChargeUI, the pause, death and win menus, GenText and BossHP all start hidden; the
        // scripts wired to them below receive the inactive objects.
        var chargeUI = Hidden(Make("ChargeUI"));
        var chargeBar = Make("ChargeBar", parent: chargeUI).AddComponent<Image>();
        var pause = Hidden(Make("PauseMenu"));
        pause.AddComponent<PauseMenu>().OBJPauseMenu = pause;
        var death = Hidden(Make("DeathScreen"));
        death.AddComponent<GameOverScreen>().DeathScreen = death;
        var win = Hidden(Make("WinMenu"));
        win.AddComponent<WinMenu>().OBJWinMenu = win;
        Make("PlayTime", "PlayTime", win).AddComponent<TMP_Text>();
        var genText = Hidden(Make("GenText"));
        var bossHP = Hidden(Make("BossHP"));
        var bossHPText = Make("BossHPText", parent: bossHP).AddComponent<TMP_Text>();
        var bossHPBar = Make("BossHPBar", parent: bossHP).AddComponent<Image>();

        var player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        var movement = player.AddComponent<Movement>();
        movement.OBJPauseMenu = pause;
        // Set writes by reflection because these fields may be private; the values are boxed
        // floats, so 360f and 5f need their f suffix to match float fields.
        Set(movement, "rotationSpeed", 360f);
        Set(movement, "playerSpeed", 5f);
        var health = player.AddComponent<PlayerHealth>();
        health.DeathScreen = death;
        health.Explosion = explosion;
        health.HealParticle = heal;
        health.HPText = hpText;
        health.healthBar = hpBar;
        player.AddComponent<PlayerPos>();
        var checkWin = player.AddComponent<CheckWin>();
        checkWin.GenText = genText;
        checkWin.OBJWinMenu = win;
        var turret = Make("Turret", parent: player);
        turret.AddComponent<FollowMouse>().rotationOffset = -90;
        var shot = turret.AddComponent<TankShot>();
        shot.bulletP = nBullet;
        shot.bulletHalfS = hsBullet;
        shot.bulletS = sBullet;
        // Both muzzle points sit one unit along the turret's local y, the same offset Enemy gives
        // each enemy's fire zone and smoke point.
        shot.FireZone = Make("FireZone", parent: turret, y: 1).transform;
        shot.GunSmokeP = smoke;
        shot.GunSmoke = Make("GunSmoke", parent: turret, y: 1).transform;
        shot.ChargeUI = chargeUI;
        shot.ChargeBar = chargeBar;

        var camera = Make("MainCamera", "MainCamera");
        camera.AddComponent<Camera>();
        // Tagged MainCamera, which is how Camera.main finds it.
        camera.AddComponent<CamFollow>().target = player;

        // Enemy starts: Turret1 at (0, 8), Turret2 at (-8, 0), Tank1 at (8, 0), Tank2 at (0, -8),
        // Tank3 at (-8, -8) and the boss at (20, 20).
        var turret1 = Enemy<TurretFire>("Turret1", 0, 8, nBullet);
        turret1.AddComponent<PatrolRotationRL>();
        turret1.AddComponent<EnemyShotBySuper>().Explosion = explosion;
        Enemy<TurretFire>("Turret2", -8, 0, nBullet).AddComponent<PatrolRotationUD>();

        var tank1 = Enemy<E1TankAttack>("Tank1", 8, 0, nBullet);
        Chase(tank1);
        var indicator = Make("Tank1Indicator", "EIndicator", tank1);
        // Tank1Bar is a root placed at Tank1's start plus 1.5 up, not a child like Tank2Bar and
        // Tank3Bar, so it does not move with the tank through the hierarchy; Healthbar gets the
        // tank's transform as Body.
        var tank1Bar = Make("Tank1Bar", x: 8, y: 1.5f);
        var healthbar = tank1Bar.AddComponent<Healthbar>();
        healthbar.Body = tank1.transform;
        healthbar.Indicator = indicator.transform;
        tank1Bar.AddComponent<CheckIndicator>().Indicator = indicator.transform;
        Health(tank1, tank1Bar);
        var vanishing = tank1.AddComponent<VanishingHP>();
        vanishing.HealthBar = tank1Bar;
        // Sensor looks the sensors up by name, so it must follow the Enemy call that made
        // Tank1Front and Tank1Back.
        vanishing.avoidLavaBack = Sensor(tank1, "Back");
        vanishing.avoidLavaFront = Sensor(tank1, "Front");

        var tank2 = Enemy<E2TankAttack>("Tank2", 0, -8, nBullet);
        var patrolRL = tank2.AddComponent<PatrolRL>();
        patrolRL.avoidLavaBack = Sensor(tank2, "Back");
        patrolRL.avoidLavaFront = Sensor(tank2, "Front");
        Health(tank2, Make("Tank2Bar", parent: tank2, y: 1.5f));

        var tank3 = Enemy<MissleTankAttack>("Tank3", -8, -8, missle);
        var patrolUD = tank3.AddComponent<PatrolUD>();
        patrolUD.avoidLavaBack = Sensor(tank3, "Back");
        patrolUD.avoidLavaFront = Sensor(tank3, "Front");
        Health(tank3, Make("Tank3Bar", parent: tank3, y: 1.5f));

        var boss = Enemy<BossAttack>("Boss", 20, 20, missle, "Boss");
        Chase(boss);
        var bossHealth = boss.AddComponent<BossHealth>();
        bossHealth.SuperDMG = 100;
        bossHealth.HSuperDMG = 75;
        bossHealth.Explosion = explosion;
        bossHealth.HPOBJ = bossHP;
        bossHealth.healthBar = bossHPBar.gameObject;
        bossHealth.GenText = genText;
        bossHealth.HPText = bossHPText;
        bossHealth.healthBarI = bossHPBar;
        bossHealth.Boss = boss;
        // GetComponent finds Follow and Rotation only because Chase added them above, so Chase has
        // to run before this wiring.
        bossHealth.Move = boss.GetComponent<Follow>();
        bossHealth.Rotate = boss.GetComponent<Rotation>();
        bossHealth.Attack = boss.GetComponent<BossAttack>();
        for (int i = 1; i <= 4; i++)
        {
            // Spawn points by i: 1 gives (16, 16), 2 gives (24, 16), 3 gives (16, 24), 4 gives
            // (24, 24); a Gen-tagged object is made at each.
            var spawn = Make("Gen" + i + "Pos", x: i % 2 == 0 ? 24 : 16, y: i > 2 ? 24 : 16);
            Make("Gen" + i, "Gen", x: spawn.transform.position.x, y: spawn.transform.position.y);
            // The field names are built from i, so BossHealth must declare GenPrefab1 to
            // GenPrefab4 and Gen1Pos to Gen4Pos.
            Set(bossHealth, "GenPrefab" + i, gen);
            Set(bossHealth, "Gen" + i + "Pos", spawn.transform);
        }

        Make("Medkit", "Medkit", x: 2, y: 2);
        Make("GoldKey", "GoldKey", x: 4, y: 2);
        Make("RedKey", "RedKey", x: 5, y: 2);
        Make("BlueKey", "BlueKey", x: 6, y: 2);
        Make("GreenKey", "GreenKey", x: 7, y: 2);
        Make("Lava", "Lava", x: 8, y: -4);
        var barrel = Make("Barrel", "Barrel", x: 5, y: 5);
        // The barrel's blast range is a separate root at the barrel's position with its collider
        // off, like the missile's range child.
        var barrelRange = Make("BarrelRange", x: 5, y: 5);
        barrelRange.AddComponent<CircleCollider2D>().enabled = false;
        barrelRange.AddComponent<MissleRadius>().Explosion = explosion;
        var redBarrel = barrel.AddComponent<RedBarrelBehaviour>();
        redBarrel.Explosion = explosion;
        redBarrel.BarrelRange = barrelRange;
    }

    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0)
    {
        // Objects default to the Untagged tag and the origin; x and y are set as local position
        // after parenting, so they are offsets from the parent when one is given.
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>The editor's wiring of a serialized field, private ones too.</summary>
    static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);

    static void Sound()
    {
        // Each scene builds its own SoundManager with an AudioSource beside it.
        var sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
    }

    static GameObject Shell<T>(string tag, GameObject prefabs) where T : MonoBehaviour, new()
    {
        // The tag doubles as the name, and the shell is placed under the given holder.
        var shell = Make(tag, tag, prefabs);
        shell.AddComponent<Rigidbody2D>();
        shell.AddComponent<T>();
        return shell;
    }

    /// <summary>An enemy with its gun, the gun's fire zone and smoke point, and front and back
    /// hazard sensors.</summary>
    static GameObject Enemy<TGun>(string name, float x, float y, GameObject shell, string tag = "Enemy") where TGun : MonoBehaviour, new()
    {
        var enemy = Make(name, tag, x: x, y: y);
        // Front and back sensors sit one unit ahead and behind along local y, named with the
        // enemy's name plus Front or Back, as Sensor expects.
        Make(name + "Front", parent: enemy, y: 1).AddComponent<AvoidHazard>();
        Make(name + "Back", parent: enemy, y: -1).AddComponent<AvoidHazard>();
        var gun = enemy.AddComponent<TGun>();
        // GetField with no flags sees only public fields: a gun with a public bulletP gets the
        // shell there, any other gets it in a field named Missle, which it must have for Set to
        // succeed.
        Set(gun, typeof(TGun).GetField("bulletP") != null ? "bulletP" : "Missle", shell);
        Set(gun, "GunSmokeP", smoke);
        Set(gun, "FireZone", Make(name + "FireZone", parent: enemy, y: 1).transform);
        Set(gun, "GunSmoke", Make(name + "GunSmoke", parent: enemy, y: 1).transform);
        return enemy;
    }

    /// <summary>
    /// Find returns the first active object with that name, so enemy names must be unique among
    /// active objects.
    /// </summary>
    static AvoidHazard Sensor(GameObject enemy, string side) => Engine.Find(enemy.name + side).GetComponent<AvoidHazard>();

    static void Chase(GameObject enemy)
    {
        // Chasers move at 2 forward and -2 in reverse and stop at distance 4, turning at rotation
        // speed 5 with a 90-degree modifier.
        var follow = enemy.AddComponent<Follow>();
        follow.ForwardSpeed = 2;
        follow.ReverseSpeed = -2;
        follow.StopDistance = 4;
        follow.avoidLavaBack = Sensor(enemy, "Back");
        follow.avoidLavaFront = Sensor(enemy, "Front");
        var rotation = enemy.AddComponent<Rotation>();
        rotation.Rotationspeed = 5;
        rotation.rotationModifier = 90;
    }

    static void Health(GameObject enemy, GameObject bar)
    {
        // Every ordinary enemy gets the same damage values as the boss: 100 for SuperDMG and 75
        // for HSuperDMG.
        var health = enemy.AddComponent<EnemyHealth>();
        health.SuperDMG = 100;
        health.HSuperDMG = 75;
        health.Explosion = explosion;
        health.healthBar = bar;
    }
}
