/*
 * Drives one scripted run of the game with no player. It registers the scene builder, loads Home
 * and clicks through the menus by object name, stepping the engine between clicks so that newly
 * shown screens can take input. It then plays fixed-length frames while sweeping the held mouse,
 * and prints a line whenever a round starts, a wave spawns, or kills or health change. The run
 * ends when the win or lose popup appears or the time cap runs out. It returns 1 when the chosen
 * level does not start and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the engine would: loads "Home", then plays the campaign level N clicked on
/// the level map (argument, default 1) or, with "endless", endless mode from the main screen. A
/// player holds the mouse and sweeps the ship from side to side.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame passed to every Engine.Step; the play loop also advances its clock by this
    /// amount, so the 600 s campaign cap is 600 / 0.02 = 30,000 frames.
    /// </summary>
    public const float Step = 0.02f;

    public static int Main(string[] args)
    {
        bool endless = args.Length > 0 && args[0] == "endless";
        // "endless" is checked first; any other first argument goes to int.Parse, which throws on
        // non-numeric text, and no argument means level 1.
        int level = !endless && args.Length > 0 ? int.Parse(args[0]) : 1;
        // Only errors and exceptions reach the console, so the printed output stays limited to the
        // run's own report lines.
        Application.logMessageReceived += (message, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error) Console.WriteLine("[" + type + "] " + message);
        };
        Scenes.Register();
        SceneManager.LoadScene("Home");
        Engine.Step(Step);
        Click("BtnPlay");
        Engine.Step(Step);
        if (endless)
        {
            Click("BtnEndless");
            Click("BtnStartEndless");
        }
        else
        {
            Click("BtnCampaign");
            Engine.Step(Step);
            Click(level.ToString());
            // If the level click did not load the play scene, the level is reported as locked,
            // with the saved MaxLevel shown for comparison.
            if (SceneManager.GetActiveScene().name != "Lever1")
            {
                Console.WriteLine("Level " + level + " is locked (MaxLevel " + PlayerPrefs.GetInt("MaxLevel", 1) + ").");
                return 1;
            }
        }
        Console.WriteLine(endless ? "Endless mode" : "Level " + level);
        // Endless runs get 900 seconds and campaign runs 600 before the loop reports TIME UP.
        return Play(endless ? 900f : 600f);
    }

    /// <summary>A player's click on the active button of that name.</summary>
    public static void Click(string name)
    {
        // A missing or inactive object, or one without a Button, makes the click do nothing
        // without any error.
        GameObject.Find(name)?.GetComponent<Button>()?.OnPointerClick();
    }

    /// <summary>Moves the held mouse so that the ship sweeps from side to side, then runs a frame.</summary>
    public static void Frame(float seconds)
    {
        // x swings between 360 - 220 = 140 and 360 + 220 = 580 with a period of about 2π / 1.3 ≈
        // 4.8 s; at 0 s the ship is held at the centre, x = 360.
        float x = 360f + 220f * (float)Math.Sin(seconds * 1.3);
        Input.SetMouse(true, new Vector3(x, 200f, 0));
        Engine.Step(Step);
    }

    static int Play(float cap)
    {
        ManagerController manager = ManagerController.Instance;
        SpawnEnemyPath spawner = SpawnEnemyPath.Ins;
        // wave = -1 means no wave has been reported for the current round. health = -1 makes the
        // first frame print a report unless the real health also happens to be -1.
        int kills = 0, tong = 0, wave = -1, spawned = 0, rounds = 0;
        float health = -1;
        List<List<int>> waves = null;
        float seconds = 0;
        for (; seconds < cap; seconds += Step)
        {
            Frame(seconds);
            // The comparison is by reference: any new list object assigned to listInt marks a new
            // round. The tong baseline is resynced here so that a reset of tong between rounds is
            // not counted as kills.
            if (manager.listInt != waves && manager.listInt.Count > 0)
            {
                waves = manager.listInt;
                wave = -1;
                tong = spawner.tong;
                if (manager.Endless) Console.WriteLine($"{seconds,6:F1}s round {++rounds}: level {spawner.levelgame}, LvEndless {spawner.LvEndless}");
            }
            // A wave is reported only on the frame the spawner's object list grows. The bound
            // check on _indexTurnEnemy keeps waves[wave] inside the list.
            if (spawner.listobj.Count > spawned)
            {
                spawned = spawner.listobj.Count;
                if (spawner._indexTurnEnemy != wave && spawner._indexTurnEnemy < waves.Count)
                {
                    wave = spawner._indexTurnEnemy;
                    Console.WriteLine($"{seconds,6:F1}s wave {wave + 1}/{waves.Count} spawned: enemies {string.Join(",", waves[wave])}");
                }
            }
            bool changed = manager.cur_Health != health;
            // Kills are inferred from drops in spawner.tong: if it falls from 5 to 3, two kills
            // are added. Rises add nothing.
            if (spawner.tong < tong)
            {
                kills += tong - spawner.tong;
                changed = true;
            }
            tong = spawner.tong;
            if (changed)
            {
                health = manager.cur_Health;
                Console.WriteLine($"{seconds,6:F1}s kills {kills}, score {PlayerControler.Ins.ScorePlayer}, health {health}");
            }
            if (manager.popUpWin.activeSelf || healthBar.Instance.popUpLost.activeSelf) break;
        }
        // The win popup is checked first, so if both popups are showing the outcome is WIN.
        string outcome = manager.popUpWin.activeSelf ? "WIN" : healthBar.Instance.popUpLost.activeSelf ? "LOSE" : "TIME UP";
        Console.WriteLine($"{seconds,6:F1}s {outcome}: kills {kills}, score {PlayerControler.Ins.ScorePlayer}");
        if (manager.Endless)
        {
            Console.WriteLine($"Rounds reached {rounds} (LvEndless {spawner.LvEndless}), best endless score {PlayerPrefs.GetInt("HighScoreEndless")}");
        }
        else
        {
            // The campaign results are read back from the PlayerPrefs keys that
            // ManagerController.ShowWin writes, so they show what was saved rather than what was
            // counted here.
            int n = manager.levelgame;
            Console.WriteLine($"Saved: MaxLevel {PlayerPrefs.GetInt("MaxLevel", 1)}, ScoreLevel{n} {PlayerPrefs.GetInt("ScoreLevel" + n)}, " +
                $"HighScore {PlayerPrefs.GetInt("HighScore")}, Money {PlayerPrefs.GetInt("Money")}");
        }
        return 0;
    }
}
