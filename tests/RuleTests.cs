/*
 * Checks the game's numeric rules. Each test loads a level through PlayTests.LoadLevel, spawns
 * enemies, bullets or a boss from pooled prefabs, steps or runs the engine, then reads health,
 * score and damage back from the manager, the spawner and the spawned components. State is shared
 * through singletons (ManagerController.Instance, SpawnEnemyPath.Ins, healthBar.Instance,
 * PlayerControler.Ins) and PlayerPrefs. For that reason a test writes its prefs before LoadLevel
 * and reads results only after the engine has stepped. Theories pin the per-level tables for
 * campaign and endless mode, and facts cover wave order, firing rate, boss contact and game-over
 * bookkeeping.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that levels, endless rounds, damage and Boss_1 rest on.</summary>
public class RuleTests : GameTest
{
    static ManagerController Manager => ManagerController.Instance;
    /// <summary>
    /// Both shortcuts read the singleton on every access, so they follow whatever instance the last
    /// LoadLevel made.
    /// </summary>
    static SpawnEnemyPath Spawner => SpawnEnemyPath.Ins;

    static void LoadLevel(int level, int mode = 0) => PlayTests.LoadLevel(level, mode);

    /// <summary>
    /// The ship appears at (3, -5), the same point where other tests place bullets, so a shot
    /// spawned there reaches it within one engine step.
    /// </summary>
    static EnemyShip SpawnEnemy(int index)
    {
        // The spawner sets the index it is about to spawn before the pool wakes the ship.
        Spawner._value = index;
        return Manager.listQuaiPrefab[index].Spawn(new Vector3(3f, -5f, 0), Quaternion.identity).GetComponent<EnemyShip>();
    }

    /// <summary>
    /// Each row pairs a campaign level with the health one enemy bullet takes from the ship. At
    /// level 5 the ship starts at 105, so the expected result is 105 - 20 = 85.
    /// </summary>
    [Theory]
    [InlineData(5, 20)]
    [InlineData(6, 30)]
    [InlineData(11, 35)]
    [InlineData(16, 40)]
    [InlineData(21, 50)]
    [InlineData(30, 60)]
    [InlineData(31, 60)] // above 30 the bullet keeps its earlier value: the prefab's
    public void EnemyBulletDamageFollowsTheLevelBand(int level, int damage)
    {
        LoadLevel(level);
        Assert.Equal(105f, Manager.cur_Health);
        // The bullet spawns on the ship itself, so the single step that follows is enough for the
        // hit.
        PlayTests.EnemyBullet(0).Spawn(PlayerControler.Ins.transform.position, Quaternion.identity);
        Engine.Step(Program.Step);
        // The health bar's collider is switched off after a hit, and the test uses that as proof
        // the bullet actually struck.
        Assert.False(healthBar.Instance.GetComponent<CircleCollider2D>().enabled, "the ship was hit");
        Assert.Equal(105f - damage, Manager.cur_Health);
    }

    /// <summary>
    /// Rows give level, prefab index, expected score and expected health. The score climbs by level
    /// band and stays at 60 from level 35 on, while health depends on both level and prefab. For
    /// example, level 10 with prefab 14 gives 14000.
    /// </summary>
    [Theory]
    [InlineData(5, 0, 10, 250)]
    [InlineData(10, 14, 20, 14000)]
    [InlineData(11, 1, 30, 310)]
    [InlineData(20, 20, 40, 21000)]
    [InlineData(25, 12, 50, 450)]
    [InlineData(35, 13, 60, 31500)]
    [InlineData(36, 0, 60, 600)]
    [InlineData(40, 16, 60, 40000)]
    public void EnemyScoreAndHealthFollowTheCampaignLevel(int level, int index, int scoreEnemy, float health)
    {
        LoadLevel(level);
        EnemyShip enemy = SpawnEnemy(index);
        Assert.Equal(scoreEnemy, enemy.scoreEnemy);
        Assert.Equal(health, enemy.max_healthEnemy);
        // A fresh ship starts at full health, so its current health equals its maximum.
        Assert.Equal(health, enemy.healthEnemy);
    }

    [Theory]
    [InlineData(0, 115, "player1")]
    [InlineData(1, 170, "player2")]
    [InlineData(2, 260, "player")]
    public void ShipHealthFollowsTheSelectedFighterAndItsLevel(int fighter, float health, string look)
    {
        // The saved fighter list holds levels 3, 2 and 4, all open, so each row reads the health
        // of one fighter at its own level.
        PlayerPrefs.SetString("FightersInfor", "{\"List\":[{\"Level\":3,\"Open\":true},{\"Level\":2,\"Open\":true},{\"Level\":4,\"Open\":true}]}");
        PlayerPrefs.SetInt("SelectedFighter", fighter);
        LoadLevel(1);
        Assert.Equal(health, healthBar.Instance.max_Health);
        Assert.Equal(health, Manager.cur_Health);
        // A fill of 1 means the bar starts full.
        Assert.Equal(1f, healthBar.Instance.Bar.GetComponent<Image>().fillAmount);
        Assert.Equal(look, healthBar.Instance.animator.state);
    }

    [Theory]
    [InlineData(0, 0, "Dan1", 30)] // 20 + 5 * fighter 0's level 2
    [InlineData(1, 0, "Dan2", 35)] // 5 + 10 * level 3
    [InlineData(2, 0, "Rocket", 80)] // Dan3: 20 + 15 * level 4
    [InlineData(0, 0, "PetShot", 12)] // Dan4: 10 + wing level 2
    [InlineData(0, 1, "PetShot", 16)] // 10 + 2 * level 3
    [InlineData(0, 2, "PetShot", 22)] // 10 + 3 * level 4
    [InlineData(0, 3, "PetShot", 30)] // 10 + 4 * level 5
    [InlineData(0, 4, "PetShot", 0)] // wing 4: not set
    [InlineData(0, 1, "PetShot5", 22)] // Dan5: 10 + 4 * level 3 for any wing
    public void PlayerBulletDamageFollowsFighterAndWingLevels(int fighter, int wing, string bullet, int damage)
    {
        // Only fighter 0 is open, but damage is still read from the saved levels of fighters 1 and
        // 2. Wings 0 to 4 carry levels 2 to 6.
        PlayerPrefs.SetString("FightersInfor", "{\"List\":[{\"Level\":2,\"Open\":true},{\"Level\":3},{\"Level\":4}]}");
        PlayerPrefs.SetString("WingsInfor", "{\"List\":[{\"Level\":2,\"Open\":true},{\"Level\":3},{\"Level\":4},{\"Level\":5},{\"Level\":6}]}");
        PlayerPrefs.SetInt("SelectedFighter", fighter);
        PlayerPrefs.SetInt("SelectedWing", wing);
        LoadLevel(1);
        EnemyShip enemy = SpawnEnemy(0);
        // The shot spawns on top of the enemy from SpawnEnemy at (3, -5).
        GameObject shot = Scenes.Find(bullet).Spawn(new Vector3(3f, -5f, 0), Quaternion.identity);
        Assert.Equal(damage, shot.GetComponent<DanControler>().scoreDan);
        // The hit takes the shot's own damage, though another kind of bullet was made after it.
        Scenes.Find(bullet == "Dan2" ? "Dan1" : "Dan2").Spawn(new Vector3(-3f, -5f, 0), Quaternion.identity);
        Engine.Step(Program.Step);
        // A shot tagged Rocket leaves the enemy's health unchanged after one step, so the expected
        // loss there is 0. Every other shot removes exactly its scoreDan.
        Assert.Equal(shot.tag == "Rocket" ? 0 : damage, enemy.max_healthEnemy - enemy.healthEnemy);
    }

    [Fact]
    public void EndlessLevelRisesOnlyAfterABossRound()
    {
        LoadLevel(1, mode: 1);
        // The call with 0 keeps level 1. The next block shows that calls with 3 are the ones that
        // move the level.
        Spawner.ReadNewRound(0);
        Assert.Equal((1, 50, 2000), (Spawner.LvEndless, Spawner.HealthEnemyEndless, Spawner.HealthBossEndless));
        DanEnemy first = null;
        // LvEndless, enemy health (50 * 2^(Lv-1) up to Lv 6, then +100), boss health (+4000 up to Lv 8, then 40000).
        int[,] rounds =
        {
            { 2, 100, 6000 }, { 3, 200, 10000 }, { 4, 400, 14000 }, { 5, 800, 18000 },
            { 6, 1600, 22000 }, { 7, 1700, 26000 }, { 8, 1800, 30000 }, { 9, 1900, 40000 },
        };
        for (int i = 0; i < rounds.GetLength(0); i++)
        {
            // Each call moves to the next table row. Round 2 starts at level 2 with 100 enemy
            // health and 6000 boss health.
            Spawner.ReadNewRound(3);
            int lv = rounds[i, 0];
            Assert.Equal((lv, rounds[i, 1], rounds[i, 2]), (Spawner.LvEndless, Spawner.HealthEnemyEndless, Spawner.HealthBossEndless));
            // Prefab 13 is the one that takes the boss health.
            EnemyShip enemy = SpawnEnemy(0), boss = SpawnEnemy(13);
            Assert.Equal((rounds[i, 1], 60), (enemy.max_healthEnemy, enemy.scoreEnemy));
            Assert.Equal(rounds[i, 2], boss.max_healthEnemy);
            // Enemy bullets: 15 damage per level; speed 2 + 0.4 per level up to 7, then 4.5.
            DanEnemy bullet = PlayTests.EnemyBullet(0).Spawn(new Vector3(3f, -5f, 0), Quaternion.identity).GetComponent<DanEnemy>();
            Assert.Equal(15 * lv, bullet.scoreDanEnemy);
            // At level 5 the speed is 2 + 0.4 * 5 = 4. At level 8 it drops to the flat 4.5 rather
            // than 5.2.
            Assert.Equal(lv <= 7 ? 2f + 0.4f * lv : 4.5f, bullet.SpeedEndless, 4);
            // The ships are recycled so they do not stay in play into the next round.
            enemy.gameObject.Recycle();
            boss.gameObject.Recycle();
            // Only the round 2 bullet is kept, with its damage of 15 * 2 = 30.
            first ??= bullet;
        }
        // The round 2 bullet takes its own 30, though bullets of later rounds were made after it.
        first.transform.position = PlayerControler.Ins.transform.position;
        Engine.Step(Program.Step);
        // 105 - 30 leaves 75.
        Assert.Equal(105f - 30, Manager.cur_Health);
    }

    [Fact]
    public void EveryThirdEndlessRoundIsABossLevel()
    {
        LoadLevel(1, mode: 1);
        var levels = new List<int>();
        // A wave list counts as new only when listInt is replaced by another list object, because
        // the comparison is by reference.
        List<List<int>> waves = Manager.listInt;
        for (int round = 0; round < 6; round++)
        {
            // Round 0 uses the waves LoadLevel set up, and every later round asks for a new one.
            if (round > 0) Spawner.ReadNewRound(0);
            Assert.True(RunUntil(() => Manager.listInt != waves, 2f));
            waves = Manager.listInt;
            levels.Add(Spawner.levelgame);
        }
        // Out of six rounds, only the third and the sixth have a levelgame divisible by 5.
        Assert.Equal(new[] { false, false, true, false, false, true }, levels.Select(l => l % 5 == 0));
    }

    [Fact]
    public void ClearingAWaveDoesNotWinWhileWavesRemain()
    {
        LoadLevel(1);
        // The wait ends once all five ships of the first wave are listed.
        Assert.True(RunUntil(() => Spawner.listobj.Count == 5, 5f));
        // ToList takes a snapshot, so the loop does not rely on listobj staying unchanged while
        // ships die.
        foreach (GameObject enemy in Spawner.listobj.Where(e => e.activeSelf).ToList())
        {
            enemy.GetComponent<EnemyShip>().EnemyDie();
        }
        // Five kills leave tong at 10.
        Assert.Equal(10, Spawner.tong);
        Assert.False(Manager.isShowWin || Manager.popUpWin.activeSelf);
        // MaxLevel staying at 0 shows the level was not recorded as won.
        Assert.Equal(0, PlayerPrefs.GetInt("MaxLevel"));
        // The second wave follows.
        Assert.True(RunUntil(() => Spawner.listobj.Count > 5, 3f));
        Assert.Equal(1, Spawner._indexTurnEnemy);
        // The sixth listed ship is the first of wave 2, and it is prefab index 3.
        Assert.Equal(3, Spawner.listobj[5].GetComponent<EnemyShip>().index);
    }

    /// <summary>EndlessController starts each wave once the one before is spawned.</summary>
    [Fact]
    public void EndlessControllerSpawnsEveryWave()
    {
        LoadLevel(1);
        EndlessController endless = new GameObject("Endless").AddComponent<EndlessController>();
        // A fresh list means only this controller's own spawns are counted.
        endless.enemy = Spawner.enemy;
        endless.listobj = new List<GameObject>();
        Assert.True(RunUntil(() => endless._indexTurnEnemy == Manager.listInt.Count, 20f));
        // Once the last wave index is reached, every ship of every wave has been spawned exactly
        // once.
        Assert.Equal(Manager.listInt.Sum(w => w.Count), endless.listobj.Count);
    }

    /// <summary>DanPlayer fires one volley every 0.2 s, not every frame.</summary>
    [Fact]
    public void DanPlayerFiresOnItsInvoke()
    {
        LoadLevel(1);
        GameObject gun = new GameObject("Gun");
        // The object stays inactive while it is set up, so bullet_player is assigned before
        // DanPlayer is enabled.
        gun.SetActive(false);
        gun.transform.position = new Vector3(3f, -5f, 0);
        gun.AddComponent<DanPlayer>().bullet_player = Enumerable.Repeat(Scenes.Find("Dan1"), 3).ToList();
        gun.SetActive(true);
        Run(0.9f);
        // Over 0.9 s at 0.2 s spacing, five shots are found at the gun's x of 3. Counting only x =
        // 3 ties the count to this gun.
        Assert.Equal(5, PlayTests.InPlay<DanControler>().Count(d => d.transform.position.x == 3f));
    }

    [Fact]
    public void TouchingABossOneLosesAtOnce()
    {
        LoadLevel(1);
        GameObject ship = PlayerControler.Ins.gameObject;
        Scenes.MakeBoss1().Spawn(ship.transform.position, Quaternion.identity);
        Engine.Step(Program.Step);
        // Unity's == treats a destroyed object as null.
        Assert.True(ship == null, "the ship is destroyed");
        Assert.True(Manager.isShowGameOver);
        Assert.True(healthBar.Instance.popUpLost.activeSelf);
        // The bar is emptied to 0 on the loss.
        Assert.Equal(0f, healthBar.Instance.Bar.GetComponent<Image>().fillAmount);
    }

    /// <summary>
    /// A best of 0 is beaten by the run, while 9999 must be kept.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(9999)]
    public void EndlessGameOverKeepsTheBestScoreAndPostsTheRun(int best)
    {
        PlayerPrefs.SetInt("HighScoreEndless", best);
        LoadLevel(1, mode: 1);
        Assert.True(RunUntil(() => Manager.listInt.Count > 0, 1f));
        // The number of posts taken before the run lets the test check that exactly one more is
        // added.
        int posted = GPS.Ins.Posted.Count;
        // Endless ships ram for 60: two of them take the 105 health.
        for (int i = 0; i < 2; i++)
        {
            // Two rams of 60 each exceed the 105 starting health.
            Manager.listQuaiPrefab[i].Spawn(PlayerControler.Ins.transform.position, Quaternion.identity);
            Engine.Step(Program.Step);
        }
        Assert.True(Manager.isShowGameOver);
        // The lost popup appears within 3.1 s after game over.
        Assert.True(RunUntil(() => healthBar.Instance.popUpLost.activeSelf, 3.1f));
        int score = PlayerControler.Ins.ScorePlayer;
        Assert.True(score >= 20, "each ram kills a ship worth 10");
        Assert.Equal(System.Math.Max(best, score), PlayerPrefs.GetInt("HighScoreEndless"));
        Assert.Equal(score.ToString(), healthBar.Instance.ScorePlayerLost.text);
        Assert.Equal(System.Math.Max(best, score).ToString(), healthBar.Instance.highScore.text);
        Assert.Equal(posted + 1, GPS.Ins.Posted.Count);
        // The post pairs the leaderboard id with this run's score, not with the kept best.
        Assert.Equal(new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID", score), GPS.Ins.Posted.Last());
    }

    /// <summary>
    /// Rows give a level and the allowed pair of Near counts for slots 0 and 2. When a row lists
    /// alternatives, either one passes.
    /// </summary>
    [Theory]
    [InlineData(1, "0+0")]
    [InlineData(8, "7+0")]
    [InlineData(18, "7+0 or 0+12")] // a coin toss between the fan and three groups of four
    public void BossOneLevelVolleyComesOnItsLevelsOnly(int level, string volley)
    {
        LoadLevel(level);
        GameObject boss = Scenes.MakeBoss1().Spawn(new Vector3(-2.8f, 3f, 0), Quaternion.identity);
        Run(1.2f);
        Assert.Contains($"{PlayTests.Near(boss, 0)}+{PlayTests.Near(boss, 2)}", volley.Split(" or "));
        // Slot 1 shows 7 on every tested level.
        Assert.Equal(7, PlayTests.Near(boss, 1));
    }
}
