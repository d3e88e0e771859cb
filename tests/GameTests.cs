/*
 * Drives the GamePlay scene through the stub engine, with xUnit checking the scripts' behaviour
 * from outside. Each test loads the scene and advances simulated time, either with Engine.Run for
 * a span of seconds or Engine.Frame for one frame. It feeds input through gyro tilt, touches, held
 * keys and axes, then asserts on counts, positions, ammunition and animation states. Time and
 * input accumulate within a test, so each Run continues from where the last one stopped. The
 * helpers find weapons by name on the WeaponManager, count Instantiate copies by the "(Clone)"
 * suffix the stub adds, and read the last state passed to Animator.Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    static WeaponManager Manager => Find<WeaponManager>();
    static WeaponScript Gun(string name) => Manager.weapons.First(w => w.weaponName == name);
    /// <summary>
    /// Instantiate names each copy after its source plus "(Clone)", so this counts first-generation
    /// copies only; a copy of a copy would end in "(Clone)(Clone)" and not be counted.
    /// </summary>
    static int Clones(string name) => Engine.objects.Count(o => o.name == name + "(Clone)");
    /// <summary>
    /// The stub Animator only records the name last passed to Play, so this is the most recent
    /// state the weapon asked for.
    /// </summary>
    static string Look(string name) => Gun(name).GetComponent<Animator>().state;

    [Fact]
    public void ZombiesSpawnAtOnceThenEachDelayUpToSix()
    {
        Load("GamePlay");
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        // The window from 4.9 s to 5.1 s pins the second spawn to about five seconds, and the
        // extra minute shows the count stops at six.
        Engine.Run(4.9f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Engine.Run(0.2f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Engine.Run(60);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void PickupsAppearAfterTwentySecondsForTenEachInTurnSpinning()
    {
        Load("GamePlay");
        Engine.Run(19.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Weapon"));
        Engine.Run(0.2f);
        GameObject first = GameObject.FindWithTag("Weapon");
        Assert.Equal("MachineGun", first.name);
        float turn = first.transform.eulerAngles.y;
        Engine.Frame();
        // One frame must add 2 degrees of yaw, checked to two decimal places, so the spin is per
        // frame and not scaled by time.
        Assert.Equal(turn + 2, first.transform.eulerAngles.y, 2);
        Engine.Run(10);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Weapon"));
        // The clock stands at 30.1 s here; sampling at 70.1 s and then every 45 s expects the
        // pickups in turn, wrapping from Knife back to MachineGun.
        string[] seen = Enumerable.Range(0, 4).Select(i => { Engine.Run(i == 0 ? 40 : 45); return GameObject.FindWithTag("Weapon").name; }).ToArray();
        Assert.Equal(new[] { "GrenadeLauncher", "ShotGun", "Knife", "MachineGun" }, seen);
    }

    [Fact]
    public void LookingAtAnEnemyFiresAndAtAPickupSwitchesOnce()
    {
        Load("GamePlay");
        Assert.Equal("takeIn", Look("MachineGun"));
        Engine.Run(1);
        Assert.InRange(Gun("MachineGun").machineGun.bulletsLeft, 18, 22);
        Assert.Equal("Fire", Look("MachineGun"));
        // Activates the spawner's third pickup, which the assertions below expect to select the
        // shotgun once the view turns 45 degrees towards it.
        Find<GunSpawner>().weapons[2].SetActive(true);
        Engine.Tilt(0, 45);
        Engine.Run(0.5f);
        Assert.Same(Gun("ShotGun"), Manager.SelectedWeapon);
        Assert.False(Gun("MachineGun").gameObject.active);
        Assert.Equal("takeOut", Look("MachineGun"));
        Assert.Equal("takeIn", Look("ShotGun"));
        Assert.False(Gun("MachineGun").canFire);
        // An unknown name must leave the current selection as it is.
        Manager.SwitchWeapon("Nothing");
        Assert.Same(Gun("ShotGun"), Manager.SelectedWeapon);
        Gun("ShotGun").ShotGun.fireRate = 0.1f;
        Engine.Tilt(0, 0);
        int pellets = Clones("Bullet");
        Engine.Run(1.1f);
        // Pellets are counted as Bullet clones, so over 1.1 s at a 0.1 s rate the shotgun must
        // spend three shells and add 15 clones.
        Assert.Equal(37, Gun("ShotGun").ShotGun.bulletsLeft);
        Assert.Equal(pellets + 15, Clones("Bullet"));
        // Debug.LogError writes with an "error: " prefix, so this catches any logged error, such
        // as a required SendMessage that found no receiver.
        Assert.False(Logged("error"));
    }

    [Fact]
    public void MachineGunFiresAtItsRateReloadsAndKicksTheCamera()
    {
        Load("GamePlay");
        WeaponScript gun = Gun("MachineGun");
        Engine.Frame();
        Assert.True(gun.machineGun.muzzleFlash.active && gun.machineGun.pointLight.enabled);
        Engine.Frame();
        // A negative x part of the camera's local rotation means it has pitched up from the
        // recoil.
        Assert.True(Camera.main.transform.localRotation.x < 0);
        Engine.Run(2.1f);
        Assert.Equal(0, gun.machineGun.bulletsLeft);
        Assert.True(gun.noBullets);
        Engine.Tilt(0, 90);
        // Turning 90 degrees away from the enemy stops the firing, and the two seconds let the
        // empty gun reload by itself.
        Engine.Run(2);
        // One reload must refill the magazine to 40 and leave 14 clips.
        Assert.Equal((40, 14), (gun.machineGun.bulletsLeft, gun.machineGun.clips));
        Assert.Contains("MachineGun_reloadSound", Engine.played);
        // All 40 rounds of the first magazine must have left as bullet clones, and the muzzle
        // flash, light and camera kick must be reset afterwards.
        Assert.Equal(40, Clones("Bullet"));
        Assert.False(gun.machineGun.muzzleFlash.active || gun.machineGun.pointLight.enabled);
        Assert.True(Mathf.Abs(Camera.main.transform.localRotation.x) < 1e-4f);
    }

    [Fact]
    public void CatchUpLoopStartsTwoShotsInATenthOfASecondFrame()
    {
        Load("GamePlay");
        Engine.Frame();
        int left = Gun("MachineGun").machineGun.bulletsLeft;
        Time.timeScale = 3;
        Engine.Run(5 * Engine.FrameTime);
        // With time tripled, five frames must spend about ten rounds, so each frame must start
        // about two shots and not stop at one.
        Assert.InRange(left - Gun("MachineGun").machineGun.bulletsLeft, 9, 11);
    }

    [Fact]
    public void ReloadSpendsOneClipOfTheSelectedGun()
    {
        Load("GamePlay");
        WeaponScript gun = Gun("MachineGun");
        Engine.Tilt(0, 90);
        Engine.Run(0.2f);
        gun.machineGun.bulletsLeft = 30;
        // Finger 5 stays down elsewhere so that the tap with finger 1 shows the reload button
        // works alongside another touch.
        Engine.Touch(5, TouchPhase.Began, 300, 500);
        Engine.Touch(1, TouchPhase.Began, 90, 320);
        Engine.Touch(1, TouchPhase.Ended, 90, 320);
        Assert.True(gun.isReload);
        Assert.Equal("Reloading", Look("MachineGun"));
        Engine.Run(1.1f);
        Assert.Equal((40, 14), (gun.machineGun.bulletsLeft, gun.machineGun.clips));
        Manager.SwitchWeapon("ShotGun");
        Engine.Frame();
        WeaponScript shotgun = Gun("ShotGun");
        shotgun.ShotGun.bulletsLeft = 30;
        shotgun.ShotGun.clips = 0;
        Engine.Touch(2, TouchPhase.Began, 90, 320);
        // With no clips left the reload button must do nothing, and the keyboard path through "r"
        // and Fire_Btn_Pc must refuse it too.
        Assert.False(shotgun.isReload);
        Engine.Hold("r");
        shotgun.Fire_Btn_Pc();
        Assert.False(shotgun.isReload);
    }

    [Fact]
    public void TouchFireButtonFiresWhileHeldOrTappedAndAimingZooms()
    {
        Load("GamePlay");
        WeaponScript gun = Gun("MachineGun");
        Engine.Tilt(0, 90);
        Engine.Run(0.5f);
        int left = gun.machineGun.bulletsLeft;
        // A touch held near the right edge of the stub's 1280×800 screen acts as the fire button;
        // half a second of holding must spend about ten rounds, and releasing it must stop the
        // fire within one round.
        Engine.Touch(0, TouchPhase.Began, 1100, 100);
        Engine.Run(0.5f);
        Assert.InRange(left - gun.machineGun.bulletsLeft, 9, 11);
        left = gun.machineGun.bulletsLeft;
        Engine.Touch(0, TouchPhase.Ended, 1100, 100);
        Engine.Run(0.5f);
        Assert.InRange(left - gun.machineGun.bulletsLeft, 0, 1);
        Manager.SwitchWeapon("ShotGun");
        Engine.Frame();
        Engine.Touch(5, TouchPhase.Began, 300, 500);
        Engine.Touch(0, TouchPhase.Began, 1100, 100);
        // A single new touch on the fire button must fire the shotgun at once, taking it from 40
        // to 39, even with another finger down.
        Assert.Equal(39, Gun("ShotGun").ShotGun.bulletsLeft);
        Gun("ShotGun").aimed = true;
        Engine.Run(1);
        // Aiming must narrow the field of view from the stub camera's default of 60, here to
        // between 45 and 59 within a second.
        Assert.InRange(Camera.main.fieldOfView, 45, 59);
    }

    [Fact]
    public void GrenadeLauncherShootsAFlyingGrenadeAndKnifeStrikesAfterItsDelay()
    {
        Load("GamePlay");
        Manager.SwitchWeapon("GrenadeLauncher");
        Engine.Frame();
        // Zeroing single_fire lets the next frame fire one grenade, which the ammunition count of
        // 19 confirms.
        Find<AutoScript>().single_fire = 0;
        Engine.Frame();
        Assert.Equal(19, Gun("GrenadeLauncher").grenadeLauncher.ammoCount);
        GameObject grenade = Engine.objects.First(o => o.name == "Grenade(Clone)");
        float z = grenade.transform.position.z;
        Engine.Run(0.5f);
        // The grenade must gain 10 units of z in 0.5 s, that is 20 units a second, checked to one
        // decimal place.
        Assert.Equal(z + 10, grenade.transform.position.z, 1);
        Assert.True(Gun("GrenadeLauncher").isReload);
        Manager.SwitchWeapon("Knife");
        Gun("Knife").knife.delayTime = 0.2f;
        Engine.Frame();
        Find<AutoScript>().single_fire = 0;
        Engine.Frame();
        int before = Clones("Bullet");
        Assert.Equal("Fire", Look("Knife"));
        Engine.Run(0.3f);
        // With its delay set to 0.2 s, the knife strike must produce exactly one bullet clone
        // within 0.3 s and play its fire sound.
        Assert.Equal(before + 1, Clones("Bullet"));
        Assert.Contains("Knife_fireSound", Engine.played);
    }

    [Fact]
    public void PlayerMovesRunsLooksAndTheWeaponSways()
    {
        Load("GamePlay");
        GameObject player = Named("Player");
        Transform sway = Named("WeaponManager").transform;
        Vector3 rest = sway.localPosition;
        Engine.Axis("Vertical", 1);
        Engine.Run(1);
        // One second of full forward axis must cover 4 units, so the walking speed is 4 units a
        // second.
        Assert.Equal(4, player.transform.position.z, 1);
        Assert.NotEqual(rest.y, sway.localPosition.y);
        Assert.InRange(Gun("MachineGun").transform.localPosition.z, -0.5f, 0);
        Engine.Hold("left shift");
        Engine.Run(1);
        Assert.True(Find<FPScontroller>().Running);
        // Running for one second must add 8 more units, from 4 to 12, so the running speed is
        // twice the walking speed.
        Assert.Equal(12, player.transform.position.z, 1);
        Engine.Release("left shift");
        Engine.Axis("Vertical", 0);
        Engine.Run(2);
        // Two idle seconds must return the sway object to its rest height, to three decimal
        // places.
        Assert.Equal(rest.y, sway.localPosition.y, 3);
        Engine.Tilt(-20, 30);
        Engine.Frame();
        // The second tilt value sets the camera yaw, here to 30 degrees, checked to whole degrees.
        Assert.Equal(30, Camera.main.transform.eulerAngles.y, 0);
        Find<GyroLook>().DisableGyro();
        Engine.Axis("Mouse X", 1);
        Engine.Frame();
        // With the gyro off, one frame of Mouse X at 1 must turn the player 5 degrees.
        Assert.Equal(5, player.transform.eulerAngles.y, 1);
        Engine.Axis("Mouse X", 0);
        Engine.Axis("Mouse Y", -1);
        float pitch = Named("LookObject").transform.localRotation.eulerAngles.x;
        Engine.Frame();
        // Mouse Y at -1 must raise the look object's x angle by 5 degrees in one frame, so
        // negative mouse movement tilts the view down.
        Assert.Equal(pitch + 5, Named("LookObject").transform.localRotation.eulerAngles.x, 1);
    }
}
