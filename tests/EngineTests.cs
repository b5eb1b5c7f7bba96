using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void PlayerInfoDataSurvivesARestart()
    {
        PlayerInfo.Instance.myData.gem = 42;
        PlayerInfo.Instance.myData.highScore[0] = 7;
        PlayerInfo.Instance.SaveData();

        PlayerLoop.ResetWorld();
        Program.Start();

        Assert.Equal(42, (int)PlayerInfo.Instance.myData.gem);
        Assert.Equal(7, PlayerInfo.Instance.myData.highScore[0]);
    }
}
