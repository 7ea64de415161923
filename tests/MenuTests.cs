/*
 * Checks the menu flow: the canvas screen switches, the level map's buttons, sprites and stars,
 * power upgrades bought with the game's own price list, and the main screen's popups and scene
 * loads. Each test seeds PlayerPrefs first, then loads a scene, so the scripts read those values
 * as they start. It then drives the UI with Click, GoX calls and single engine steps. It asserts
 * on both the saved prefs and the visible widgets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The comma-separated price lists under Resources, read as the game reads them.</summary>
static class Prices
{
    /// <summary>
    /// Reads Resources/&lt;resource&gt;.txt beside the test binaries, splits on commas and parses
    /// each field, so "10,20,30" gives {10, 20, 30}. A blank or non-numeric field makes int.Parse
    /// throw, failing the test.
    /// </summary>
    public static int[] Of(string resource) =>
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", resource + ".txt")).Split(',').Select(int.Parse).ToArray();
}

public class MenuTests : GameTest
{
    /// <summary>
    /// Indices of the active entries of canvas.Scenes in ascending order, so {0} means screen 0 is
    /// the only one shown.
    /// </summary>
    static int[] ActiveScreens(CanvasController canvas) =>
        Enumerable.Range(0, canvas.Scenes.Count).Where(i => canvas.Scenes[i].activeSelf).ToArray();

    [Fact]
    public void EachMenuCallShowsOnlyItsScreen()
    {
        Load("Home");
        CanvasController canvas = CanvasController.Ins;
        Assert.Equal(new[] { 0 }, ActiveScreens(canvas));
        // Each call starts from the screen the previous one left. The list ends on GoHome, so the
        // play-screen checks below start from Home.
        var moves = new (Action go, int screen)[] { (canvas.GoMain, 1), (canvas.GoMapLv, 2), (canvas.GoShop, 3), (canvas.GoHome, 0) };
        foreach (var (go, screen) in moves)
        {
            go();
            // One engine step lets the switch settle before the active set is compared.
            Engine.Step(Program.Step);
            Assert.Equal(new[] { screen }, ActiveScreens(canvas));
        }

        // The play screen reads Mode as it wakes, so it must already be saved.
        canvas.GoGamePlayEndless();
        Assert.Equal(new[] { 4 }, ActiveScreens(canvas));
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        Assert.True(ManagerController.Instance.Endless);
        canvas.GoHome();
        canvas.GoGamePlay();
        Engine.Step(Program.Step);
        // Switching from Home to campaign play must save Mode 0 again and clear Endless, undoing
        // the endless run just above.
        Assert.Equal(new[] { 4 }, ActiveScreens(canvas));
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        Assert.False(ManagerController.Instance.Endless);
    }

    [Fact]
    public void LevelMapOpensOnlyUnlockedLevels()
    {
        // Levels 1 to 3 are unlocked. Mode 1 is saved so the final Endless check proves a level
        // click resets it.
        PlayerPrefs.SetInt("MaxLevel", 3);
        PlayerPrefs.SetInt("Mode", 1);
        Load("MapLevel");
        // A second map in the same session numbers its buttons from 1 again.
        Load("MapLevel");
        Transform levels = Scenes.Get<LevelControler>().transform;
        // Exactly 40 buttons, named "1" to "40" in child order.
        Assert.Equal(Enumerable.Range(1, 40).Select(i => i.ToString()), levels.Cast<Transform>().Select(t => t.name));

        // Level 4 is above MaxLevel: the click neither loads a scene nor saves levelgame, which
        // stays at GetInt's default 0.
        Click("4");
        Assert.Equal("MapLevel", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("levelgame"));

        Click("3");
        Assert.Equal("Lever1", SceneManager.GetActiveScene().name);
        Assert.Equal(3, PlayerPrefs.GetInt("levelgame"));
        Assert.Equal(1, PlayerPrefs.GetInt("statusDan"));
        // A level click plays a campaign game, even after an endless one.
        Assert.False(ManagerController.Instance.Endless);
    }

    [Fact]
    public void LevelMapSpritesFollowMaxLevel()
    {
        // With MaxLevel 6 and level 3 in play, the checks cover an open level, the boss level 5,
        // locked ones above 6 and the current one.
        PlayerPrefs.SetInt("MaxLevel", 6);
        PlayerPrefs.SetInt("levelgame", 3);
        Load("MapLevel");
        LevelControler map = Scenes.Get<LevelControler>();
        Sprite SpriteOf(string level) => Scenes.Find(level).GetComponent<Image>().sprite;
        foreach (string open in new[] { "1", "2", "4", "6" }) Assert.Same(map.lvOn, SpriteOf(open));
        Assert.Same(map.lvBoss, SpriteOf("5"));
        Assert.Same(map.lvLock, SpriteOf("7"));
        Assert.Same(map.lvLock, SpriteOf("10"));
        // The level being played keeps the sprite the scene gave it: lvPlay.
        Assert.Same(map.lvPlay, SpriteOf("3"));
        // Even a locked button shows its own number in child 4's Text.
        Assert.Equal("7", Scenes.Find("7").transform.GetChild(4).GetComponent<Text>().text);
    }

    /// <summary>Each unlocked level button shows the stars of its own level's saved score.</summary>
    [Fact]
    public void LevelStarsFollowTheSavedScore()
    {
        PlayerPrefs.SetInt("MaxLevel", 4);
        PlayerPrefs.SetInt("levelgame", 2);
        // Level 5 is locked.
        int[] scores = { 1200, 350, 150, 500, 1000 };
        for (int i = 0; i < scores.Length; i++) PlayerPrefs.SetInt("ScoreLevel" + (i + 1), scores[i]);
        Load("MapLevel");
        // One digit per star1, star2, star3, with 1 meaning active. Saved scores 1200, 350, 150
        // and 500 show as "001", "010", "100" and "010". Level 5's 1000 shows no stars because it
        // is locked.
        string[] stars = { "001", "010", "100", "010" };
        for (int level = 1; level <= 40; level++)
        {
            levelitem item = Scenes.Find(level.ToString()).GetComponent<levelitem>();
            string shown = string.Concat(new[] { item.star1, item.star2, item.star3 }.Select(s => s.activeSelf ? '1' : '0'));
            Assert.Equal(level <= 4 ? stars[level - 1] : "000", shown);
        }
    }

    [Fact]
    public void PowerUpgradePaysTheNextCost()
    {
        int[] cost = Prices.Of("upgrade");
        // Enough for one upgrade at cost[3], leaving cost[4] - 1, which is one short of the next
        // upgrade.
        int money = cost[3] + cost[4] - 1;
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetInt("PU", 2);
        PlayerPrefs.SetInt("index", 3);
        Load("Home");
        Click("BtnPlay");
        ActionBtnMapLevel main = Scenes.Get<ActionBtnMapLevel>();
        Assert.Equal(money.ToString(), main.money.text);
        // The shown power level is one above PU: PU 2 shows "3", and after the purchase PU 3 shows
        // "4".
        Assert.Equal("3", main.LvPower.text);
        Assert.Equal(cost[3].ToString(), main.TextCost.text);
        Assert.Equal(3, main.Power1.Count(p => p.activeSelf));

        Click("BtnPow");
        Assert.Equal(cost[4] - 1, PlayerPrefs.GetInt("Money"));
        Assert.Equal((cost[4] - 1).ToString(), main.money.text);
        Assert.Equal(3, PlayerPrefs.GetInt("PU"));
        Assert.Equal("4", main.LvPower.text);
        Assert.Equal(cost[4].ToString(), main.TextCost.text);
        Assert.Equal(4, main.Power1.Count(p => p.activeSelf));

        // One short of the next cost: nothing is paid or raised.
        Click("BtnPow");
        Assert.Equal(10, PlayerPrefs.GetInt("ScoreDan"));
        Assert.Equal(cost[4] - 1, PlayerPrefs.GetInt("Money"));
        Assert.Equal(3, PlayerPrefs.GetInt("PU"));
        Assert.Equal(4, PlayerPrefs.GetInt("index"));
        Assert.Equal(cost[4].ToString(), main.TextCost.text);
        Assert.Equal(4, main.Power1.Count(p => p.activeSelf));
    }

    [Fact]
    public void PowerStopsAtNineAfterPayingEachCostInTurn()
    {
        int[] cost = Prices.Of("upgrade");
        // The ten clicks pay cost[0] to cost[9] in turn, so exactly 100 is left when power tops
        // out.
        PlayerPrefs.SetInt("Money", cost.Take(10).Sum() + 100);
        Load("Home");
        Click("BtnPlay");
        ActionBtnMapLevel main = Scenes.Get<ActionBtnMapLevel>();
        Assert.Equal("0", main.LvPower.text);
        for (int i = 0; i < 10; i++)
        {
            int before = PlayerPrefs.GetInt("Money");
            Click("BtnPow");
            Assert.Equal(before - cost[i], PlayerPrefs.GetInt("Money"));
        }
        Assert.Equal(9, PlayerPrefs.GetInt("PU"));
        Assert.Equal("10", main.LvPower.text);
        Assert.All(main.Power1, p => Assert.True(p.activeSelf));

        // An eleventh click at the cap changes neither money, PU nor index.
        Click("BtnPow");
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
        Assert.Equal(9, PlayerPrefs.GetInt("PU"));
        Assert.Equal(10, PlayerPrefs.GetInt("index"));
    }

    [Fact]
    public void MainScreenPopupsAndEndlessStart()
    {
        Load("Home");
        Click("BtnPlay");
        ActionBtnMapLevel main = Scenes.Get<ActionBtnMapLevel>();
        Click("BtnShop");
        Assert.True(main.PopupShop.activeSelf);
        Assert.False(main.StartEndless.gameObject.activeSelf);
        Click("BtnExit");
        Assert.False(main.PopupShop.activeSelf);
        Click("BtnUpgrade");
        Assert.True(main.PopupUpgrade.activeSelf);
        Click("BtnExit");
        Assert.False(main.PopupUpgrade.activeSelf);

        // Endless reuses PopupShop with the StartEndless button shown and the main group hidden.
        Click("BtnEndless");
        Assert.False(main.GroupMain.activeSelf);
        Assert.True(main.PopupShop.activeSelf);
        Assert.True(main.StartEndless.gameObject.activeSelf);
        // Back from the endless popup returns to the main group instead of leaving.
        Click("BtnBack");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.True(main.GroupMain.activeSelf);
        Assert.False(main.PopupShop.activeSelf);
        Assert.False(main.StartEndless.gameObject.activeSelf);

        Click("BtnEndless");
        // Starting endless saves Mode 1 before the play scene loads.
        Click("BtnStartEndless");
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        Assert.Equal("Lever1", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("BtnCampaign", "MapLevel")]
    [InlineData("BtnBack", "Home")]
    public void MainScreenButtonLoadsScene(string button, string scene)
    {
        Load("Home");
        Click("BtnPlay");
        Click(button);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // After either load, no object named MainScreen is left in the scene.
        Assert.Null(GameObject.Find("MainScreen"));
    }
}
