/*
 * Each test starts a level through Play.Level and drives it with text commands sent to Player.Do:
 * axis, press, down/up, wait and pref. Player.Do returns the records the game emits while the
 * command runs, such as "sound: …", "speak: …", "text path: value" and "shown path". The asserts
 * then read those records, the UI labels, PlayerPrefs and the game's singletons. An axis or a held
 * button stays set until a later command resets it, so most tests set an input, wait, and then set
 * it back to 0. The helpers at the top pick the active copy of a scene object, read labels and
 * icons, and gather records in small steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    // The scene holds one object of a name per level; this is the one in play.
    static GameObject Live(string name) => Engine.Objects.First(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// The label reads "loaded/carried". For example, "26/90" means 26 rounds in the magazine and
    /// 90 carried.
    /// </summary>
    static string Ammo => Play.Text("WeaponText");

    /// <summary>
    /// Returns the sprite name on the object's Image. The zoom and run buttons swap sprites when
    /// toggled, so the tests check the icon through this.
    /// </summary>
    static string Sprite(string name) => Play.Find(name).GetComponent<Image>().sprite.name;

    // The weapon icon (and model) shown: the active child of that holder.
    static string Shown(string holder) => Play.Find(holder).transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.name != "AimIK" && t.name != "IdleIK").name;

    /// <summary>
    /// Matches by prefix, so every "sound: Colt_Shot…" record counts whatever follows the name.
    /// </summary>
    static int Count(List<string> seen, string record) => seen.Count(l => l.StartsWith(record));

    // Waits in steps of 0.1 s and keeps every change on the way (one long wait tells only where things ended).
    static List<string> Hold(Player player, float seconds)
    {
        // The list is filled in order, so the tests can compare IndexOf positions to check which
        // event came first.
        var seen = new List<string>();
        // Rounds instead of truncating, because seconds * 10 can land just under a whole number in
        // floats. For example, 1.2 must give 12 waits, 0.4 gives 4, and 10 gives 100.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 10); i++) seen.AddRange(player.Do("wait 0.1"));
        return seen;
    }

    [Fact]
    public void TutorialStepsAreTypedSpokenHintedAndCompleteTheLevel()
    {
        // The level loads, then its opening cutscene is skipped before any input is given.
        var player = Play.Level(1);
        Play.SkipCutscene(player);
        // What the player does, the next step's delay (real seconds), its line and its hint.
        var steps = new (string input, float delay, string line, string hint)[]
        {
            ("", 0, "Move the joystick to walk.", "JoystickHint"),
            ("axis Vertical 1;wait 0.2;axis Vertical 0", 1, "Drag your finger on the screen to look around.", "PointingHand"),
            ("axis Mouse X 0.5;wait 0.2;axis Mouse X 0", 1, "Move the joystick and drag your finger to walk and look.", "JoystickHint"),
            ("axis Vertical 1;axis Mouse X 0.5;wait 0.2;axis Vertical 0;axis Mouse X 0", 1, "Aim at the target and press the fire button to shoot.", "FireButton"),
            ("down FireButton;up FireButton", 1, "Press the two gun button to hold both guns, then fire.", "TwoGunButton"),
            ("press ButtonController.SecondGunButton", 1, "Aim at the target and press the fire button to shoot.", "FireButton"),
            ("down FireButton;up FireButton", 1, "Press the jump button to jump.", "JumpButton"),
            ("press ButtonController.JumpButton", 3, "Press the get up button to stand up.", "GetUpButton"),
            ("press ButtonController.GetUpButton", 1, "Press the switch button to change your weapon.", "SwitchButton"),
            ("press ButtonController.NextButton", 1, "Press the dog button to send your dog to attack.", "DogAttackButton"),
            ("press DogSigth.DogAttack", 9, "Press the slow motion button to slow down time.", "TimeButton"),
            // Slow motion from here on: the 1 s delays and the typing take 1 / 0.3 as long.
            ("press ButtonController.TimeButton", 3.4f, "Press the run button to run.", "RunButton"),
            ("press ButtonController.RunButton", 3.4f, "Press the zoom button to aim closer.", "ZoomButton"),
        };
        foreach (var (input, delay, line, hint) in steps)
        {
            // RemoveEmptyEntries makes the first step's "" run nothing, so that step only waits
            // for the opening line.
            foreach (var l in input.Split(";", StringSplitOptions.RemoveEmptyEntries)) player.Do(l);
            // Spoken at once and typed one character every 2 frames (0.05 s delay at 30 frames a second).
            player.Do(FormattableString.Invariant($"wait {delay + 0.2f / Time.timeScale}"));
            // Last throws if no "speak: " record exists. It checks that the most recent spoken
            // line is this step's.
            Assert.Equal("speak: " + line, Engine.Records.Last(r => r.StartsWith("speak: ")));
            string typed = Play.Text("TutorialText");
            // The typed text must be a strict prefix here, which shows typing is still under way.
            // The partial text is passed as the failure message.
            Assert.True(typed.Length < line.Length && line.StartsWith(typed), typed);
            // The wait is 15 characters a second, scaled by timeScale. "Move the joystick to
            // walk." has 26 characters, so the wait is about 1.73 s, and about 5.8 s in slow
            // motion.
            player.Do(FormattableString.Invariant($"wait {line.Length / 15f / Time.timeScale}"));
            Assert.Equal(line, Play.Text("TutorialText"));
            // The hint must be shown and its Animator enabled.
            Assert.True(Play.Shown(hint) && Play.Find(hint).GetComponent<Animator>().enabled, hint);
        }
        // The panel must still be hidden after all thirteen steps, so it is the zoom press that
        // finishes the level.
        Assert.False(Play.Shown("LevelCompletePanel"));
        player.Do("press ButtonController.ZoomButton");
        // The panel's "shown" record must appear within the 14 s that follow the press.
        Assert.Contains("shown Canvas/LevelCompletePanel", player.Do("wait 14"));
        // Completing level 1 stores 1 under "Level1Completed".
        Assert.Equal(1, PlayerPrefs.GetInt("Level1Completed"));
    }

    [Fact]
    public void PlayerWalksAndRunsTheRigFollowsAndTurnsWithDragScaledByAim()
    {
        // Level 1 puts the player facing the tutorial's target, so Vertical -1 moves toward -z.
        var player = Play.Level(1);
        Play.SkipCutscene(player);
        var body = PlayerControl.Instance.transform;
        var rig = FreeCameraLook.Instance.transform;

        // Walking away from the tutorial's target: 0.1 a physics step (50 a second), running 0.2.
        float Walk()
        {
            // Returns how far the player moved toward -z during one second of full backward input.
            var from = body.position;
            player.Do("axis Vertical -1");
            player.Do("wait 1");
            player.Do("axis Vertical 0");
            return from.z - body.position.z;
        }
        // The first walk is at walking speed. The run press in between doubles the speed for the
        // second walk.
        float walked = Walk();
        player.Do("press ButtonController.RunButton");
        float ran = Walk();
        // One second is 50 steps of 0.1, which gives 5. The upper bound leaves room for a few
        // extra steps.
        Assert.InRange(walked, 5f, 5.4f);
        // A run speed of 0.2 against 0.1 doubles the distance, within 0.01.
        Assert.Equal(2 * walked, ran, 0.01f);
        player.Do("wait 2");
        // After 2 s of standing still, the rig must sit 1.5 above the player's position, within
        // 0.05.
        Assert.True(Vector3.Distance(rig.position, body.position + new Vector3(0, 1.5f, 0)) < 0.05f, "the rig follows the player");

        // The same drag turns the rig and the player twice as far with "Aim" at 2.
        float Turn(string aim)
        {
            // Sets the "Aim" pref to "1.0" or "2.0" before the drag.
            player.Do("pref Aim " + aim + ".0");
            float from = rig.eulerAngles.y;
            player.Do("axis Mouse X 1");
            player.Do("wait 0.5");
            player.Do("axis Mouse X 0");
            player.Do("wait 1");
            // DeltaAngle gives the signed shortest difference, between -180 and 180, so a turn
            // that crosses 0/360 is measured correctly.
            return Mathf.DeltaAngle(from, rig.eulerAngles.y);
        }
        float turned = Turn("1");
        // Asking for more than 5° makes sure the drag turned the rig at all before the doubling is
        // compared.
        Assert.True(turned > 5, "turned " + turned);
        Assert.Equal(2 * turned, Turn("2"), 0.1f);
        // The player's yaw must match the rig's yaw after both turns.
        Assert.Equal(rig.eulerAngles.y, body.eulerAngles.y, 0.01f);

        // The tilt stops at 45° up and 75° down.
        var pivot = rig.GetChild(0);
        // Mouse Y held for 2 s is long enough to reach the upper clamp.
        player.Do("axis Mouse Y 5");
        player.Do("wait 2");
        // localEulerAngles.x runs from 0 to 360, so DeltaAngle(0, x) maps 315 to -45. A negative
        // pitch means up.
        Assert.Equal(-45, Mathf.DeltaAngle(0, pivot.localEulerAngles.x), 0.01f);
        player.Do("axis Mouse Y -5");
        // The 3 s wait carries the pitch back through 0 and on to the 75° lower clamp.
        player.Do("wait 3");
        Assert.Equal(75, Mathf.DeltaAngle(0, pivot.localEulerAngles.x), 0.01f);
    }

    [Fact]
    public void AutoTargetTurnsTheRigToFaceTheEnemy()
    {
        // Level 3 starts with its guard 15 ahead, inside the auto-target sight.
        var player = Play.Level(3);
        Play.SkipCutscene(player);
        var guard = Live("Guard");
        var rig = FreeCameraLook.Instance.transform;
        // The auto-target sight holds the active guard.
        Assert.Equal(guard, PlayerAutoTargetSight.Instance.AutoTargetObj);
        var toGuard = guard.transform.position - rig.position;
        // Zeroing y measures the angle flat, so the guard's height against the rig does not count.
        toGuard.y = 0;
        float off = Vector3.Angle(rig.forward, toGuard);
        player.Do("down FireButton");
        player.Do("wait 1");
        // Health below 100 shows that at least one shot landed within the second of firing.
        Assert.True(off < 2 && guard.GetComponent<CharacterStats>().health < 100, "the rig ends " + off + "° off the guard");
    }

    [Fact]
    public void HoldingFireKillsAndCountsTheEnemyThenEmptiesAndReloads()
    {
        // The tutorial's target stands 30 ahead; the secondary pick (Colt: 0.3 s, 20 damage) is in hand.
        var player = Play.Level(1);
        Play.SkipCutscene(player);
        var target = Live("Target").GetComponent<CharacterStats>();
        // The target is listed among the enemies before it dies, so the later removal is a real
        // change.
        Assert.Contains(target.GetComponent<EnemyAI>(), EnemiesManager.Instance.AllEnemies);

        // The first pull fires twice (after raising the gun 0.3 s and after the 0.3 s rate), then one shot every 11
        // frames (the rate counts down on the frames between shots).
        player.Do("down FireButton");
        // 1.2 s is 12 steps of 0.1, with the button still held.
        var seen = Hold(player, 1.2f);
        Assert.Equal(4, Count(seen, "sound: Colt_Shot"));
        // Four shots from a 30-round magazine leave 26, and the 90 carried are untouched.
        Assert.Equal("26/90", Ammo);
        // Four hits of 20 leave 20, which means the target started at 100.
        Assert.Equal(20, target.health);
        seen = Hold(player, 0.4f);
        Assert.Equal("25/90", Ammo);
        // The fifth hit, in the next 0.4 s, brings health to 0 or below.
        Assert.True(target.health <= 0);
        // The enemies-left counter drops to 5 on the kill.
        Assert.Contains("text Canvas/Controls/EnemiesLeft/Count: 5", seen);
        Assert.DoesNotContain(target.GetComponent<EnemyAI>(), EnemiesManager.Instance.AllEnemies);

        // The pull after the last round clicks, the next one loads a magazine from the 90 carried.
        seen = Hold(player, 10);
        // IndexOf returns -1 for a missing record. The check that empty is at least 0 makes sure
        // the "0/90" label appeared at all.
        int empty = seen.IndexOf("text Canvas/Controls/WeaponText: 0/90"), click = seen.IndexOf("sound: empty_gun");
        // The order must be: magazine at 0/90, then the empty click, then the reload to 30/60,
        // which moves 30 of the 90. A missing reload record gives -1 and fails the chain.
        Assert.True(0 <= empty && empty < click && click < seen.IndexOf("text Canvas/Controls/WeaponText: 30/60"));
    }

    [Fact]
    public void BozokaFiresRocketsThenOffersTheWatchAdButtonWhenNothingIsCarried()
    {
        // Primary pick 8 maps to the Bozoka, as the weapon-mapping theory below shows.
        var player = Play.Level(3, primary: 8);
        Play.SkipCutscene(player);
        Assert.Equal("1/1", Ammo);
        // With the guard gone from sight the camera is tilted up: the rocket leaves facing where it looks.
        Live("Guard").transform.position += new Vector3(0, 0, 100);
        // Mouse Y held up for 2 s pitches the camera to its upper clamp before firing.
        player.Do("axis Mouse Y 5");
        player.Do("wait 2");
        player.Do("axis Mouse Y 0");
        player.Do("down FireButton");
        var seen = Hold(player, 1);
        Assert.Contains("text Canvas/Controls/WeaponText: 0/1", seen);
        Assert.Contains(seen, l => l.StartsWith("sound: Bozoka_Shot"));
        // Assert.Single fails on zero or several rockets and returns the one clone.
        var rocket = Assert.Single(Engine.Objects, g => g.name == "RocketProjectile(Clone)");
        // Both forward vectors are unit length, so a dot product above 0.95 means they are within
        // about 18°.
        Assert.True(Vector3.Dot(rocket.transform.forward, Camera.main.transform.forward) > 0.95f);
        // The object named "Rocket" is hidden once its round has been fired.
        Assert.False(Play.Shown("Rocket"));
        // One pull clicks, the next loads the carried rocket, which goes; with nothing carried the watch-ad button shows.
        seen = Hold(player, 8);
        int click = seen.IndexOf("sound: empty_gun"), reload = seen.IndexOf("text Canvas/Controls/WeaponText: 1/0");
        // The order must be: the click on an empty weapon, the reload of the carried rocket (1/0),
        // and then that rocket firing (0/0).
        Assert.True(0 <= click && click < reload && reload < seen.IndexOf("text Canvas/Controls/WeaponText: 0/0"));
        // Counting the clones shows the second rocket was spawned and the first one still exists.
        Assert.Equal(2, Engine.Objects.Count(g => g.name == "RocketProjectile(Clone)"));
        Assert.True(Play.Shown("WatchAdButton"));

        // Watching asks the ad stand-ins (never ready, so AdMob's interstitial) and refills all the same.
        var watched = player.Do("press ButtonController.WatchAddButton");
        // The press produces an AdMob interstitial record.
        Assert.Contains("ad: AdMob ShowInterstitialAd", watched);
        // The weapon is refilled to "1/1" in the same press.
        Assert.Contains("text Canvas/Controls/WeaponText: 1/1", watched);
        // The watch-ad button is hidden again after the refill.
        Assert.False(Play.Shown("WatchAdButton"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AHeadshotKillsTheSentryWithItsBannerAndFleshHitsWearHimDown(bool body)
    {
        var player = Play.Level(1);
        Play.SkipCutscene(player);
        var sentry = Live("Sentry").GetComponent<CharacterStats>();
        // Held by the dog's sight as an enemy it sees. The camera tilted fully up puts the crosshair on the head of
        // the sentry on the tower ahead, or, with him raised by 1, on his body (tagged Flesh).
        DogSigth.trackingTargets.Add(sentry);
        if (body)
            sentry.transform.position += Vector3.up;
        player.Do("axis Mouse Y 5");
        player.Do("wait 2");
        player.Do("axis Mouse Y 0");
        player.Do("down FireButton");
        // The first 0.4 s of fire is collected for the headshot records.
        var seen = player.Do("wait 0.4");
        player.Do("up FireButton");
        if (body)
        {
            // Hits that leave him alive keep him the dog's; the killing one takes him off its list.
            Assert.InRange(sentry.health, 1f, 99f);
            Assert.Contains(sentry, DogSigth.trackingTargets);
            player.Do("down FireButton");
            // Three more seconds of fire are enough to finish him on body hits.
            player.Do("wait 3");
            player.Do("up FireButton");
            Assert.True(sentry.health <= 0);
            Assert.DoesNotContain(sentry, DogSigth.trackingTargets);
            return;
        }
        // A headshot sets the banner label to "HEADSHOT".
        Assert.Contains("text Canvas/Controls/HeadShot: HEADSHOT", seen);
        Assert.Contains(seen, l => l.StartsWith("sound: HeadShoot"));
        // Health is exactly 0, which means one headshot took all of it.
        Assert.Equal(0, sentry.health);
        Assert.DoesNotContain(sentry, DogSigth.trackingTargets);
        player.Do("wait 2");
        // The banner is hidden again within 2 s.
        Assert.False(Play.Shown("HeadShot"));
    }

    [Theory]
    [InlineData(1, 1, "Ak47", "Colt")]
    [InlineData(2, 2, "AR15", "Berreta")]
    [InlineData(3, 3, "Mp5", "DesertEagle")]
    [InlineData(4, 4, "G36", "FiveSen")]
    [InlineData(5, 5, "FNScar", "Sig")]
    [InlineData(6, 6, "M3", "M92")]
    [InlineData(7, 7, "RPK", "Skorpion")]
    [InlineData(8, 8, "Bozoka", "UZI")]
    [InlineData(0, 5, "Sig", "Sig")]
    public void SavedPicksMapToWeaponsAndLevelOneFallsBackToTheFirstSlot(int primary, int secondary, string primaryId, string secondaryId)
    {
        // An unmapped primary (0) repeats the secondary; level 1 asks for slot 6, which falls back to slot 0.
        Play.Level(1, primary, secondary).Do("wait 0.1");
        // The secondary is listed first and the primary second. The last row shows pick 0 giving
        // "Sig" twice.
        Assert.Equal(new[] { secondaryId, primaryId }, WeaponManager.Instance.AvailableWeapons.Select(w => w.weaponID));
        // The weapon at index 0, the secondary, is the one in hand.
        Assert.Equal(0, WeaponManager.Instance.WeaponIndex);
        // The icon holder's active child matches the secondary in hand.
        Assert.Equal(secondaryId, Shown("WeaponIcon"));
    }

    [Fact]
    public void SavedPicksSwitchingPickupAndRefill()
    {
        // Picks 8 and 4 give the Bozoka and the FiveSen. On level 2 the Bozoka starts in hand.
        var player = Play.Level(2, primary: 8, secondary: 4);
        Play.SkipCutscene(player);
        var anim = AnimationControl.Instance.anim;
        Assert.Equal("Bozoka", Shown("WeaponIcon"));
        Assert.Equal("Bozoka", Shown("Weapons"));
        // The rifle locomotion flag is set while the Bozoka is in hand.
        Assert.True(anim.GetBool("RifleLocomotion"));
        player.Do("down FireButton");
        player.Do("wait 1");
        player.Do("up FireButton");
        // One rocket fired leaves "0/1".
        Assert.Equal("0/1", Ammo);

        player.Do("press ButtonController.NextButton");
        player.Do("wait 1");
        // NextButton switches to the pistol, and after 1 s both the icon and the model show it.
        Assert.Equal("FiveSen", Shown("WeaponIcon"));
        Assert.Equal("FiveSen", Shown("Weapons"));
        Assert.True(anim.GetBool("PistolLocomotion") && !anim.GetBool("RifleLocomotion"));
        // The FiveSen keeps a full magazine of 30 with 90 carried.
        Assert.Equal("30/90", Ammo);
        player.Do("press ButtonController.NextButton");
        player.Do("wait 1");
        // With two weapons, a second NextButton press wraps back to the Bozoka.
        Assert.Equal("Bozoka", Shown("WeaponIcon"));

        // The pistol lying 4 to the left is added and taken in hand.
        player.Do("axis Horizontal -1");
        // 0.8 s of walking left reaches the pistol 4 away, and the pickup sound is recorded.
        var seen = player.Do("wait 0.8");
        player.Do("axis Horizontal 0");
        Assert.Contains(seen, l => l.StartsWith("sound: AmmoPickup"));
        // The picked-up Berreta is appended after the two saved picks.
        Assert.Equal(new[] { "FiveSen", "Bozoka", "Berreta" }, WeaponManager.Instance.AvailableWeapons.Select(w => w.weaponID));
        player.Do("wait 1");
        Assert.Equal("Berreta", Shown("WeaponIcon"));

        player.Do("press ButtonController.AmmoPickup");
        // AmmoPickup refills every weapon: 30/90 for each pistol and 1/1 for the Bozoka.
        Assert.Equal(new[] { "30/90", "1/1", "30/90" }, WeaponManager.Instance.AvailableWeapons.Select(w => w.weaponStats.curBullets + "/" + w.carryingAmmo));
        // The rocket object is shown again once the Bozoka is reloaded.
        Assert.True(Play.Find("Rocket").activeSelf);
    }

    [Theory]
    [InlineData(false, 0, 90, "30/60")]
    [InlineData(false, 0, 12, "12/0")]
    [InlineData(false, 0, 0, "0/0")]
    [InlineData(true, 10, 50, "30/30")]
    [InlineData(true, 10, 15, "25/0")]
    [InlineData(true, 10, 0, "10/0")]
    public void ReloadLoadsWhatIsCarriedOrOffersTheWatchAdButton(bool button, int loaded, int carried, string after)
    {
        // Auto: the empty pull clicks, the next loads. Button: tops up the magazine (30) from what is carried.
        var player = Play.Level(2);
        Play.SkipCutscene(player);
        var weapon = WeaponManager.Instance.ReturnCurrentWeapon();
        weapon.weaponStats.curBullets = loaded;
        weapon.carryingAmmo = carried;
        // The label is refreshed so that Ammo reflects the counts set directly on the weapon.
        WeaponManager.Instance.UpdateCanvasBullets();
        player.Do("wait 1");
        if (button)
            player.Do("press HandleShooting.ReloadButton");
        else
        {
            player.Do("down FireButton");
            player.Do("wait 0.5");
            player.Do("up FireButton");
        }
        Assert.Equal(after, Ammo);
        Assert.Equal(after, weapon.weaponStats.curBullets + "/" + weapon.carryingAmmo);
        // The expectation follows the carried count set before the reload, so the 12 row ends
        // "12/0" without the button.
        Assert.Equal(carried == 0, Play.Shown("WatchAdButton"));
    }

    [Fact]
    public void TimeButtonSpendsAChargeAndSlowsEverythingUntilPressedAgain()
    {
        var player = Play.Level(2);
        Play.SkipCutscene(player);
        var bloom = Camera.main.GetComponent<CameraFilterPack_Blur_Bloom>();
        var seen = player.Do("press ButtonController.TimeButton");
        // One press spends a charge and leaves 1 on the label.
        Assert.Contains("text Canvas/Controls/TimeButton/Charges: 1", seen);
        Assert.Contains("sound: SlowStart", seen);
        // Time, the animator and every AudioSource pitch are all set to 0.3.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(0.3f, AnimationControl.Instance.anim.speed);
        Assert.True(bloom.enabled);
        // Assert.All also passes if there are no AudioSources.
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(0.3f, s.pitch));

        seen = player.Do("press ButtonController.TimeButton");
        Assert.Contains("sound: SlowEnd", seen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AnimationControl.Instance.anim.speed);
        Assert.False(bloom.enabled);
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(1f, s.pitch));
        // Ending slow motion spends nothing, so 1 charge is left.
        Assert.Equal("1", Play.Text("Charges"));
    }

    [Fact]
    public void WithNoChargeLeftSlowMotionCannotStartButCanStillEnd()
    {
        var player = Play.Level(2);
        Play.SkipCutscene(player);
        player.Do("press ButtonController.TimeButton");
        player.Do("press ButtonController.TimeButton");
        player.Do("press ButtonController.TimeButton");
        // Start, end, start: two charges spent, which leaves "0" and slow motion on.
        Assert.Equal("0", Play.Text("Charges"));
        Assert.Equal(0.3f, Time.timeScale);
        player.Do("press ButtonController.TimeButton");
        Assert.Equal(1f, Time.timeScale);
        // With no charge left this press starts nothing, while the previous press still ended slow
        // motion.
        player.Do("press ButtonController.TimeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("0", Play.Text("Charges"));
    }

    [Fact]
    public void JumpDivesAndLiesUntilGetUpZoomAndRunToggle()
    {
        var player = Play.Level(2);
        Play.SkipCutscene(player);
        var model = PlayerControl.Instance.transform.GetChild(0);
        player.Do("press ButtonController.JumpButton");
        Assert.False(Play.Shown("JumpButton"));
        // The jump press hides the jump button and starts the "Dive" state at once.
        Assert.Equal("Dive", AnimationControl.Instance.anim.CurrentState);
        player.Do("wait 1.5");
        Assert.True(StateManager.Instance.layingdown);
        Assert.True(Play.Shown("GetUpButton"));
        // After 1.5 s the player is lying down, with the model lowered to 0.115 and the get-up
        // button shown.
        Assert.Equal(0.115f, model.localPosition.y);
        player.Do("press ButtonController.GetUpButton");
        Assert.False(Play.Shown("GetUpButton"));
        player.Do("wait 2");
        Assert.True(Play.Shown("JumpButton"));
        Assert.False(StateManager.Instance.layingdown);
        // Two seconds after the get-up press, the model is back at 0 and the jump button is shown
        // again.
        Assert.Equal(0f, model.localPosition.y);

        var pivot = Camera.main.transform.parent;
        player.Do("press ButtonController.ZoomButton");
        // Zooming moves the camera's pivot to x 0.24 and shows the "ZoomOut" sprite. A second
        // press restores 0.05 and "ZoomIn".
        Assert.Equal(0.24f, pivot.localPosition.x);
        Assert.Equal("ZoomOut", Sprite("ZoomButton"));
        player.Do("press ButtonController.ZoomButton");
        Assert.Equal(0.05f, pivot.localPosition.x);
        Assert.Equal("ZoomIn", Sprite("ZoomButton"));

        player.Do("press ButtonController.RunButton");
        // While running, the button shows "Walk" and the speed is 0.2. The next press restores
        // "Run" and 0.1.
        Assert.Equal("Walk", Sprite("RunButton"));
        Assert.Equal(0.2f, PlayerControl.Instance.speed);
        player.Do("press ButtonController.RunButton");
        Assert.Equal("Run", Sprite("RunButton"));
        Assert.Equal(0.1f, PlayerControl.Instance.speed);
    }
}
