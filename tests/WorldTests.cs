/*
 * Checks the in-level world of levels 2, 3 and 4 through its visible effects: enemy sight, cover,
 * alerts and pausing by distance; player death and the delayed game over; objectives and level
 * completion; the dog's following and biting; the bomb and fuel-tank blasts; enemy sound cooldowns
 * and volume bands; points of interest; and level start utilities. Helpers pick the active copy of
 * a named object, read health from the bar's fill, step time until a condition holds, and skip the
 * intro cutscene. Tests often place the player or enemies by hand, set static fields or call
 * handler methods with Player.Press, then step time with Do and assert on records, PlayerPrefs and
 * component states.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The level world: enemy AI, death and game over, objectives, the dog, the bomb, sounds, POIs, scene utilities.</summary>
public class WorldTests
{
    // Levels 1 and 2 hold outposts with the same names; only the loaded level's objects are active.
    static GameObject Live(string name) => Engine.Objects.First(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// Goes through Live, so it reads the loaded level's copy when two levels share the name.
    /// </summary>
    static EnemyAI Enemy(string name) => Live(name).GetComponent<EnemyAI>();

    static Transform Me => PlayerControl.Instance.transform;

    /// <summary>
    /// The bar's fill stands for health: 1 is full, 0 is dead, and Image keeps it within 0–1.
    /// </summary>
    static float Health() => Me.GetComponent<PlayerHealth>().HealthBar.fillAmount;

    /// <summary>Lets play run in tenths of a second until done() holds, for at most the given seconds.</summary>
    static bool WaitFor(Player player, System.Func<bool> done, float seconds)
    {
        // done() is checked before each tenth-second step, so no time passes if it already holds;
        // the final call also catches a condition met on the last step. Float sums of 0.1 can give
        // one step more or fewer than seconds × 10.
        for (float t = 0; t < seconds && !done(); t += 0.1f) player.Do("wait 0.1");
        return done();
    }

    /// <summary>
    /// Play starts with controls up and the enemies and dog active.
    /// </summary>
    static Player LevelAfterCutscene(int level)
    {
        var player = Play.Level(level);
        Play.SkipCutscene(player);
        return player;
    }

    // ---- enemy AI

    [Fact]
    public void EnemiesPatrolSpotTheWalkingPlayerTakeCoverAlertAlliesAndShoot()
    {
        var player = LevelAfterCutscene(2);
        var patrol = Enemy("Patrol");
        var guard = Enemy("Guard");
        float x = patrol.transform.position.x;
        // In the first half second the patrol already walks its route toward smaller x.
        player.Do("wait 0.5");
        Assert.Equal(EnemyAI.AIstates.patrol, patrol.aiStates);
        Assert.True(patrol.transform.position.x < x);

        // Two seconds of walking forward bring the player into view; the three seconds after
        // stopping let the enemies react.
        player.Do("axis Vertical 1");
        player.Do("wait 2");
        player.Do("axis Vertical 0");
        player.Do("wait 3");

        var me = Me.GetComponent<CharacterStats>();
        var officer = Enemy("Officer");
        // The officer has picked the player's CharacterStats as target and taken cover.
        Assert.Same(me, officer.target);
        Assert.True(officer.charStats.hasCover);
        // The slot on the far side of the wall from the player.
        Assert.True(Live("Cover").GetComponent<CoverPosition>().BackPositions[0].occupied);
        // The guard has its back to the player: an ally sent it, chasing to where the player stood.
        Assert.Same(me, guard.target);
        // The guard heads for where the player stood, within one unit; health below 1 shows at
        // least one hit landed.
        Assert.True(Vector3.Distance(Me.position, guard.GetComponent<NavMeshAgent>().destination) < 1);
        Assert.True(Health() < 1);
    }

    /// <summary>
    /// Rows: 10 units ahead in the open is seen; the same with a wall between is not; 10 units
    /// behind is not.
    /// </summary>
    [Theory]
    [InlineData(10f, false, true)]
    [InlineData(10f, true, false)]
    [InlineData(-10f, false, false)]
    public void EnemySeesOnlyInFrontWithAClearRay(float ahead, bool wall, bool seen)
    {
        var player = LevelAfterCutscene(3);
        var guard = Enemy("Guard");
        Me.position = guard.transform.position + guard.transform.forward * ahead;
        if (wall)
        {
            // A 4 × 4 × 0.5 box set halfway along the guard's facing stands between guard and
            // player.
            var box = new GameObject("Wall").AddComponent<BoxCollider>();
            box.transform.position = guard.transform.position + guard.transform.forward * ahead / 2;
            box.size = new Vector3(4, 4, 0.5f);
        }
        player.Do("wait 0.3");
        Assert.Equal(seen, guard.target == Me.GetComponent<CharacterStats>());
    }

    [Fact]
    public void FarEnemiesArePausedDeadOnesNotAndNearOnesResume()
    {
        var player = LevelAfterCutscene(2);
        // The blast first kills BombGuard, so a dead enemy can be checked alongside the living
        // guard once the player is moved 100 units off along −x.
        player.Do("press ButtonController.BlastBomb");
        var guard = Enemy("Guard");
        Me.position = new Vector3(-100, 0, 0);
        player.Do("wait 0.2");
        // Within 0.2 s the far living guard loses both Animator and NavMeshAgent, while the dead
        // BombGuard keeps its Animator.
        Assert.False(guard.GetComponent<Animator>().enabled);
        Assert.False(guard.GetComponent<NavMeshAgent>().enabled);
        Assert.True(Enemy("BombGuard").GetComponent<Animator>().enabled);

        // Back at the origin both components are on again within 0.2 s.
        Me.position = Vector3.zero;
        player.Do("wait 0.2");
        Assert.True(guard.GetComponent<Animator>().enabled);
        Assert.True(guard.GetComponent<NavMeshAgent>().enabled);
    }

    // ---- player death and game over

    [Fact]
    public void ShotDownPlayerDiesTheDogDiesTooAndGameOverShows2sLater()
    {
        var player = LevelAfterCutscene(2);
        player.Do("axis Vertical 1");
        player.Do("wait 2");
        player.Do("axis Vertical 0");
        // After walking into view the player stands still; up to 40 s is given for enemy fire to
        // empty the bar.
        Assert.True(WaitFor(player, () => Health() == 0, 40));

        // Death records its sound, puts the player's animator in Dead and plays the dog's Death01
        // clip.
        Assert.Contains("sound: PlayerDie", Engine.Records);
        Assert.Equal("Dead", AnimationControl.Instance.anim.CurrentState);
        Assert.True(DogScript.Instance.GetComponent<Animation>().IsPlaying("Death01"));
        // Not shown 1.8 s after death but shown by 2.1 s, so game over waits about 2 s, plus up to
        // the tenth in which death was found.
        player.Do("wait 1.8");
        Assert.False(Play.Shown("GameOverPanel"));
        Assert.Contains("shown Canvas/GameOverPanel", player.Do("wait 0.3"));
        // Nobody fires at the dead player.
        Assert.DoesNotContain("sound: EnemyFire", player.Do("wait 5").Select(r => r.Split(" (")[0]));
    }

    [Fact]
    public void EnemiesWhoseCoverIsOutOfSightOfThePlayerAttackInTheOpen()
    {
        var player = LevelAfterCutscene(2);
        var cover = Live("Cover").transform.position;
        // Walk in until spotted, then back to 33 units from the cover: beyond the 30 a slot behind it could see.
        player.Do("axis Vertical 1");
        player.Do("wait 2");
        player.Do("axis Vertical 0");
        player.Do("wait 1");
        player.Do("axis Vertical -1");
        // The result is not checked: after at most 10 s backing off the test goes on either way.
        WaitFor(player, () => Vector3.Distance(Me.position, cover) >= 33, 10);
        player.Do("axis Vertical 0");
        player.Do("wait 1");

        // Both Officer and Patrol must be in attack state without cover, and fire must empty the
        // bar within 6 s.
        foreach (var name in new[] { "Officer", "Patrol" })
        {
            Assert.Equal(EnemyAI.AIstates.attack, Enemy(name).aiStates);
            Assert.False(Enemy(name).charStats.hasCover);
        }
        Assert.True(WaitFor(player, () => Health() == 0, 6));
    }

    /// <summary>
    /// Rows: 4 units from the bomb kills during the press (health 0 at once), 7 units leaves full
    /// health; game over shows 2.1 s later only after a death.
    /// </summary>
    [Theory]
    [InlineData(4f, true)]
    [InlineData(7f, false)]
    public void BombKillsThePlayerOnlyWithinFiveUnits(float distance, bool dies)
    {
        var player = LevelAfterCutscene(2);
        Me.position = Live("Bomb").transform.position + new Vector3(distance, 0, 0);
        player.Do("press ButtonController.BlastBomb");
        Assert.Equal(dies ? 0f : 1f, Health());
        player.Do("wait 2.1");
        Assert.Equal(dies, Play.Shown("GameOverPanel"));
    }

    // ---- objectives and level complete

    [Fact]
    public void LastKillShowsTheObjectiveFor2sThenTheLevelCompletes()
    {
        var player = Play.Level(3);
        // Reset after load, so the final 1 can only come from this level's completion.
        PlayerPrefs.SetInt("Level3Completed", 0);
        Play.SkipCutscene(player);
        // Level 3 starts with one counted enemy, so the dog's kill ends the count.
        Assert.Equal("1", Play.Text("Count"));

        player.Do("press DogSigth.DogAttack");
        Assert.True(WaitFor(player, () => Play.Text("Count") == "0", 10));
        // At count 0 the objective panel shows Done and the dog button goes, but the level is not
        // saved yet.
        Assert.True(Play.Shown("ObjectivePanel"));
        Assert.True(Play.Shown("Done"));
        Assert.False(Play.Shown("DogAttackButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level3Completed"));

        // Two seconds later the objective panel gives way to the complete panel, victory sounds
        // and Level3Completed becomes 1.
        var seen = player.Do("wait 2");
        Assert.Contains("hidden Canvas/ObjectivePanel", seen);
        Assert.Contains("shown Canvas/LevelCompletePanel", seen);
        Assert.Contains("sound: Victory", seen);
        Assert.Equal(1, PlayerPrefs.GetInt("Level3Completed"));
    }

    [Fact]
    public void ShootingTheFuelTruckCompletesItsObjectiveThenTheExtractionPointEndsTheLevel()
    {
        var player = LevelAfterCutscene(4);
        PlayerPrefs.SetInt("Level4Completed", 0);
        Assert.False(Live("FuelTruck").transform.Find("Destroyed").gameObject.activeSelf);

        // One second of fire from the starting pose destroys the truck: objective text, explosion
        // and its Destroyed child.
        player.Do("down FireButton");
        var shot = player.Do("wait 1");
        player.Do("up FireButton");
        Assert.Contains("text Canvas/Objectives/TruckDestroyed: Fuel truck destroyed", shot);
        Assert.Contains("sound: Explosion", shot);
        Assert.True(Play.Find("FuelTruck").transform.Find("Destroyed").gameObject.activeSelf);
        // PointsCollection.Object then points at the shown Extraction object, and the level is not
        // complete yet.
        Assert.Same(Play.Find("Extraction"), PointsCollection.Object);
        Assert.True(Play.Shown("Extraction"));
        Assert.False(Play.Shown("LevelCompletePanel"));

        // Two seconds walking backward reach the extraction point; the complete panel and saved
        // flag follow within two more seconds.
        player.Do("axis Vertical -1");
        var reached = player.Do("wait 2");
        player.Do("axis Vertical 0");
        Assert.Contains("text Canvas/Objectives/PointReached: Extraction point reached", reached);
        Assert.Contains("shown Canvas/LevelCompletePanel", player.Do("wait 2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level4Completed"));
    }

    [Theory]
    [InlineData("EnemyCount")]
    [InlineData("EnemyCount1")]
    public void CountAtZeroCompletesTheLevelOnlyOnceEveryObjectiveIsDone(string counter)
    {
        var player = LevelAfterCutscene(2);
        PlayerPrefs.SetInt("Level2Completed", 0);
        // Calls the counter's handler directly: both show the panel with Done, but only EnemyCount
        // turns on a CollisionPoint.
        player.Do("press " + counter + ".ActiveObjectivePanel");
        Assert.True(Play.Shown("ObjectivePanel"));
        Assert.True(Play.Shown("Done"));
        // The officer is still alive: the extraction point shows (EnemyCount's), nothing completes.
        Assert.Equal(counter == "EnemyCount", Engine.Objects.Any(g => g.name == "CollisionPoint" && g.activeInHierarchy));
        // After 2.1 s the panel hides, and nothing completes while OfficerDown and PointReached
        // are inactive.
        player.Do("wait 2.1");
        Assert.False(Play.Shown("ObjectivePanel"));
        Assert.False(Play.Shown("LevelCompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));

        // With both objective markers switched on by hand, LevelCompleteOrNot saves the level
        // between 1.8 and 2.1 s after the call.
        Play.Find("OfficerDown").SetActive(true);
        Play.Find("PointReached").SetActive(true);
        player.Do("press " + counter + ".LevelCompleteOrNot");
        player.Do("wait 1.8");
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));
        player.Do("wait 0.3");
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Completed"));
        Assert.True(Play.Shown("LevelCompletePanel"));
    }

    // ---- dog companion

    [Fact]
    public void DogAttackButtonSendsTheDogToBiteItsTargetWhichDiesAndIsCounted()
    {
        var player = LevelAfterCutscene(2);
        var dog = DogScript.Instance;
        var guard = Live("Guard").GetComponent<CharacterStats>();
        // The guard stands straight ahead, inside the dog's sight and cone.
        Assert.True(Play.Shown("DogAttackButton"));
        Assert.Same(guard.gameObject, DogSigth.Instance.DogTarget);

        // GoGoSound is recorded during the press; a second later the dog runs at AttackRunSpeed.
        Assert.Contains("sound: GoGoSound", player.Do("press DogSigth.DogAttack"));
        player.Do("wait 1");
        Assert.True(dog.GetComponent<Animation>().IsPlaying("Run"));
        Assert.Equal(dog.AttackRunSpeed, dog.GetComponent<NavMeshAgent>().speed);
        // Level 2 counts four enemies, so "3" means this one kill was counted.
        Assert.True(WaitFor(player, () => Play.Text("Count") == "3", 10));

        Assert.Contains("sound: DogBarkSound", Engine.Records);
        Assert.Contains("sound: EnemyDogBiteSound", Engine.Records);
        // The bitten guard ends at health 0 and dead, is dropped from DogSigth.trackingTargets,
        // and the dog leaves attack mode and follows the player again.
        Assert.Equal(0, guard.health);
        Assert.Equal(EnemyAI.AIstates.dead, guard.GetComponent<EnemyAI>().aiStates);
        Assert.DoesNotContain(guard, DogSigth.trackingTargets);
        Assert.False(dog.AttackMode);
        Assert.Same(dog.Player, dog.Target);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ATargetThatStepsAwayOrIsDestroyedDuringTheBiteIsKilledOnlyOnArrivalAndNeverThePlayer(bool destroyed)
    {
        var player = LevelAfterCutscene(2);
        var dog = DogScript.Instance;
        var guard = Live("Guard");
        var count = Play.Text("Count");
        player.Do("press DogSigth.DogAttack");
        // Waits until the bite is scheduled, as IsInvoking("AttackFunc") shows.
        Assert.True(WaitFor(player, () => dog.IsInvoking("AttackFunc"), 10));
        if (destroyed)
        {
            // The dog goes back to the player, who is left unhurt.
            Object.Destroy(guard);
            // With the target destroyed, the dog returns to the player, the player keeps 100
            // health, the count stays unchanged and no error is recorded.
            var seen = player.Do("wait 3");
            Assert.Same(dog.Player, dog.Target);
            Assert.Equal(100f, Me.GetComponent<CharacterStats>().health);
            Assert.Equal(count, Play.Text("Count"));
            Assert.DoesNotContain(seen, r => r.StartsWith("error"));
            return;
        }
        // The bite scheduled at the first arrival is dropped; he dies once the dog has caught up, counted once.
        guard.transform.position += Me.forward * 30;
        // Moved 30 units along the player's facing, the guard is still alive 3 s later, so the
        // scheduled bite did not land; he then dies within 15 s and the count falls by exactly
        // one.
        player.Do("wait 3");
        Assert.True(guard.GetComponent<CharacterStats>().health > 0);
        Assert.True(WaitFor(player, () => guard.GetComponent<CharacterStats>().health <= 0, 15));
        player.Do("wait 3");
        Assert.Equal(int.Parse(count) - 1, int.Parse(Play.Text("Count")));
        Assert.Equal(100f, Me.GetComponent<CharacterStats>().health);
    }

    [Theory]
    [InlineData(10f, true)]
    [InlineData(-10f, false)]
    public void AttackButtonShowsOnlyForATargetInTheDogsCone(float ahead, bool shown)
    {
        var player = LevelAfterCutscene(3);
        var guard = Live("Guard").transform;
        // At 40 units ahead the guard is out of the dog's reach, so the button stays hidden even
        // straight in front.
        guard.position = Me.position + Me.forward * 40;
        player.Do("wait 0.1");
        Assert.False(Play.Shown("DogAttackButton"));
        guard.position = Me.position + Me.forward * ahead;
        player.Do("wait 0.1");
        // Rows: 10 units ahead shows the button, 10 behind does not.
        Assert.Equal(shown, Play.Shown("DogAttackButton"));
    }

    [Theory]
    [InlineData(false, 3f, 3.5f, "Walk")]
    [InlineData(false, 10f, 14f, "Walk")]
    [InlineData(true, 3f, 7f, "Run")]
    [InlineData(true, 10f, 21f, "Run")]
    public void DogFollowsAtWalkOrRunSpeedByDistance(bool run, float behind, float speed, string clip)
    {
        // Rows place the dog 3 or 10 units behind: walking gives 3.5 and 14, running 7 and 21, so
        // running doubles the speed at 3 units but adds half at 10; the clip follows the run
        // button alone.
        var player = LevelAfterCutscene(3);
        if (run) player.Do("press ButtonController.RunButton");
        var dog = DogScript.Instance;
        dog.transform.position = Me.position - Me.forward * behind;
        player.Do("wait 0.1");
        Assert.Equal(speed, dog.GetComponent<NavMeshAgent>().speed);
        Assert.True(dog.GetComponent<Animation>().IsPlaying(clip));
    }

    [Fact]
    public void DogReachingThePlayerFromTheFrontGoesRoundToItsBack()
    {
        var player = LevelAfterCutscene(3);
        var dog = DogScript.Instance;
        // One unit in front of the player sends the dog to PlayerBack within 0.1 s; once there it
        // targets Player again and stays within 2 units of PlayerBack.
        dog.transform.position = Me.position + Me.forward;
        player.Do("wait 0.1");
        Assert.Same(dog.PlayerBack, dog.Target);
        Assert.True(WaitFor(player, () => dog.Target == dog.Player, 5));
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerBack.transform.position) < 2);
    }

    // ---- bomb

    [Fact]
    public void BombKillsEnemiesWithin20WrecksWhatIsCloseAndExplodesAtTheBomb()
    {
        var player = LevelAfterCutscene(2);
        var bomb = Live("Bomb").transform.position;
        // The press's own records hold the new count 3: BombGuard dies while Patrol, farther off,
        // keeps its health.
        var seen = player.Do("press ButtonController.BlastBomb");

        Assert.Equal(EnemyAI.AIstates.dead, Enemy("BombGuard").aiStates);
        Assert.True(Enemy("Patrol").charStats.health > 0);
        Assert.Contains("text Canvas/Controls/EnemiesLeft/Count: 3", seen);
        // Crate and Jeep swap their Model child for Destroyed; the driver loses Animator and
        // Collider.
        foreach (var wreck in new[] { "Crate", "Jeep" })
        {
            Assert.False(Live(wreck).transform.Find("Model").gameObject.activeSelf);
            Assert.True(Live(wreck).transform.Find("Destroyed").gameObject.activeSelf);
        }
        var driver = Live("Driver");
        Assert.False(driver.GetComponent<Animator>().enabled);
        Assert.False(driver.GetComponent<Collider>().enabled);
        // The explosion copy is placed exactly at the bomb, the bomb button hides and the player
        // stays unhurt.
        Assert.Contains(Engine.Objects, g => g.name == "Explosion(Clone)" && g.transform.position == bomb);
        Assert.False(Play.Shown("BombButton"));
        Assert.Equal(1f, Health());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FuelTankAndBombBlastsCountEachVictimOnceAndTheTankCompletes(bool bombFirst)
    {
        // The picks the weapon screen opens on: Bozoka, then the UZI.
        var player = Play.Level(2, 8, 8);
        Play.SkipCutscene(player);
        // In the bombFirst row the bomb goes off before the tank is approached.
        if (bombFirst)
            player.Do("press ButtonController.BlastBomb");
        player.Do("press ButtonController.NextButton");
        // A dive forward brings the tank into reach of a quarter turn.
        player.Do("press ButtonController.JumpButton");
        player.Do("wait 2");
        player.Do("press ButtonController.GetUpButton");
        player.Do("wait 2");
        // Mouse X held at 1 for 1.95 s gives the quarter turn; half a second settles before
        // firing.
        player.Do("axis Mouse X 1");
        player.Do("wait 1.95");
        player.Do("axis Mouse X 0");
        player.Do("wait 0.5");
        player.Do("down FireButton");
        var shot = player.Do("wait 0.5");
        player.Do("up FireButton");
        // Count 1 in the shot's records: of four counted enemies three are gone, in either order
        // of blasts.
        Assert.Contains("sound: Explosion", shot);
        // Of the four, the bomb's guard and the tank's two are counted once each, whichever blast came first.
        Assert.Contains("text Canvas/Controls/EnemiesLeft/Count: 1", shot);

        // The tank's blast completes the level within 3 s.
        Assert.Contains("shown Canvas/LevelCompletePanel", player.Do("wait 3"));
        if (bombFirst)
            return;

        // Enemies the tank killed lie within the bomb's reach: their minimap markers are already gone.
        var bomb = player.Do("press ButtonController.BlastBomb");
        // A later bomb raises no error over victims already dead, records three explosions, wrecks
        // the jeep and leaves the count at "1".
        Assert.DoesNotContain(shot.Concat(bomb), r => r.StartsWith("error"));
        Assert.Equal(3, bomb.Count(r => r == "sound: Explosion"));
        Assert.True(Live("Jeep").transform.Find("Destroyed").gameObject.activeSelf);
        Assert.Equal("1", Play.Text("Count"));
    }

    // ---- sound effects

    static readonly string[] EnemyCalls = { "GetDown", "GoThere", "CircleParameter", "OpenFire", "EnemyFire" };

    [Fact]
    public void EnemyCallsAreSpacedByTheCooldownAndDeathsPlayAt06()
    {
        var player = LevelAfterCutscene(2);
        player.Do("axis Vertical 1");
        player.Do("wait 2");
        player.Do("axis Vertical 0");
        var times = new List<float>();
        // Twelve seconds in tenth steps after walking into view, keeping the game time of each
        // step that records any enemy call; at least two are needed.
        for (int i = 0; i < 120; i++)
            if (player.Do("wait 0.1").Any(l => EnemyCalls.Any(c => l.StartsWith("sound: " + c)))) times.Add(Time.time);
        Assert.True(times.Count >= 2);
        // Each call must come at least 1.99 s after the last, a small margin under a 2 s gap for
        // stepped float time.
        for (int i = 1; i < times.Count; i++) Assert.True(times[i] - times[i - 1] >= 1.99f);

        var seen = player.Do("press ButtonController.BlastBomb");
        // A bomb kill plays Die1 or Die2 at volume 0.6.
        Assert.Contains(seen, l => l == "sound: Die1 (0.6)" || l == "sound: Die2 (0.6)");
    }

    /// <summary>
    /// Volume suffix by distance: below 20 none; 20 and 25 give 0.5; 25.5 to 30 give 0.4; 31 and 35
    /// give 0.3; 35.5 gives 0.15.
    /// </summary>
    [Theory]
    [InlineData(19.9f, "")]
    [InlineData(20f, " (0.5)")]
    [InlineData(25f, " (0.5)")]
    [InlineData(25.5f, " (0.4)")]
    [InlineData(26f, " (0.4)")]
    [InlineData(30f, " (0.4)")]
    [InlineData(31f, " (0.3)")]
    [InlineData(35f, " (0.3)")]
    [InlineData(35.5f, " (0.15)")]
    public void EnemySoundVolumeFallsByDistanceBand(float distance, string volume)
    {
        Play.Level(2);
        // The static distance is set by hand and the effect called directly, so the newest record
        // is that call's sound.
        EnemyAI.distance = distance;
        Player.Press("SoundEffectsHelper.EnemyFireEffect");
        Assert.Equal("sound: EnemyFire" + volume, Engine.Records.Last());
    }

    // After the wait, asks SoundEffectsHelper for the effect and counts how often its clip is heard.
    static int Heard(Player player, string wait, string effect, string clip)
    {
        player.Do("wait " + wait);
        // Counts exact matches only, so a record with a volume suffix such as "sound: EnemyFire
        // (0.5)" is not counted.
        int before = Engine.Records.Count(r => r == "sound: " + clip);
        Player.Press("SoundEffectsHelper." + effect);
        return Engine.Records.Count(r => r == "sound: " + clip) - before;
    }

    [Fact]
    public void EnemySoundCooldownCycles2_3_4sAndRestartsOnEveryCall()
    {
        var player = Play.Level(2);
        // Distance 10 is below the 20-unit band, so EnemyFire records carry no suffix and Heard
        // can match them.
        EnemyAI.distance = 10;
        int Fire(string wait) => Heard(player, wait, "EnemyFireEffect", "EnemyFire");
        Assert.Equal(1, Fire("0"));
        // 2.05 s clears the first 2 s wait.
        Assert.Equal(1, Fire("2.05"));
        // 3 s now: still waiting at 2.9 s, and that skipped call starts the wait again (4 s this time).
        Assert.Equal(0, Fire("2.9"));
        Assert.Equal(0, Fire("0.2"));
        // That call, skipped too, restarted it once more at 2 s.
        Assert.Equal(1, Fire("2.1"));
    }

    [Fact]
    public void RpgBlastPlaysAtMostOncePer2s()
    {
        var player = Play.Level(2);
        int Blast(string wait) => Heard(player, wait, "RPGBlastEffect", "RPGBlast");
        // Each blast is heard twice: from the helper's source and at its position.
        Assert.Equal(2, Blast("0"));
        // Blocked at 1 s and at 1.9 s after the first blast, heard again at 2.1 s; the last
        // skipped call was only 0.2 s before, so skipped calls do not restart this wait, unlike
        // EnemyFire's.
        Assert.Equal(0, Blast("1"));
        Assert.Equal(0, Blast("0.9"));
        Assert.Equal(2, Blast("0.2"));
    }

    /// <summary>
    /// Only Die1 and Die2 get 0.6; Die3 plays with no volume suffix.
    /// </summary>
    [Theory]
    [InlineData("Die1Effect", "Die1 (0.6)")]
    [InlineData("Die2Effect", "Die2 (0.6)")]
    [InlineData("Die3Effect", "Die3")]
    public void OnlyDie1AndDie2PlayAt06(string effect, string heard)
    {
        Play.Level(2);
        Player.Press("SoundEffectsHelper." + effect);
        Assert.Contains("sound: " + heard, Engine.Records);
    }

    // ---- points of interest

    [Fact]
    public void PoiAlertsTheCharacterInsideAndBodyPoisRegisterDisabled()
    {
        var player = Play.Level(2);
        // The cutscene is not skipped here; 1.5 s in, the officer is on alert toward the AlarmPOI
        // while the guard keeps patrolling.
        player.Do("wait 1.5");
        var officer = Enemy("Officer");
        Assert.Equal(EnemyAI.AIstates.alert, officer.aiStates);
        Assert.Equal(Live("AlarmPOI").transform.position, officer.pointOfInterest);
        Assert.Equal(EnemyAI.AIstates.patrol, Enemy("Guard").aiStates);

        foreach (var enemy in new[] { "Guard", "Patrol", "Officer", "BombGuard" })
        {
            // Each enemy's death POI is a direct child of that enemy and starts disabled, as does
            // the officer's unconscious POI.
            var body = Enemy(enemy).charStats.enableOnDeath;
            Assert.Same(Live(enemy).transform, body.transform.parent);
            Assert.False(body.enabled);
        }
        Assert.False(officer.charStats.enableOnUnconsious.enabled);
    }

    [Fact]
    public void EnemySeeingADeadBodyGoesOnAlertTowardIt()
    {
        var player = LevelAfterCutscene(2);
        var guard = Enemy("Guard");
        var officer = Enemy("Officer");
        // Health set to 0 by hand; within 0.3 s the body POI is enabled, added to the officer's
        // list and becomes both its pointOfInterest and its nav destination.
        guard.charStats.health = 0;
        player.Do("wait 0.3");
        var body = guard.charStats.enableOnDeath;
        Assert.True(body.enabled);
        Assert.Contains(body, officer.PointsOfInterestList);
        Assert.Equal(body.transform.position, officer.pointOfInterest);
        Assert.Equal(body.transform.position, officer.GetComponent<NavMeshAgent>().destination);
    }

    // ---- scene utilities

    [Fact]
    public void LevelStartSwitchesFarPropsOffMarksBackSlotsSilencesTheJeepAndPausesEnemies()
    {
        var player = Play.Level(2);
        var seen = player.Do("wait 0.1");
        // In the first tenth, FarTower under Props is switched off while NearCrate stays active.
        Assert.Contains("switched off Level_2/Props/FarTower", seen);
        Assert.True(Live("Props").transform.Find("NearCrate").gameObject.activeSelf);
        // The lamps' deActivate flag is saved ticked in the scene.
        Assert.Contains("renderer off Level_2/Lamps/Lamp1", seen);
        var cover = Live("Cover").GetComponent<CoverPosition>();
        // The slot behind the cover is flagged backPos and the front one is not; the jeep's four
        // audio sources start at volume 0.
        Assert.True(cover.BackPositions[0].backPos);
        Assert.False(cover.FrontPositions[0].backPos);
        var jeep = Live("Jeep").GetComponent<AudioHandlingScript>();
        Assert.All(new[] { jeep.IdleEngine, jeep.RunningEngine, jeep.Shoot, jeep.Brakes }, s => Assert.Equal(0f, s.volume));

        Play.SkipCutscene(player);
        var enemies = Live("Enemies").GetComponentsInChildren<EnemyAI>();
        // Every enemy under Enemies loses both Animator and NavMeshAgent.
        Player.Press("DisableEnemies.DisableEnemiesFunc");
        Assert.All(enemies, e => Assert.False(e.GetComponent<Animator>().enabled || e.GetComponent<NavMeshAgent>().enabled));
        // Minimap items are turned off by hand so the next call is shown to turn them back on with
        // the other two.
        foreach (var e in enemies) e.GetComponent<bl_MiniMapItem>().enabled = false;
        Player.Press("DisableEnemies.EnableEnemiesFunc");
        Assert.All(enemies, e => Assert.True(e.GetComponent<Animator>().enabled && e.GetComponent<NavMeshAgent>().enabled && e.GetComponent<bl_MiniMapItem>().enabled));
    }

    [Fact]
    public void RenderersToggleInEditModeAndTheLinkOnThePatrolsWaySetsOnAirUntilCrossed()
    {
        var player = Play.Level(2);
        var lamps = Live("Lamps").GetComponent<ActivateDeactivateRenderers>();
        lamps.deActivate = true;
        // One edit-mode update: deActivate turns every renderer off and clears itself, so it acts
        // once; activate turns them back on.
        Engine.EditStep();
        Assert.All(lamps.meshRens, r => Assert.False(r.enabled));
        Assert.False(lamps.deActivate);
        lamps.activate = true;
        Engine.EditStep();
        Assert.All(lamps.meshRens, r => Assert.True(r.enabled));
        // Both set: deactivating runs last.
        lamps.activate = lamps.deActivate = true;
        Engine.EditStep();
        Assert.All(lamps.meshRens, r => Assert.False(r.enabled));

        // The patrol's way from A to B crosses the gap's link.
        var patrol = Enemy("Patrol");
        // onAir is off at first, set while the patrol crosses the link within 5 s, and off again
        // one step after it leaves the link.
        Assert.False(patrol.GetComponent<Animator>().GetBool("onAir"));
        Assert.True(WaitFor(player, () => patrol.GetComponent<Animator>().GetBool("onAir"), 5));
        Assert.True(WaitFor(player, () => !patrol.GetComponent<NavMeshAgent>().isOnOffMeshLink, 5));
        player.Do("wait 0.1");
        Assert.False(patrol.GetComponent<Animator>().GetBool("onAir"));
    }
}
