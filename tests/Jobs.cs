/*
 * Play the game through Host.Run text commands that press keys, set axes, move the mouse, click
 * buttons, send trigger and hit messages and advance time, then check the printed log and the
 * state of named objects. Each test class instance routes Console output into one StringWriter and
 * starts the host, and Run returns only the slice printed by the current commands. The static
 * command arrays are reusable steps: a key tap, a cooled-down left click, two lengths of
 * right-button charge and a boss kill. The helper methods read position, facing, text, fill and
 * the game manager from objects that Engine.Find looks up by name.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, driven by the example's own commands, then tests of
/// the rules that the jobs rest on.</summary>
public class Jobs
{
    /// <summary>
    /// Clicking Demo1 on the main panel loads the Demo scene, so most tests begin with this step.
    /// </summary>
    const string Demo = "click MainPanel Demo1";
    /// <summary>
    /// A full key tap: the 0.05 s hold spans a few frames, so the key is seen both down and up.
    /// </summary>
    static readonly string[] Escape = { "press Escape", "wait 0.05", "release Escape" };
    /// <summary>A left click, once the 0.8 s cooldown has passed.</summary>
    static readonly string[] Shot = { "wait 0.9", "press Mouse0", "wait 0.05", "release Mouse0" };
    /// <summary>
    /// Two seconds falls between the charge thresholds that the cooldown test brackets, 1.45 to
    /// 1.55 s and 2.95 to 3.05 s, so releasing gives a half-charged HSBullet.
    /// </summary>
    static readonly string[] HalfCharged = { "press Mouse1", "wait 2", "release Mouse1", "wait 0.05" };
    /// <summary>
    /// At 3.1 s the hold clears the upper threshold, so releasing gives a super SBullet.
    /// </summary>
    static readonly string[] SuperCharged = { "press Mouse1", "wait 3.1", "release Mouse1", "wait 0.05" };
    /// <summary>The barrel's blast takes the four generators; two normal hits then kill the boss.</summary>
    static readonly string[] BossDown =
    [
        "hit Player Barrel", "enter BarrelRange Gen1", "enter BarrelRange Gen2", "enter BarrelRange Gen3", "enter BarrelRange Gen4",
        .. Shot, "hit NBullet(Clone) Boss", .. Shot, "hit NBullet(Clone) Boss", "wait 0.1",
    ];

    /// <summary>
    /// All console output of one test accumulates here; Run reads only what lies past the length it
    /// recorded first, so earlier output never reaches a later assertion.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so output is redirected and the host started
    /// again before every test.
    /// </summary>
    public Jobs()
    {
        Console.SetOut(printed);
        Host.Start();
    }

    /// <summary>Runs the commands as the example reads them and returns what they printed.</summary>
    string Run(params string[] commands)
    {
        // Output printed before these commands is skipped by remembering the buffer length at the
        // start.
        int from = printed.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Run(command);
        string output = printed.ToString().Substring(from);
        // MonoBehaviour.Send prints a script's exception as "TypeName in Class.Method: message"
        // and goes on, so without this check a throwing script would leave the test passing.
        Assert.DoesNotContain("Exception", output);
        // A command naming an object the host can't find fails the test here, not at a later, less
        // clear assertion.
        Assert.DoesNotContain("no object named", output);
        return output;
    }

    /// <summary>Twenty turret bullets take the player's 200 HP.</summary>
    string Die() => Run(Enumerable.Repeat(new[] { "wait 0.55", "hit NBullet(Clone) Player" }, 20).SelectMany(c => c).Prepend("enter Player Turret1").Append("wait 0.05").ToArray());

    static GameObject Named(string name) => Engine.Find(name);
    static Vector3 Position(string name) => Named(name).transform.position;
    static string Text(string name) => Named(name).GetComponent<TMP_Text>().text;
    static float Fill(string name) => Named(name).GetComponent<Image>().fillAmount;
    static GameManager Progress => Named("GM").GetComponent<GameManager>();
    /// <summary>
    /// Lines are matched by prefix, so "created Explosion(Clone)" counts each explosion whatever
    /// position follows it.
    /// </summary>
    static int Count(string output, string line) => output.Split('\n').Count(l => l.StartsWith(line));

    /// <summary>Which way the object's up axis points, in degrees from screen up, counterclockwise.</summary>
    static float Facing(string name)
    {
        Vector3 up = Named(name).transform.up;
        // Atan2(-x, y) makes screen up 0 and counterclockwise positive: up (0, 1) gives 0, up
        // pointing right (1, 0) gives -90, left gives 90 and down gives 180 or -180 depending on
        // the sign of the zero x.
        return Mathf.Atan2(-up.x, up.y) * Mathf.Rad2Deg;
    }

    [Fact]
    public void MainMenuSwitchesPanelsLoadsDemoAndQuits()
    {
        // Exact equality checks the order (click sound, then show the new panel, then hide the
        // old) and that nothing else is printed.
        Assert.Equal("sound MenuButtonClick\nshown ControlsPanel\nhidden MainPanel\n", Run("click MainPanel Controls"));
        Assert.Equal("sound MenuButtonClick\nhidden ControlsPanel\nshown MainPanel\n", Run("click ControlsPanel Back"));
        Assert.Equal("sound MenuButtonClick\nshown AboutPanel\nhidden MainPanel\n", Run("click MainPanel About"));
        Assert.Equal("sound MenuButtonClick\nhidden AboutPanel\nshown MainPanel\n", Run("click AboutPanel Back"));
        // Quit prints the click and a quit line and loads no scene.
        Assert.Equal("sound MenuButtonClick\nquit\n", Run("click MainPanel Quit"));
        Assert.Contains("scene Demo loaded", Run(Demo));
        // After the load the Demo scene's player exists, so the scene really changed.
        Assert.NotNull(Named("Player"));
    }

    [Fact]
    public void DriveMovesTheTankAtItsSpeedTurningItTowardItsWayAndF2SwitchesAxes()
    {
        // 360 degrees a second: an eighth of a second turns it 45 degrees toward the right.
        Run(Demo, "axis Horizontal 1", "wait 0.125");
        // -45 is clockwise from up by Facing's sign, which is a turn to the right.
        Assert.Equal(-45, Facing("Player"), 1);
        Run("axis Vertical 1", "wait 0.5");
        // Both axes have been held half a second before sampling starts, so the one-second leg
        // measures steady motion.
        Vector3 from = Position("Player");
        Run("wait 1");
        // 5 units a second along the diagonal, not faster.
        Assert.Equal(5 / MathF.Sqrt(2), Position("Player").x - from.x, 2);
        // Each axis gains 5 / √2 ≈ 3.54, so the speed along the diagonal is 5.
        Assert.Equal(5 / MathF.Sqrt(2), Position("Player").y - from.y, 2);
        Assert.Equal(-45, Facing("Player"), 1);

        // F2 switches to the -WASZ axes, where the Horizontal and Vertical ones count no more.
        Run("press F2", "wait 0.05", "release F2", "axis Vertical-WASZ -1", "wait 0.1");
        from = Position("Player");
        Run("wait 1");
        // Horizontal is still 1 from before, so an unchanged x shows that the old axis no longer
        // counts.
        Assert.Equal(from.x, Position("Player").x, 3);
        Assert.Equal(-5, Position("Player").y - from.y, 3);
        Run("press F2", "wait 0.1", "release F2");
        from = Position("Player");
        Run("wait 1");
        // A second F2 tap switches back; the Horizontal and Vertical inputs of 1 still set make
        // the tank move diagonally again, 3.54 up per second.
        Assert.Equal(5 / MathF.Sqrt(2), Position("Player").y - from.y, 2);
    }

    [Fact]
    public void EscapePausesAndThePauseMenuResumesReloadsAndLeaves()
    {
        Assert.Contains("shown PauseMenu", Run([Demo, "wait 0.5", .. Escape]));
        // Time.timeScale 0 is how the game freezes while the menu is up.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("hidden PauseMenu", Run(Escape));
        Assert.Equal(1, Time.timeScale);

        Run(Escape);
        Assert.Equal("sound MenuButtonClick\nhidden PauseMenu\n", Run("click PauseMenu Resume"));
        Assert.Equal(1, Time.timeScale);
        // Resume leaves Movement's pause flag set, so the first Escape after it only clears that.
        Run([.. Escape, .. Escape]);
        // Retry reloads the scene and sets timeScale back to 1, although the menu paused it.
        Assert.Contains("scene Demo loaded", Run("click PauseMenu Retry"));
        Assert.Equal(1, Time.timeScale);
        // A reload leaves the pause menu closed, so each button check opens it first.
        Run(Escape);
        Assert.Contains("scene Demo loaded", Run("click PauseMenu Restart"));
        Run(Escape);
        Assert.Contains("scene MainMenu loaded", Run("click PauseMenu MainMenu"));
        Run(Demo, "wait 0.1");
        Run(Escape);
        Assert.Equal("sound MenuButtonClick\nquit\n", Run("click PauseMenu Quit"));
    }

    [Fact]
    public void TurretAimsAtTheMouseAndTheCameraFollowsThePlayerUntilItIsGone()
    {
        Run(Demo, "mouse 960 940", "wait 0.1");
        // Facing 0 is screen up and -90 is right, so the turret follows the cursor from above the
        // tank to its right.
        Assert.Equal(0, Facing("Turret"), 1);
        Run("mouse 1360 540", "wait 0.1");
        Assert.Equal(-90, Facing("Turret"), 1);

        Run("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 0.1");
        Assert.Equal(Position("Player").x, Position("MainCamera").x, 3);
        // The camera matches the player's x and sits one unit lower on z.
        Assert.Equal(-1, Position("MainCamera").z - Position("Player").z, 3);
        // The barrel's blast range takes the player, which ends the follow.
        Assert.Contains("destroyed Player", Run("hit Player Barrel", "enter BarrelRange Player"));
        Vector3 last = Position("MainCamera");
        Run("wait 1");
        // Exact equality: once the player is gone the camera stops moving.
        Assert.Equal(last.x, Position("MainCamera").x);
    }

    [Fact]
    public void LeftClickFiresANormalBulletAndTheRightButtonChargedShots()
    {
        Run(Demo, "mouse 960 940");
        // Smoke and bullet spawn at (0, 1), one unit ahead of the tank at the origin while it
        // faces up.
        Assert.Contains("sound Shoot\ncreated Smoke(Clone) at (0, 1)\ncreated NBullet(Clone) at (0, 1)\n", Run(Shot));
        Assert.Equal(20, Named("NBullet(Clone)").GetComponent<Rigidbody2D>().velocity.y, 3);

        string charging = Run("press Mouse1", "wait 1");
        Assert.Contains("sound Charging\nshown ChargeUI\n", charging);
        // One second of a three-second charge fills a third of the bar, checked to one decimal.
        Assert.Equal(1 / 3f, Fill("ChargeBar"), 1);
        // Released before the lower threshold, the charge fires nothing; it only stops the sound
        // and hides the bar.
        Assert.Equal("sound stopped\nhidden ChargeUI\n", Run("release Mouse1", "wait 0.05"));
        Assert.Contains("sound SuperShot\ncreated Smoke(Clone) at (0, 1)\ncreated HSBullet(Clone) at (0, 1)\n", Run(HalfCharged));
        Assert.Equal(30, Named("HSBullet(Clone)").GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Contains("created SBullet(Clone)", Run(SuperCharged));
        Assert.Equal(40, Named("SBullet(Clone)").GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void NormalShotsWaitOutTheCooldownAndChargedShotsTheirThresholds()
    {
        // At most one normal shot every 0.8 s, counted from the start too.
        Assert.DoesNotContain("created NBullet", Run(Demo, "wait 0.75", "press Mouse0", "wait 0.05", "release Mouse0"));
        // This press is 0.85 s after the load, so it fires.
        Assert.Contains("created NBullet", Run("wait 0.05", "press Mouse0", "wait 0.05", "release Mouse0"));
        // This press is 0.75 s after the last shot, so it is refused; the next, at 0.85 s, fires.
        Assert.DoesNotContain("created NBullet", Run("wait 0.7", "press Mouse0", "wait 0.05", "release Mouse0"));
        Assert.Contains("created NBullet", Run("wait 0.05", "press Mouse0", "wait 0.05", "release Mouse0"));

        Assert.DoesNotContain("created", Run("press Mouse1", "wait 1.45", "release Mouse1", "wait 0.05"));
        Assert.Contains("created HSBullet", Run("press Mouse1", "wait 1.55", "release Mouse1", "wait 0.05"));
        Assert.Contains("created HSBullet", Run("press Mouse1", "wait 2.95", "release Mouse1", "wait 0.05"));
        Assert.Contains("created SBullet", Run("press Mouse1", "wait 3.05", "release Mouse1", "wait 0.05"));
        // A normal shot can't follow a charged release for 0.8 s.
        Assert.DoesNotContain("created NBullet", Run("wait 0.5", "press Mouse0", "wait 0.05", "release Mouse0"));
    }

    [Fact]
    public void BulletsEndAfterTheirTimeOrOnAnyHitButASuperBulletBreaksNormalOnesAndFliesOn()
    {
        Run([Demo, .. Shot]);
        // The bullet was made at the press, 1.45 s before this point, and it survives.
        Assert.DoesNotContain("destroyed NBullet", Run("wait 1.4"));
        // By 1.6 s after its firing it is gone, so a normal bullet lives between those two times.
        Assert.Contains("destroyed NBullet(Clone)", Run("wait 0.15"));
        Assert.Contains("destroyed NBullet(Clone)", Run([.. Shot, "hit NBullet(Clone) Lava"]));

        // With the player near it, Turret1 fires, which puts a turret NBullet in the scene for the
        // super bullet to hit.
        Run([.. SuperCharged, "enter Player Turret1", "wait 0.1"]);
        string hit = Run("hit SBullet(Clone) NBullet(Clone)");
        Assert.Contains("destroyed NBullet(Clone)", hit);
        Assert.DoesNotContain("destroyed SBullet", hit);
        Assert.Contains("destroyed SBullet(Clone)", Run("hit SBullet(Clone) Lava"));
    }

    [Fact]
    public void NormalHitsHurtTheTankAMedkitHealsAndAtZeroTheDeathScreenFreezesTheGame()
    {
        // The medkit stays when the player's health is already full.
        Run(Demo, "enter Player Medkit", "wait 0.1", "exit Player Medkit");
        Assert.NotNull(Named("Medkit"));
        // A turret bullet takes 10 of the 200 HP, leaving 190, which fills 190 / 200 = 0.95 of the
        // bar.
        Assert.Contains("sound Hurt\ntext HPText: 190\n", Run("enter Player Turret1", "wait 0.55", "hit NBullet(Clone) Player"));
        Assert.Equal(0.95f, Fill("HPBar"), 3);
        // Taking the medkit at 190 HP brings the text back to 200 and removes the kit.
        Assert.Contains("sound PickupHealth\ncreated HealParticle(Clone) at (0, 0)\ntext HPText: 200\n", Run("enter Player Medkit", "wait 0.05"));
        Assert.Null(Named("Medkit"));
        Assert.Equal(1, Fill("HPBar"));

        // Die's twenty hits of 10 each take all 200 HP.
        string death = Die();
        Assert.Contains("text HPText: 0\n", death);
        Assert.Contains("sound TankExplosion\ncreated Explosion(Clone) at (0, 0)\nshown DeathScreen\ndestroyed Player\n", death);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene Demo loaded", Run("click DeathScreen Retry"));
        Assert.Equal(1, Time.timeScale);
        Die();
        Assert.Contains("scene Demo loaded", Run("click DeathScreen Restart"));
        Assert.Equal(1, Time.timeScale);
        Die();
        Assert.Contains("scene MainMenu loaded", Run("click DeathScreen MainMenu"));
        // The main menu has no player, so Demo must load before the next Die.
        Run(Demo);
        Die();
        Assert.Equal("sound MenuButtonClick\nquit\n", Run("click DeathScreen Quit"));
    }

    [Fact]
    public void OneGameManagerKeepsTheTimeThatRunsOnlyWhileTheLevelDoesAndTheCheckpoint()
    {
        Run(Demo, "wait 1");
        GameManager first = Progress;
        Assert.Equal(1, first.GameTime, 2);
        Run([.. Escape, "wait 1"]);
        // The pause stopped the clock: after another second it still reads about 1.
        Assert.Equal(1, first.GameTime, 1);
        first.lastCheckPointPos = new Vector2(3, 4);
        // The reloaded scene's own GM is the one destroyed, so the first manager survives the
        // reload.
        Assert.Contains("destroyed GM", Run("click PauseMenu Retry", "wait 0.05"));
        Assert.Same(first, Progress);
        Assert.Single(GameObject.FindGameObjectsWithTag("GM"));
        // The reloaded player appears at the checkpoint the manager kept.
        Assert.Equal(new Vector2(3, 4), (Vector2)Position("Player"));
        float before = first.GameTime;
        Run("wait 1");
        Assert.Equal(before + 1, first.GameTime, 3);
        Run([.. BossDown, "wait 1"]);
        float won = first.GameTime;
        Run("wait 1");
        // Once the boss is down the clock stops for good: an exact match after one more second.
        Assert.Equal(won, first.GameTime);
    }

    [Fact]
    public void RetryKeepsProgressWhileRestartMainMenuAndContinueClearIt()
    {
        Run(Demo, "wait 1");
        GameManager gm = Progress;
        // The flags are set directly, so each scene change can be checked for keeping or clearing
        // them.
        void Open()
        {
            gm.RedLOpen = gm.BlueLOpen = gm.GreenLOpen = gm.GoldLOpen = true;
            gm.lastCheckPointPos = new Vector2(3, 4);
        }
        void Kept() => Assert.True(gm.GameTime > 0 && gm.RedLOpen && gm.BlueLOpen && gm.GreenLOpen && gm.GoldLOpen && gm.lastCheckPointPos == new Vector2(3, 4));
        void Cleared() => Assert.True(gm.GameTime == 0 && !gm.RedLOpen && !gm.BlueLOpen && !gm.GreenLOpen && !gm.GoldLOpen && gm.lastCheckPointPos == Vector2.zero);

        Open();
        Run([.. Escape, "click PauseMenu Retry"]);
        Kept();
        Run([.. Escape, "click PauseMenu Restart"]);
        Cleared();
        // The clock has to run again first, or a cleared time of 0 would prove nothing.
        Run("wait 1");
        Open();
        Run([.. Escape, "click PauseMenu MainMenu"]);
        Cleared();

        Run(Demo, "wait 1");
        Open();
        Die();
        // Retry from the death screen keeps progress, as Retry from the pause menu does.
        Run("click DeathScreen Retry");
        Kept();
        Die();
        Run("click DeathScreen Restart");
        Cleared();
        Run("wait 1");
        Open();
        Die();
        Run("click DeathScreen MainMenu");
        Cleared();

        Run(Demo, "wait 1");
        Open();
        Run(BossDown);
        Run("click WinMenu Restart");
        Cleared();
        Run("wait 1");
        Open();
        Run(BossDown);
        Run("click WinMenu MainMenu");
        Cleared();
        Run(Demo, "wait 1");
        Open();
        Run(BossDown);
        // Continue clears progress like Restart and MainMenu.
        Run("click WinMenu Continue");
        Cleared();
    }

    [Fact]
    public void KeysArePickedUpAndWithNoBossLeftTheWinMenuShowsTheTime()
    {
        Run(Demo);
        foreach (string key in new[] { "GoldKey", "RedKey", "BlueKey", "GreenKey" })
            Assert.Equal("sound PickupKey\ndestroyed " + key + "\n", Run("enter Player " + key));

        string won = Run(BossDown);
        Assert.Contains("destroyed Boss", won);
        Assert.Contains("shown WinMenu", won);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Progress.LevelFinished);
        // The win menu shows GameTime's default ToString followed by " Seconds".
        Assert.Equal(Progress.GameTime.ToString() + " Seconds", Text("PlayTime"));
        Assert.Contains("text PlayTime: " + Progress.GameTime + " Seconds", won);

        // Restart unfreezes time, which the win menu had set to 0.
        Assert.Contains("scene Demo loaded", Run("click WinMenu Restart", "wait 0.05"));
        Assert.Equal(1, Time.timeScale);
        Run(BossDown);
        Assert.Contains("scene MainMenu loaded", Run("click WinMenu MainMenu"));
        Run(Demo, "wait 0.05");
        Run(BossDown);
        // Demo is the last scene of the build, so Continue goes on to the first, the main menu.
        Assert.Equal("sound MenuButtonClick\nhidden WinMenu\nscene MainMenu loaded\n", Run("click WinMenu Continue"));
        Run("wait 1");
        // A second in the main menu leaves the cleared clock at 0, so the clock does not run
        // there.
        Assert.Equal(0, Progress.GameTime);
        Assert.False(Progress.LevelFinished);
        Run(Demo, "wait 0.05");
        Run(BossDown);
        Assert.Equal("sound MenuButtonClick\nquit\n", Run("click WinMenu Quit"));
    }

    [Fact]
    public void SoundManagerPlaysEachKeysClipAndStopsTheChargingSound()
    {
        Run("wait 0.05");
        // Each pair is a SoundManager key and the clip name printed for it, e.g. "PK" plays
        // PickupKey.
        var clips = new[] { ("ShootBullet", "Shoot"), ("Charging", "Charging"), ("SuperShot", "SuperShot"), ("Hurt", "Hurt"), ("PK", "PickupKey"),
            ("PH", "PickupHealth"), ("TankExplosion", "TankExplosion"), ("Explosion", "Explosion"), ("MBC", "MenuButtonClick") };
        int from = printed.GetStringBuilder().Length;
        foreach (var (key, _) in clips)
            SoundManager.PlaySound(key);
        // An unknown key prints nothing: the expected output has no line for it.
        SoundManager.PlaySound("Missing");
        // Stopping prints a single "sound stopped" line.
        SoundManager.StopSound("Charging");
        Assert.Equal(string.Concat(clips.Select(c => "sound " + c.Item2 + "\n")) + "sound stopped\n", printed.ToString().Substring(from));
    }

    [Fact]
    public void EnemiesTakeDamageByBulletTypeAndExplodeAtZero()
    {
        Run([Demo, .. Shot]);
        Assert.Contains("sound Hurt", Run("hit NBullet(Clone) Tank2"));
        // The bar's x scale is the remaining share of health: one normal hit leaves Tank2 at half,
        // so a second kills it.
        Assert.Equal(0.5f, Named("Tank2Bar").transform.localScale.x);
        string dead = Run([.. Shot, "hit NBullet(Clone) Tank2", "wait 0.05"]);
        // Exactly one explosion: the death isn't handled twice.
        Assert.Equal(1, Count(dead, "created Explosion(Clone)"));
        Assert.Contains("sound TankExplosion", dead);
        Assert.Contains("destroyed Tank2\n", dead);

        Run([.. HalfCharged, "hit HSBullet(Clone) Tank3", "wait 0.05"]);
        // A half-charged bullet leaves Tank3 at a quarter, which the super bullet then finishes.
        Assert.Equal(0.25f, Named("Tank3Bar").transform.localScale.x);
        Assert.Contains("destroyed Tank3\n", Run([.. SuperCharged, "hit SBullet(Clone) Tank3", "wait 0.05"]));

        // The super-only turret shrugs off a normal bullet and dies to one super bullet.
        Run([.. Shot, "hit NBullet(Clone) Turret1", "wait 0.05"]);
        Assert.NotNull(Named("Turret1"));
        string super = Run([.. SuperCharged, "hit SBullet(Clone) Turret1"]);
        // The explosion is placed at the turret's position, (0, 8).
        Assert.Contains("sound TankExplosion\ncreated Explosion(Clone) at (0, 8)\n", super);
        Assert.Contains("destroyed Turret1\n", super);
    }

    [Fact]
    public void AnEnemyBarShowsNearThePlayerOrAfterAHitAndGoesWithItsIndicator()
    {
        Run(Demo, "wait 0.05");
        Assert.Null(Named("Tank1Bar"));
        Assert.Contains("shown Tank1Bar", Run("enter Player Tank1", "wait 0.05"));
        // Leaving the tank's range hides the bar again.
        Assert.Contains("hidden Tank1Bar", Run("exit Player Tank1", "wait 0.05"));
        // At a hazard the player's coming is ignored.
        Assert.DoesNotContain("Tank1Bar", Run("enter Tank1Back Lava", "enter Player Tank1", "wait 0.05", "exit Player Tank1", "exit Tank1Back Lava"));
        Assert.Contains("shown Tank1Bar", Run([.. Shot, "hit NBullet(Clone) Tank1", "wait 0.05"]));
        // Destroying the indicator takes the enemy's bar with it.
        Assert.Contains("destroyed Tank1Bar", Run("hit Player Barrel", "enter BarrelRange Tank1Indicator", "wait 0.05"));
    }

    [Fact]
    public void ChasersKeepTheirDistanceAndStopAtHazardsWhilePatrolsGoBackAndForthUntilThePlayerComes()
    {
        Run(Demo, "wait 1");
        Assert.Equal(-3, Position("Tank2").x, 1);
        Assert.Equal(-11, Position("Tank3").y, 1);
        Assert.Equal(90, Facing("Turret1"), 1);
        // Abs, because straight down can come out as 180 or -180 from Facing's Atan2.
        Assert.Equal(180, Math.Abs(Facing("Turret2")), 1);
        Run("wait 3");
        Assert.Equal(-6, Position("Tank2").x, 1);
        Assert.Equal(-14, Position("Tank3").y, 1);
        Assert.Equal(-90, Facing("Turret1"), 1);
        Assert.Equal(0, Facing("Turret2"), 1);
        Vector3 tank2 = Position("Tank2"), tank3 = Position("Tank3");
        Run("enter Player Tank2", "enter Player Tank3", "enter Player Turret1", "enter Player Turret2", "wait 3");
        // Exact equality: with the player near, the patrols stop where they are.
        Assert.Equal(tank2.x, Position("Tank2").x);
        Assert.Equal(tank3.y, Position("Tank3").y);
        Assert.Equal(-90, Facing("Turret1"), 1);
        Assert.Equal(0, Facing("Turret2"), 1);
        // Leaving starts each patrol over at its first leg, and its second leg is whole again.
        Run("exit Player Tank2", "exit Player Tank3", "exit Player Turret1", "exit Player Turret2", "wait 5.5");
        // Checked to 0.1, as the tanks again patrol from where they had stopped.
        Assert.Equal(tank2.x - 1.5, Position("Tank2").x, 0.1);
        Assert.Equal(tank3.y - 1.5, Position("Tank3").y, 0.1);
        Assert.Equal(-90, Facing("Turret1"), 1);
        Assert.Equal(0, Facing("Turret2"), 1);

        // The chaser closes to its stop distance of 4, facing the player, and backs off inside it.
        Run("enter Player Tank1", "wait 3");
        Assert.InRange(Position("Tank1").x, 3.95f, 4.05f);
        Assert.Equal(90, Facing("Tank1"), 0);
        // Moving right for 0.3 s at 5 units a second brings the player about 1.5 units closer, and
        // the tank backs off beyond 4.3.
        Run("axis Horizontal 1", "wait 0.3", "axis Horizontal 0", "wait 0.1");
        Assert.True(Position("Tank1").x > 4.3f);
        float backedOff = Position("Tank1").x;
        Run("enter Tank1Back Lava", "axis Horizontal 1", "wait 0.3", "axis Horizontal 0", "wait 0.5");
        // With Tank1Back on lava, the tank holds still although the player came closer.
        Assert.Equal(backedOff, Position("Tank1").x);
    }

    [Fact]
    public void EnemyGunsFireAtTheirPaceWhileThePlayerIsNearOrAfterAHit()
    {
        // At 64 frames a second a gun of interval I fires at once, then every 64 I + 1 frames.
        Run(Demo, "wait 6.1");
        foreach (var (enemy, shots) in new[] { ("Turret1", 13), ("Tank1", 4), ("Tank2", 8), ("Tank3", 2) })
        {
            // Under that rule a gun with I = 1 fires at frames 0, 65, 130 and so on; 6.2 s is
            // 396.8 frames, so it would fire 7 times.
            Assert.Equal(shots, Count(Run("enter Player " + enemy, "wait 6.2", "exit Player " + enemy), "sound Shoot"));
            // Once the player leaves, a gun stays silent.
            Assert.Equal(0, Count(Run("wait 6.2"), "sound Shoot"));
        }
        // A hit wakes Turret2 without the player near, and its bullet starts at x = -8.
        Assert.Equal(1, Count(Run([.. Shot, "hit NBullet(Clone) Turret2", "wait 0.1"]), "created NBullet(Clone) at (-8"));
    }

    [Fact]
    public void MissilesHomeAndExplodeAndTheirBlastsLikeABarrelsDestroyWhatIsInside()
    {
        Assert.Contains("created Missle(Clone) at (-8, -7)", Run(Demo, "enter Player Tank3", "wait 6.1"));
        Vector3 start = Position("Missle(Clone)");
        Run("wait 0.3");
        Vector3 now = Position("Missle(Clone)");
        // In 0.3 s the missile gains more than 3 units on the player at the origin.
        Assert.True(Vector2.Distance(now, Vector2.zero) < Vector2.Distance(start, Vector2.zero) - 3);
        // Its nose (up) turns from straight up toward the player, down and to the right of it.
        Assert.InRange(Facing("Missle(Clone)"), -180, -10);
        Assert.DoesNotContain("destroyed Missle", Run("wait 4.5"));
        Assert.Contains("destroyed Missle(Clone)", Run("wait 0.15"));

        // A missile that hits something leaves its blast range enabled behind it.
        Assert.Contains("destroyed Missle(Clone)", Run("wait 1.1", "hit Missle(Clone) Tank2"));
        Assert.True(Named("MissleRange").GetComponent<CircleCollider2D>().enabled);
        foreach (string target in new[] { "Tank1Indicator", "Gen1", "Player" })
            Assert.Contains("sound TankExplosion\ncreated Explosion(Clone) at " + Engine.Format(Position(target)) + "\ndestroyed " + target + "\n", Run("enter MissleRange " + target));
        Run("enter MissleRange Tank2");
        // The missile hit Tank2, and its own blast does not destroy it.
        Assert.NotNull(Named("Tank2"));
        Assert.DoesNotContain("destroyed MissleRange", Run("wait 0.4"));
        // The missile's blast range lasts between 0.4 and 0.5 s.
        Assert.Contains("destroyed MissleRange", Run("wait 0.1"));

        // A hit from a tank sets off the barrel at (5, 5).
        Assert.Contains("sound Explosion\ncreated Explosion(Clone) at (5, 5)\ndestroyed Barrel\n", Run("hit Tank2 Barrel"));
        Assert.Contains("destroyed Gen2", Run("enter BarrelRange Gen2"));
        // The barrel's blast range lasts at most 0.55 s.
        Assert.Contains("destroyed BarrelRange", Run("wait 0.55"));
    }

    [Fact]
    public void TheBossIsShieldedWhileAGeneratorStandsAndTheyReturnAfterFifteenSeconds()
    {
        string shielded = Run([Demo, "enter Player Boss", .. Shot, "hit NBullet(Clone) Boss", "wait 3.1"]);
        // With the generators standing, a hit shows the boss bar but the HP stays at 100/100.
        Assert.Contains("shown BossHP\ntext BossHPText: 100/100\n", shielded);
        Assert.Equal("100/100", Text("BossHPText"));
        Assert.Equal(2, Count(shielded, "created Missle(Clone)"));
        // The boss has moved and turned toward the player during the 3.1 s.
        Assert.True(Position("Boss").x < 19);
        Assert.Equal(135, Facing("Boss"), 0);

        string down = Run("hit Player Barrel", "enter BarrelRange Gen1", "enter BarrelRange Gen2", "enter BarrelRange Gen3", "enter BarrelRange Gen4", "wait 0.05");
        Assert.Contains("shown GenText", down);
        Vector3 frozen = Position("Boss");
        string hurt = Run([.. Shot, "hit NBullet(Clone) Boss", "wait 2.1"]);
        // With the shield down a normal hit takes 50, and the bar fills 50 / 100 = 0.5.
        Assert.Contains("sound Hurt\ntext BossHPText: 50/100\n", hurt);
        Assert.Equal(0.5f, Fill("BossHPBar"));
        Assert.Equal(0, Count(hurt, "created Missle"));
        // Exact equality: without generators the boss neither moves nor fires missiles.
        Assert.Equal(frozen.x, Position("Boss").x);

        // The generators fell 3.1 s before this point (0.05 + 0.9 + 0.05 + 2.1), so this wait ends
        // at 14.9 s and none has returned yet.
        Assert.DoesNotContain("created Gen", Run("wait 11.8"));
        // This wait passes 15 s, at 15.1 s, so all four generators come back together and the
        // warning hides.
        string back = Run("wait 0.2");
        Assert.Equal(4, Count(back, "created Gen(Clone)"));
        Assert.Contains("hidden GenText", back);

        // A missile is let hit the lava so that its blast takes each of the four returned
        // generators, one for every time the name is given.
        Run("wait 2", "hit Missle(Clone) Lava", "enter MissleRange Gen(Clone)", "enter MissleRange Gen(Clone)", "enter MissleRange Gen(Clone)",
            "enter MissleRange Gen(Clone)", "wait 0.05");
        frozen = Position("Boss");
        string won = Run([.. Shot, "hit NBullet(Clone) Boss", "wait 0.1"]);
        // One explosion, placed where the boss stood.
        Assert.Equal(1, Count(won, "created Explosion(Clone) at " + Engine.Format(frozen)));
        Assert.Contains("destroyed Boss\n", won);
        Assert.Contains("shown WinMenu", won);
    }
}
