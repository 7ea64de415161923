using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void CampaignLevelOneIsWon()
    {
        // A fighter bought up to level 10 survives the sweep.
        PlayerPrefs.SetString("FightersInfor", "{\"List\":[{\"Level\":1,\"Open\":true},{\"Level\":1},{\"Level\":10,\"Open\":true}]}");
        PlayerPrefs.SetInt("SelectedFighter", 2);
        Load("Home");
        Click("BtnPlay");
        Click("BtnCampaign");
        Engine.Step(Program.Step);
        Click("1");
        float t = 0;
        while (t < 120 && !ManagerController.Instance.isShowWin && !ManagerController.Instance.isShowGameOver)
        {
            Program.Frame(t);
            t += Program.Step;
        }
        Assert.True(ManagerController.Instance.popUpWin.activeSelf, $"t={t} health={ManagerController.Instance.cur_Health} lost={healthBar.Instance.popUpLost.activeSelf} tong={SpawnEnemyPath.Ins.tong} dem={SpawnEnemyPath.Ins.dem} turn={SpawnEnemyPath.Ins._indexTurnEnemy}");
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
    }
}
