using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 7, 8, 10, 21 and 22: playing a level, endless rounds, damage, Boss_1, clean-up.</summary>
public class PlayTests : GameTest
{
    /// <summary>Fighter 2 bought up to level 10: it survives a sweep through a level.</summary>
    internal const string StrongFighter = "{\"List\":[{\"Level\":1,\"Open\":true},{\"Level\":1},{\"Level\":10,\"Open\":true}]}";

    static ManagerController Manager => ManagerController.Instance;
    static SpawnEnemyPath Spawner => SpawnEnemyPath.Ins;

    /// <summary>The active objects with this script in the play area (enemies, their bullets, stars, shots).</summary>
    internal static List<T> InPlay<T>() where T : Component =>
        Manager.Trans.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<T>()).Where(c => c != null).ToList();

    internal static GameObject EnemyBullet(int i) => Manager.listQuaiPrefab[0].GetComponent<EnemyShip>().DanEnemy[i];

    /// <summary>Saves the mode and level and opens the play screen as scene "Lever1".</summary>
    internal static void LoadLevel(int level, int mode = 0, bool strong = false)
    {
        if (strong)
        {
            PlayerPrefs.SetString("FightersInfor", StrongFighter);
            PlayerPrefs.SetInt("SelectedFighter", 2);
            // Wing 3 at level 10: every pet shot does 50.
            PlayerPrefs.SetString("WingsInfor", "{\"List\":[{\"Level\":1,\"Open\":true},{},{},{\"Level\":10,\"Open\":true},{}]}");
            PlayerPrefs.SetInt("SelectedWing", 3);
        }
        PlayerPrefs.SetInt("Mode", mode);
        PlayerPrefs.SetInt("levelgame", level);
        Load("Lever1");
    }

    /// <summary>The player's sweep (Program.Frame) until the condition holds or the cap passes.</summary>
    static bool Sweep(System.Func<bool> done, float cap, System.Action eachFrame = null)
    {
        for (float t = 0; t < cap && !done(); t += Program.Step)
        {
            Program.Frame(t);
            eachFrame?.Invoke();
        }
        return done();
    }

    [Fact]
    public void CampaignLevelOneIsPlayedFromTheMapAndWon()
    {
        PlayerPrefs.SetString("FightersInfor", StrongFighter);
        PlayerPrefs.SetInt("SelectedFighter", 2);
        PlayerPrefs.SetInt("Money", 1000);
        Load("Home");
        Click("BtnPlay");
        Click("BtnCampaign");
        Engine.Step(Program.Step);
        Click("1");
        Engine.Step(Program.Step);
        Assert.Equal("Lever1", SceneManager.GetActiveScene().name);
        // Resources level1: three waves of five.
        int[][] waves = { new[] { 1, 2, 3, 4, 5 }, new[] { 3, 4, 5, 6, 7 }, new[] { 5, 6, 7, 8, 9 } };
        Assert.Equal(waves, Manager.listInt.Select(w => w.ToArray()));
        Assert.Equal(15, Spawner.tong);

        var spawned = new List<int>();
        int tong = 15, score = 0;
        bool shot = false, fired = false, looted = false;
        bool won = Sweep(() => Manager.popUpWin.activeSelf || Manager.isShowGameOver, 60, () =>
        {
            for (int i = spawned.Count; i < Spawner.listobj.Count; i++)
            {
                EnemyShip enemy = Spawner.listobj[i].GetComponent<EnemyShip>();
                spawned.Add(enemy.index);
                // It starts where one of the entry paths starts (one frame along it).
                Assert.Contains(Manager.VPath.Take(9), p => (p[0] - enemy.transform.position).magnitude < 0.5f);
            }
            // Each kill adds the enemy's ScoreValue (10); an eaten star adds 5.
            int kills = tong - Spawner.tong, gain = PlayerControler.Ins.ScorePlayer - score;
            Assert.True(gain >= 10 * kills && (gain - 10 * kills) % 5 == 0, $"{kills} kills gave {gain}");
            tong = Spawner.tong;
            score = PlayerControler.Ins.ScorePlayer;
            shot |= InPlay<DanControler>().Any(d => d.name == "Dan2(Clone)");
            fired |= InPlay<DanEnemy>().Any();
            looted |= InPlay<StarDiem>().Any();
        });

        Assert.True(won && Manager.popUpWin.activeSelf, $"health {Manager.cur_Health}, enemies left {Spawner.tong}");
        Assert.Equal(waves.SelectMany(w => w), spawned);
        Assert.True(shot, "the ship fired weapon 1 (Dan2)");
        Assert.True(fired, "enemies fired");
        Assert.True(looted, "dead enemies dropped stars");
        Assert.True(score >= 150);
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
        Assert.Equal(score, PlayerPrefs.GetInt("ScoreLevel1"));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1000 + score, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void BossLevelHoldsFireUntilTheBossArrivesAndEndsInItsExplosions()
    {
        LoadLevel(5, strong: true);
        EnemyShip boss = null;
        Assert.True(Sweep(() => (boss = InPlay<EnemyShip>().FirstOrDefault(e => e.index == 13)) != null, 40));
        Assert.Equal(10500f, boss.max_healthEnemy);
        var body = boss.GetComponent<PolygonCollider2D>();
        GameObject gun = PlayerControler.Ins.bullet;
        Pet_Script pet = PlayerControler.Ins.pet1.GetComponent<Pet_Script>();
        // On its way in the ship holds its fire and the boss can't be hit.
        Assert.True(Sweep(() => body.enabled, 6, () =>
        {
            if (!body.enabled) Assert.False(gun.activeSelf || pet.enabled || Manager.thanhmauBoss.activeSelf);
        }));
        Assert.True(gun.activeSelf && pet.enabled);
        Assert.True(Manager.thanhmauBoss.activeSelf);
        Assert.Equal(1f, Manager.HealthBoss.fillAmount);

        Assert.True(Sweep(() => boss.healthEnemy < boss.max_healthEnemy, 5));
        Assert.Equal(boss.healthEnemy / boss.max_healthEnemy, Manager.HealthBoss.fillAmount, 4);

        // The last hit switches the collider off and starts 3.5 s of explosions before the win.
        Assert.True(Sweep(() => !body.enabled, 30), $"boss {boss.healthEnemy} ship {Manager.cur_Health} over {Manager.isShowGameOver} dmg {DanControler.Instance.scoreDan}");
        Assert.True(boss.gameObject.activeSelf && Manager.thanhmauBoss.activeSelf);
        float start = Time.time;
        int score = PlayerControler.Ins.ScorePlayer;
        Assert.True(RunUntil(() =>
        {
            if (boss.gameObject.activeSelf) score = PlayerControler.Ins.ScorePlayer;
            return Manager.popUpWin.activeSelf;
        }, 4));
        Assert.InRange(Time.time - start, 3.4f, 3.8f);
        Assert.False(Manager.thanhmauBoss.activeSelf);
        Assert.NotNull(GameObject.Find("BossDie(Clone)"));
        Assert.Equal(score + 100, PlayerControler.Ins.ScorePlayer);
        Assert.Equal(6, PlayerPrefs.GetInt("MaxLevel"));
    }

    [Fact]
    public void EndlessRoundsGetHarderAfterEachBossRound()
    {
        LoadLevel(1, mode: 1, strong: true);
        var levels = new List<int>();
        List<List<int>> waves = null;
        int seen = 0;
        // Rounds 1 to 3 at LvEndless 1: ordinary enemies come with 50 health, the boss with 2000.
        Assert.True(Sweep(() => Spawner.LvEndless > 1 || Manager.isShowGameOver, 150, () =>
        {
            if (Manager.listInt != waves && Manager.listInt.Count > 0)
            {
                waves = Manager.listInt;
                levels.Add(Spawner.levelgame);
                Assert.Equal(waves.Sum(w => w.Count), Spawner.tong);
            }
            for (; seen < Spawner.listobj.Count && Spawner.LvEndless == 1; seen++)
            {
                EnemyShip enemy = Spawner.listobj[seen].GetComponent<EnemyShip>();
                Assert.Equal(enemy.index >= 13 ? 2000 : 50, enemy.max_healthEnemy);
            }
        }));
        Assert.Equal(2, Spawner.LvEndless);
        Assert.Equal(new[] { false, false, true }, levels.Select(l => l % 5 == 0));
        Assert.Equal(100, Spawner.HealthEnemyEndless);
        Assert.Equal(6000, Spawner.HealthBossEndless);

        // The next round comes 3 s later and shows its number.
        Assert.Equal("1", healthBar.Instance.level.text);
        Assert.True(RunUntil(() => healthBar.Instance.level.text == "2", 3.1f));
        Assert.True(RunUntil(() => InPlay<EnemyShip>().Any(), 2));
        Assert.All(InPlay<EnemyShip>(), e => Assert.Equal((100f, 60), (e.max_healthEnemy, e.scoreEnemy)));
        DanEnemy bullet = EnemyBullet(2).Spawn(new Vector3(3f, 0, 0), Quaternion.identity).GetComponent<DanEnemy>();
        Assert.Equal(30, bullet.scoreDanEnemy);
        Assert.Equal(2.8f, bullet.SpeedEndless, 4);
    }

    [Fact]
    public void HitsLowerTheHealthBarUntilTheShipExplodesAndTheLosePopupShows()
    {
        PlayerPrefs.SetInt("HighScore", 77);
        LoadLevel(30);
        healthBar ship = healthBar.Instance;
        var body = ship.GetComponent<CircleCollider2D>();
        Image bar = ship.Bar.GetComponent<Image>();
        Assert.Equal(105f, Manager.cur_Health);

        // A level 30 bullet takes 60; the ship blinks and can't be hit for 5 s.
        GameObject bullet = EnemyBullet(0).Spawn(ship.transform.position, Quaternion.identity);
        Engine.Step(Program.Step);
        Assert.Equal(45f, Manager.cur_Health);
        Assert.Equal(45f / 105f, bar.fillAmount, 4);
        Assert.False(bullet.activeSelf);
        Assert.Equal("player_hit1", ship.animator.state);
        Assert.False(body.enabled);
        EnemyBullet(1).Spawn(ship.transform.position, Quaternion.identity);
        Run(4.9f);
        Assert.Equal(45f, Manager.cur_Health);
        Assert.True(RunUntil(() => body.enabled, 0.2f));
        Assert.Equal("player1", ship.animator.state);

        // A ship that rams takes its scoreEnemy (60): at zero the ship explodes, the popup waits 3 s.
        Manager.listQuaiPrefab[0].Spawn(ship.transform.position, Quaternion.identity);
        Engine.Step(Program.Step);
        Assert.Equal(-15f, Manager.cur_Health);
        Assert.Equal(0f, bar.fillAmount);
        Assert.True(Manager.isShowGameOver);
        Assert.False(ship.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("ExplosionLost(Clone)"));
        Run(2.9f);
        Assert.False(ship.popUpLost.activeSelf);
        Assert.True(RunUntil(() => ship.popUpLost.activeSelf, 0.2f));
        Assert.Equal("77", ship.highScore.text);
    }

    [Fact]
    public void BossOneFiresItsVolleysLosesTheBulletDamageAndPaysItsScore()
    {
        LoadLevel(28, strong: true);
        // Left of the ship's line of fire.
        GameObject boss = Scenes.MakeBoss1().Spawn(new Vector3(-2.8f, 3f, 0), Quaternion.identity);
        Run(1.2f);
        // Level 28: the seven-way fan and two groups of three at 1 s, the every-level fan at 1.1 s.
        Assert.Equal((7, 7, 6), (Near(boss, 0), Near(boss, 1), Near(boss, 2)));

        Image bar = Scenes.Find("MauBoss").transform.GetChild(0).FindChild("healthBarBoss").GetComponent<Image>();
        Assert.Equal(1f, bar.fillAmount);
        GameObject shot = Scenes.Find("Dan1");
        int score = 0;
        for (int hit = 1; hit <= 6; hit++)
        {
            DanControler dan = shot.Spawn(boss.transform.position, Quaternion.identity).GetComponent<DanControler>();
            Assert.Equal(170, dan.scoreDan);
            // A weapon 1 shot (105) made after it changes nothing.
            Scenes.Find("Dan2").Spawn(new Vector3(3f, -5f, 0), Quaternion.identity);
            score = PlayerControler.Ins.ScorePlayer;
            Engine.Step(Program.Step);
            Assert.True(dan == null, "the bullet is used up");
            if (hit < 6) Assert.Equal(1f - hit * 0.17f, bar.fillAmount, 4);
        }
        // 1000 health: the sixth hit of 170 kills it and pays its ScoreValue.
        Assert.True(boss == null);
        Assert.Equal(0f, bar.fillAmount);
        Assert.True(bar == null, "the bar goes with the boss");
        Assert.Equal(score + 500, PlayerControler.Ins.ScorePlayer);
        Assert.Equal((score + 500).ToString(), healthBar.Instance.ScorePlayer.text);
    }

    /// <summary>Active enemy bullets of prefab i within 2 units of the boss.</summary>
    internal static int Near(GameObject boss, int i) =>
        InPlay<DanEnemy>().Count(d => d.name == EnemyBullet(i).name + "(Clone)"
            && ((Vector2)(d.transform.position - boss.transform.position)).magnitude < 2f);

    [Fact]
    public void LeftoversGoBackToThePoolAndEnemyBulletsBurstAtTheWin()
    {
        LoadLevel(1, strong: true);
        // What leaves the boundary (8 x 14) is recycled: the next spawn reuses it.
        GameObject falling = EnemyBullet(0).Spawn(new Vector3(3f, -6.8f, 0), Quaternion.identity);
        GameObject rising = Scenes.Find("Dan2").Spawn(new Vector3(-3f, 6.8f, 0), Quaternion.identity);
        Assert.True(RunUntil(() => !falling.activeSelf && !rising.activeSelf, 0.5f));
        Assert.True(rising != null, "recycled, not destroyed");
        Assert.Same(falling, EnemyBullet(0).Spawn(new Vector3(3f, -6.8f, 0), Quaternion.identity));
        // An explosion recycles itself after its 0.5 s.
        GameObject effect = healthBar.Instance.ExplosionItem;
        GameObject boom = effect.Spawn(Vector3.zero, Quaternion.identity);
        Run(0.45f);
        Assert.True(boom.activeSelf);
        Assert.True(RunUntil(() => !boom.activeSelf, 0.1f));
        Assert.Same(boom, effect.Spawn(Vector3.zero, Quaternion.identity));
        // A laser shot recycles itself 0.3 s after each spawn, reused copies too.
        GameObject laser = new GameObject("Laser");
        laser.SetActive(false);
        laser.AddComponent<laserGreenShot>();
        for (int i = 0; i < 2; i++)
        {
            GameObject copy = laser.Spawn(Vector3.zero, Quaternion.identity);
            Assert.True(RunUntil(() => !copy.activeSelf, 0.35f));
        }

        // Player shots placed on every enemy win the level; enemy bullets left then burst.
        GameObject shot = Scenes.Find("Dan1");
        var leftovers = new List<GameObject>();
        for (float t = 0; t < 30 && !Manager.isShowWin; t += Program.Step)
        {
            if (Spawner.tong == 1 && leftovers.Count == 0)
            {
                for (int i = 0; i < 3; i++) leftovers.Add(EnemyBullet(i).Spawn(new Vector3(i - 3f, 1f, 0), Quaternion.identity));
            }
            foreach (EnemyShip enemy in InPlay<EnemyShip>()) shot.Spawn(enemy.transform.position, Quaternion.identity);
            Engine.Step(Program.Step);
        }
        Assert.True(Manager.popUpWin.activeSelf);
        Assert.Equal(3, leftovers.Count);
        Assert.All(leftovers, b => Assert.False(b.activeSelf));
        Assert.Empty(InPlay<DanEnemy>());
        Assert.NotNull(GameObject.Find("ExplosionDinhDan(Clone)"));
    }
}
