using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StartApp;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 9, 11-20: steering, pick-ups, ultimate and shield, pause, pets and rockets,
/// sound, remove ads, leaderboard, back button, save files, moving backgrounds.</summary>
public class FeatureTests : GameTest
{
    /// <summary>
    /// A property body, so it reads PlayerControler.Ins again on each use and follows the ship of
    /// whichever scene was loaded last.
    /// </summary>
    static GameObject Ship => PlayerControler.Ins.gameObject;

    /// <summary>The screen pixel of a world point (720x1280 px, ortho size 5, camera at 0,0).</summary>
    static Vector3 ToScreen(Vector3 world) => new Vector3(360f + world.x * 128f, 640f + world.y * 128f, 0);

    /// <summary>The active player shots of a type in the play area.</summary>
    static List<DanControler> Shots(DanControler.TypeDan type) =>
        ManagerController.Instance.Trans.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<DanControler>())
            .Where(d => d != null && d._typeDan == type).ToList();

    /// <summary>
    /// Converts a rotation about z alone into degrees: such a quaternion is (0, 0, sin(θ/2),
    /// cos(θ/2)), so 2·atan2(z, w) gives θ back.
    /// </summary>
    static float ZAngle(Transform t)
    {
        Quaternion q = t.rotation;
        float a = 2f * MathF.Atan2(q.z, q.w) * 180f / MathF.PI;
        // The doubled angle lies between -360 and 360; adding 360 after the first % and taking %
        // again maps -15 to 345 and leaves 15 at 15.
        return (a % 360f + 360f) % 360f;
    }

    /// <summary>
    /// Spawns a copy of the prefab at the point and runs one step so the game can react to it
    /// before the caller's asserts; the copy is returned so its own state can be checked too.
    /// </summary>
    static GameObject Drop(GameObject prefab, Vector3 at)
    {
        GameObject copy = prefab.Spawn(at, Quaternion.identity);
        Engine.Step(Program.Step);
        return copy;
    }

    // ---- 9. Steering ----

    [Fact]
    public void ShipFollowsMouseDrag()
    {
        Load("Lever1");
        Vector3 start = Ship.transform.position;
        // The press starts on the ship's own pixel because GetMouseButtonDown is true only in the
        // step where the button is held and was not held before; the drag of 1 by 1.5 units comes
        // after that.
        Input.SetMouse(true, ToScreen(start));
        Engine.Step(Program.Step);
        Input.SetMouse(true, ToScreen(start + new Vector3(1f, 1.5f, 0)));
        // One second should be enough for the ship to close the gap; positions are compared to two
        // decimals.
        Run(1f);
        Assert.Equal(start.x + 1f, Ship.transform.position.x, 2);
        Assert.Equal(start.y + 1.5f, Ship.transform.position.y, 2);
    }

    /// <summary>
    /// The bounds come from the stub camera: half the view is 5 units high and 5 × 720/1280 =
    /// 2.8125 wide. So x = 2.8125 maps to pixel 360 + 2.8125 × 128 = 720, the right edge, and y =
    /// -5 is the bottom edge; -4 and -4.5 lie 1 and 0.5 unit above it.
    /// </summary>
    [Theory]
    [InlineData(false, true, 2.7f, 2.8125f)]   // mouse: right edge of the screen
    [InlineData(false, false, -3.9f, -4f)]     // mouse: bottom limit 1 unit above the edge
    [InlineData(true, false, -4.4f, -4.5f)]    // touch: bottom limit 0.5 unit above the edge
    public void SteeringStopsAtScreenBounds(bool touch, bool alongX, float inside, float bound)
    {
        Load("Lever1");
        Vector3 p = Ship.transform.position;
        // Each drag sends the captured point p as the held mouse, or as one touch with the given
        // phase, and runs a frame, so changes to p move the finger.
        void Drag(TouchPhase phase)
        {
            if (touch) Input.SetTouches(new Touch { phase = phase, position = ToScreen(p) });
            else Input.SetMouse(true, ToScreen(p));
            Engine.Step(Program.Step);
        }
        Drag(TouchPhase.Began);
        if (alongX) p.x = inside;
        else p.y = inside;
        // Fifty frames at the inside point let the ship settle there before the push past the
        // limit.
        for (int i = 0; i < 50; i++) Drag(TouchPhase.Moved);
        // Keep dragging past the limit in small steps.
        for (int i = 0; i < 25; i++)
        {
            // Twenty-five steps of 0.02 carry the finger 0.5 unit further out, e.g. x from 2.7 to
            // 3.2, well past 2.8125.
            if (alongX) p.x += Math.Sign(bound) * 0.02f;
            else p.y += Math.Sign(bound) * 0.02f;
            Drag(TouchPhase.Moved);
        }
        float reached = alongX ? Ship.transform.position.x : Ship.transform.position.y;
        // Signs are dropped so one check serves both the right and the bottom edge: the ship must
        // come within 0.01 of the inside point and stay strictly short of the bound.
        Assert.InRange(Math.Abs(reached), Math.Abs(inside) - 0.01f, Math.Abs(bound));
        Assert.True(Math.Abs(reached) < Math.Abs(bound));
    }

    // ---- 11. Pick-ups ----

    [Fact]
    public void PickUpsChangeWeaponHealAndScore()
    {
        Load("Lever1");
        ManagerController manager = ManagerController.Instance;
        PlayerControler player = PlayerControler.Ins;
        Vector3 at = Ship.transform.position;
        // The first item 2 sets weapon 2 with status text 1; the second, with the same id, raises
        // the status to 2.
        Drop(manager.listVatPham[2], at);
        Assert.Equal(2, player.id);
        Assert.Equal("1", GamePlayCanvas.Ins.LvBull.text);
        Drop(manager.listVatPham[2], at);
        Assert.Equal(2, player.status);
        Assert.Equal("2", GamePlayCanvas.Ins.LvBull.text);
        // Each health item adds 20, taking health from 50 to 70 and then to 90.
        manager.cur_Health = 50;
        Drop(manager.listVatPham[4], at);
        Assert.Equal(70, manager.cur_Health);
        // The recycled copy dropped on the same spot heals again.
        Drop(manager.listVatPham[4], at);
        Assert.Equal(90, manager.cur_Health);
        int score = player.ScorePlayer;
        Drop(manager.StarDiem, at);
        Assert.Equal(score + 5, player.ScorePlayer);
    }

    /// <summary>
    /// Rows are id, status, item, expected id and expected status. An item with the ship's own id
    /// adds one status, up to 4. Another weapon item switches the id and keeps the status. Item 3
    /// adds one status, up to 3, and leaves the id alone.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0, 0, 2)] // same id raises status
    [InlineData(0, 4, 0, 0, 4)] // ... up to 4
    [InlineData(1, 2, 1, 1, 3)]
    [InlineData(0, 3, 1, 1, 3)] // other id switches weapon, keeps status
    [InlineData(1, 1, 2, 2, 1)]
    [InlineData(2, 3, 2, 2, 4)]
    [InlineData(1, 2, 3, 1, 3)] // item 3 raises status only ...
    [InlineData(1, 3, 3, 1, 3)] // ... up to 3
    public void WeaponItemRules(int id, int status, int item, int newId, int newStatus)
    {
        Load("Lever1");
        PlayerControler.Ins.id = id;
        PlayerControler.Ins.status = status;
        Drop(ManagerController.Instance.listVatPham[item], Ship.transform.position);
        Assert.Equal(newId, PlayerControler.Ins.id);
        Assert.Equal(newStatus, PlayerControler.Ins.status);
        Assert.Equal(newStatus.ToString(), GamePlayCanvas.Ins.LvBull.text);
    }

    [Fact]
    public void MagnetPullsHealthAndStarsToTheShip()
    {
        Load("Lever1");
        ManagerController manager = ManagerController.Instance;
        Vector3 at = Ship.transform.position;
        manager.cur_Health = 50;
        int score = PlayerControler.Ins.ScorePlayer;
        // Beside the ship, out of reach of its Eat collider but inside the magnet.
        manager.listVatPham[4].Spawn(at + new Vector3(1.2f, 0, 0), Quaternion.identity);
        manager.StarDiem.Spawn(at + new Vector3(-1.2f, 0, 0), Quaternion.identity);
        // Unlike Drop, these copies are spawned without a step. The weapon item sits about 1.27
        // units off diagonally, and 0.6 s should pull all three in: +20 health, +5 score and
        // weapon 2.
        manager.listVatPham[2].Spawn(at + new Vector3(0.9f, -0.9f, 0), Quaternion.identity);
        Run(0.6f);
        Assert.Equal(70, manager.cur_Health);
        Assert.Equal(score + 5, PlayerControler.Ins.ScorePlayer);
        Assert.Equal(2, PlayerControler.Ins.id);
    }

    [Theory]
    [InlineData(5)] // "TangRocket", by name
    [InlineData(6)] // "MangBaove", by tag
    public void RocketAndShieldItemsBurstOnTheShip(int item)
    {
        Load("Lever1");
        GameObject copy = Drop(ManagerController.Instance.listVatPham[item], Ship.transform.position);
        Assert.False(copy.activeSelf);
        Assert.NotNull(GameObject.Find("ExplosionItem(Clone)"));
    }

    // ---- 12. Ultimate and shield ----

    [Fact]
    public void UltimateAndShieldLastFiveSeconds()
    {
        // Two of each item are saved before loading, so one click each leaves 1 in both prefs and
        // both labels.
        PlayerPrefs.SetInt("Itemulti", 2);
        PlayerPrefs.SetInt("Itemprotect", 2);
        Load("Lever1");
        GameObject shield = healthBar.Instance.Baoveobj;
        Click("Ultimate");
        Click("Protect");
        Assert.Equal(1, PlayerPrefs.GetInt("Itemulti"));
        Assert.Equal(1, PlayerPrefs.GetInt("Itemprotect"));
        Assert.Equal("1", healthBar.Instance.textUlti.text);
        Assert.Equal("1", healthBar.Instance.textProtect.text);
        // Running 4.9 s and then 0.2 s more brackets the five-second end: status 5 and the shield
        // hold before it, and status 4 with no shield follow after.
        Run(4.9f);
        Assert.Equal(5, PlayerControler.Ins.status);
        Assert.True(shield.activeSelf);
        Run(0.2f);
        Assert.Equal(4, PlayerControler.Ins.status);
        Assert.False(shield.activeSelf);
    }

    [Theory]
    [InlineData("Ultimate", "Itemulti")]
    [InlineData("Protect", "Itemprotect")]
    public void ButtonIsDisabledWhenNoItemIsLeft(string button, string key)
    {
        PlayerPrefs.SetInt(key, 1);
        Load("Lever1");
        Assert.True(GameObject.Find(button).GetComponent<Button>().enabled);
        Click(button);
        Assert.False(GameObject.Find(button).GetComponent<Button>().enabled);
        // A click on the disabled button must not spend another item, so the saved count stays 0;
        // the reload then checks that the disabled state is rebuilt from that saved 0.
        Click(button);
        Assert.Equal(0, PlayerPrefs.GetInt(key));
        Load("Lever1");
        Assert.False(GameObject.Find(button).GetComponent<Button>().enabled);
    }

    [Fact]
    public void ShieldRemovesOnlyEnemyBullets()
    {
        PlayerPrefs.SetInt("Itemprotect", 1);
        Load("Lever1");
        Click("Protect");
        float health = ManagerController.Instance.cur_Health;
        Vector3 at = Ship.transform.position;
        // The enemy bullet lands on the ship and the player's bullet 0.7 unit to its side; one
        // step must remove only the enemy bullet and cost no health.
        GameObject enemyBullet = Scenes.Find("DanEnemy0").Spawn(at, Quaternion.identity);
        GameObject playerBullet = Scenes.Find("Dan1").Spawn(at + new Vector3(0.7f, 0, 0), Quaternion.identity);
        Engine.Step(Program.Step);
        Assert.False(enemyBullet.activeSelf);
        Assert.True(playerBullet.activeSelf);
        Assert.Equal(health, ManagerController.Instance.cur_Health);
    }

    // ---- 13. Pause ----

    [Fact]
    public void EscapePausesAndResumeRestartsTime()
    {
        // Saved level 3 should show up as the pause panel's Level: 3 label.
        PlayerPrefs.SetInt("levelgame", 3);
        Load("Lever1");
        Pause pause = Scenes.Get<Pause>();
        int ads = API.ShowFullAsked;
        // Per Input, a pressed key is down in the next step, so a single step opens the pause
        // panel and requests one full-screen ad.
        Input.PressKey(KeyCode.Escape);
        Engine.Step(Program.Step);
        Assert.True(pause.popUpPause.activeSelf);
        Assert.Equal("Level: 3", pause.ShowLevel.text);
        Assert.Equal(ads + 1, API.ShowFullAsked);
        // While the game is paused, Time.time stands still across the half second; after Resume it
        // moves again.
        float time = Time.time;
        Run(0.5f);
        Assert.Equal(time, Time.time);
        Click("BtnResume");
        Assert.False(pause.popUpPause.activeSelf);
        Run(0.1f);
        Assert.True(Time.time > time);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PauseDoesNothingWhileWinOrLoseShows(bool win)
    {
        Load("Lever1");
        // Either end-of-game flag must turn the pause button into a no-op: no panel, time scale
        // left at 1 and no ad requested.
        if (win) ManagerController.Instance.isShowWin = true;
        else ManagerController.Instance.isShowGameOver = true;
        int ads = API.ShowFullAsked;
        Click("BtnPause");
        Assert.False(Scenes.Get<Pause>().popUpPause.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(ads, API.ShowFullAsked);
    }

    [Fact]
    public void PopUpTogglesPause()
    {
        Load("Lever1");
        PopUp popUp = Scenes.Get<PopUp>();
        popUp.PauseScreen();
        Assert.Equal(0f, Time.timeScale);
        popUp.PauseScreen();
        Assert.Equal(1f, Time.timeScale);
    }

    // ---- 14. Pets and rockets ----

    const string Wings = "{\"List\":[{\"Level\":4,\"Open\":true},{\"Level\":4,\"Open\":true},{\"Level\":4,\"Open\":true},{\"Level\":4,\"Open\":true},{\"Level\":4,\"Open\":true}]}";

    [Fact]
    public void PetsAndRocketsFire()
    {
        // Wings has five entries, all open at level 4, so only the chosen wing decides how the
        // pets fire.
        PlayerPrefs.SetString("WingsInfor", Wings);
        PlayerPrefs.SetInt("SelectedWing", 1);
        Load("Lever1");
        // Wing 1: three shots a pet, the side ones at 15 degrees either way.
        List<DanControler> shots = Shots(DanControler.TypeDan.Dan4);
        // Two pets of three shots give 6 shots at load; two shots near 15 degrees means one per
        // pet, and the -15 ones read as 345 through ZAngle.
        Assert.Equal(6, shots.Count);
        Assert.Equal(2, shots.Count(s => Math.Abs(ZAngle(s.transform) - 15f) < 0.1f));
        // Rockets are counted by their Rocket tag among the Dan3 shots; the total should grow from
        // 6 to 12 between 0.54 s and 1.34 s.
        Run(0.54f);
        Assert.Equal(6, Shots(DanControler.TypeDan.Dan3).Count(s => s.tag == "Rocket"));
        Run(0.8f);
        Assert.Equal(12, Shots(DanControler.TypeDan.Dan3).Count(s => s.tag == "Rocket"));
    }

    /// <summary>
    /// Rows are wing, shots per pet, shot type and Pet1's fireRate; with two pets the count at load
    /// is twice the second column, e.g. 2 × 3 = 6 for wing 1.
    /// </summary>
    [Theory]
    [InlineData(0, 2, DanControler.TypeDan.Dan4, 0.16f)]
    [InlineData(1, 3, DanControler.TypeDan.Dan4, 0.26f)]
    [InlineData(2, 1, DanControler.TypeDan.Dan4, 0.26f)]
    [InlineData(3, 1, DanControler.TypeDan.Dan5, 0.36f)]
    public void PetsFireByWingAndLevel(int wing, int perPet, DanControler.TypeDan type, float rate)
    {
        PlayerPrefs.SetString("WingsInfor", Wings);
        PlayerPrefs.SetInt("SelectedWing", wing);
        Load("Lever1");
        Assert.Equal(2 * perPet, Shots(type).Count);
        Assert.Equal(rate, Scenes.Find("Pet1").GetComponent<Pet_Script>().fireRate, 4);
    }

    [Fact]
    public void Dan5ShotSplitsInFourOnAnEnemy()
    {
        Load("Lever1");
        // Waits up to 3 s for a path enemy to become active, so the shot has a target.
        Assert.True(RunUntil(() => SpawnEnemyPath.Ins.listobj.Any(o => o.activeInHierarchy), 3f));
        GameObject enemy = SpawnEnemyPath.Ins.listobj.First(o => o.activeInHierarchy);
        Scenes.Find("PetShot5").Spawn(enemy.transform.position, Quaternion.identity);
        Engine.Step(Program.Step);
        // Shots under 1 degree are left out, and the rest are sorted so the four split pieces can
        // be compared with the diagonals in order; rounding absorbs float error.
        float[] angles = Shots(DanControler.TypeDan.Dan4).Select(s => ZAngle(s.transform))
            .Where(a => a > 1f).OrderBy(a => a).ToArray();
        Assert.Equal(new[] { 45f, 135f, 225f, 315f }, angles.Select(a => (float)Math.Round(a)));
    }

    // ---- 15. Sound ----

    [Fact]
    public void SoundAddsASourceWhenAllAreBusy()
    {
        Load("Home");
        SoundController sound = SoundController.Instance;
        sound.PlaySoundEffect(Sounds.star);
        sound.PlaySoundEffect(Sounds.button);
        sound.PlaySoundEffect(Sounds.eat);
        // Three plays still leave three sources; the fourth comes while all three are still
        // playing and adds a source.
        Assert.Equal(3, sound.Sources.Count);
        sound.PlaySoundEffect(Sounds.Danplayer);
        Assert.Equal(4, sound.Sources.Count);
        AudioSource added = sound.Sources[3];
        Assert.Same(sound.Danplayer, added.clip);
        Assert.True(added.isPlaying);
        // Only the Danplayer clip plays at 0.3; the three earlier sources stay at 1.
        Assert.Equal(0.3f, added.volume);
        Assert.All(sound.Sources.Take(3), s => Assert.Equal(1f, s.volume));
    }

    [Fact]
    public void IdleSourceIsReusedAtFullVolume()
    {
        Load("Home");
        SoundController sound = SoundController.Instance;
        sound.PlaySoundEffect(Sounds.Danplayer);
        Assert.Equal(0.3f, sound.Sources[0].volume);
        // After 0.2 s the Danplayer sound should have ended, since isPlaying lasts only the clip's
        // length. So the star should reuse source 0 and set its volume back to 1 instead of adding
        // a source.
        Run(0.2f);
        sound.PlaySoundEffect(Sounds.star);
        Assert.Equal(3, sound.Sources.Count);
        Assert.Same(sound.star, sound.Sources[0].clip);
        Assert.Equal(1f, sound.Sources[0].volume);
    }

    // ---- 16. Remove ads ----

    [Fact]
    public void UnpaidRemoveAdsKeepsAdsAndButton()
    {
        var logs = new List<string>();
        // Every logged message is collected so the failed purchase can be found; the event is
        // static, so the listener is removed in finally.
        Application.LogCallback log = (message, stack, type) => logs.Add(message);
        Application.logMessageReceived += log;
        try
        {
            Load("Home");
            GameObject button = Scenes.Find("BtnRemoveAds");
            int banner = API.HideBannerAsked;
            Click("BtnRemoveAds");
            // The failed purchase must change nothing: the button stays usable, ads stay on, no
            // banner is hidden and remove_ads is not saved.
            Assert.Contains(logs, m => m.StartsWith("OnPurchaseFailed"));
            Assert.True(button.GetComponent<Button>().interactable);
            Assert.True(button.GetComponent<IAPButton>().enabled);
            Assert.False(API.IsRemoveAds);
            Assert.Equal(banner, API.HideBannerAsked);
            Assert.Equal(0, PlayerPrefs.GetInt("remove_ads"));
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
    }

    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    [InlineData(RuntimePlatform.Android, false)]
    public void RestoreFindsNothing(RuntimePlatform platform, bool restoreRuns)
    {
        // Application.platform is static, so it is set back to its default, Android, in finally.
        Application.platform = platform;
        try
        {
            // The listener is attached after the load but before any step. On iPhone the callback
            // should get an empty list; on Android it should never fire, so restored stays null.
            SceneManager.LoadScene("Home");
            List<string> restored = null;
            UnityIap.Instance.OnRestoreComplete += list => restored = list;
            Engine.Step(Program.Step);
            if (restoreRuns) Assert.Empty(restored);
            else Assert.Null(restored);
            Assert.True(CanvasController.Ins.BtnRemoveAds.interactable);
            Assert.False(API.IsRemoveAds);
        }
        finally
        {
            Application.platform = RuntimePlatform.Android;
        }
    }

    /// <summary>
    /// Either a saved remove_ads of 1 or the helper's flag alone should make the remove-ads button
    /// not interactable.
    /// </summary>
    [Theory]
    [InlineData(true, false)]  // saved by ItemInap
    [InlineData(false, true)]  // flag of the ad helper, read by CanvasController
    public void RemovedAdsDisableTheButton(bool saved, bool flag)
    {
        if (saved) PlayerPrefs.SetInt("remove_ads", 1);
        API.IsRemoveAds = flag;
        Load("Home");
        Assert.False(Scenes.Find("BtnRemoveAds").GetComponent<Button>().interactable);
    }

    // ---- 17. Leaderboard ----

    [Fact]
    public void LeaderboardShownAndEndlessScorePosted()
    {
        Load("Home");
        int shown = GPS.Ins.LeaderboardShown;
        Click("BtnBXH");
        Assert.Equal(shown + 1, GPS.Ins.LeaderboardShown);

        // Mode 1 selects the endless game whose score is posted; the star gives it a score of at
        // least 5.
        PlayerPrefs.SetInt("Mode", 1);
        Load("Lever1");
        Drop(ManagerController.Instance.StarDiem, Ship.transform.position);
        ManagerController.Instance.cur_Health = 1;
        int posted = GPS.Ins.Posted.Count;
        // Five bullets in one step: the first ends the game, the rest find the ship gone.
        for (int i = 0; i < 5; i++) Scenes.Find("DanEnemy0").Spawn(Ship.transform.position, Quaternion.identity);
        Engine.Step(Program.Step);
        // The lost panel may appear some time after death, so up to 3.5 s is allowed. The test
        // then expects exactly one post, equal to the final score, and the same value saved as
        // HighScoreEndless.
        Assert.True(RunUntil(() => healthBar.Instance.popUpLost.activeSelf, 3.5f));
        int score = PlayerControler.Ins.ScorePlayer;
        Assert.True(score >= 5);
        Assert.Equal(posted + 1, GPS.Ins.Posted.Count);
        Assert.Equal(score, GPS.Ins.Posted.Last().Value);
        Assert.Equal(score, PlayerPrefs.GetInt("HighScoreEndless"));
    }

    // ---- 18. Back button ----

    [Fact]
    public void BackButtonQuitsWhenNoAdShows()
    {
        // Loading Home should load exactly one StartApp ad.
        int loaded = StartAppWrapper.AdsLoaded;
        Load("Home");
        Assert.Equal(loaded + 1, StartAppWrapper.AdsLoaded);
        // Per Input, the key is down in the first step and up in the second; the quit is expected
        // only after the second.
        Input.PressKey(KeyCode.Escape);
        Engine.Step(Program.Step);
        Assert.False(Application.quitRequested);
        Engine.Step(Program.Step);
        Assert.True(Application.quitRequested);
    }

    // ---- 19. Save files ----

    [Serializable]
    public class Progress
    {
        public int Level;
        public string Name;
        public List<int> Stars = new List<int>();
    }

    [Fact]
    public void SaveFileRoundTripsAndMissingReadsDefault()
    {
        // Reading persistentDataPath creates the save folder; the file is expected there as
        // progress.sk.
        string dir = Application.persistentDataPath;
        ReadWriteFile.SaveList(new Progress { Level = 7, Name = "ace", Stars = { 3, 1 } }, "progress");
        Assert.True(File.Exists(Path.Combine(dir, "progress.sk")));
        Progress back = ReadWriteFile.ReadList<Progress>("progress");
        Assert.Equal(7, back.Level);
        Assert.Equal("ace", back.Name);
        Assert.Equal(new[] { 3, 1 }, back.Stars);
        ReadWriteFile.DeleteFile("progress");
        Assert.False(File.Exists(Path.Combine(dir, "progress.sk")));
        // After the file is deleted, reading gives null rather than an empty Progress.
        Assert.Null(ReadWriteFile.ReadList<Progress>("progress"));
    }

    // ---- 20. Moving backgrounds ----

    [Fact]
    public void BackgroundsScrollAndPlanetTurns()
    {
        Load("Lever1");
        Material map = Scenes.Get<ScrollingBackground>().GetComponent<MeshRenderer>().material;
        Run(0.5f);
        // The offset should move 0.5 per second of Time.time and the planet 10 degrees per second;
        // ZAngle's wrap causes no trouble while Time.time stays under 36 s.
        Assert.Equal(Time.time * 0.5f, map.mainTextureOffset.y, 4);
        Assert.Equal(Time.time * 10f, ZAngle(Scenes.Find("Planet").transform), 2);

        Load("MapLevel");
        ScrollRect scroll = Scenes.Get<ScrollRect>();
        Material background = Scenes.Get<ScrollLevel>().IMG.material;
        // Setting normalizedPosition raises onValueChanged, and the background takes only the y
        // value: (0.3, 0.4) gives an offset of (0, 0.4).
        scroll.normalizedPosition = new Vector2(0.3f, 0.4f);
        Assert.Equal(new Vector2(0, 0.4f), background.mainTextureOffset);
        scroll.normalizedPosition = new Vector2(0.8f, 0.1f);
        Assert.Equal(new Vector2(0, 0.1f), background.mainTextureOffset);
    }

    [Fact]
    public void EachMapShowsItsOwnOverlay()
    {
        Load("Lever1");
        ScrollingBackground background = Scenes.Get<ScrollingBackground>();
        var seen = new HashSet<Material>();
        for (int i = 0; i < 20; i++)
        {
            // Turning the object off and on twenty times should land on both maps, each showing
            // only its own overlay; the set should end with 2 distinct materials.
            background.gameObject.SetActive(false);
            background.gameObject.SetActive(true);
            Material map = background.GetComponent<MeshRenderer>().material;
            seen.Add(map);
            Assert.Equal(map == background.mat1, background.matphu1.activeSelf);
            Assert.Equal(map == background.mat2, background.matphu2.activeSelf);
        }
        Assert.Equal(2, seen.Count);
    }
}
