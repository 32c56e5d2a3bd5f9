using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void NewAccountRegistersLogsInCreatesItsRoleAndEntersTheGame()
    {
        Player player = EnterGame("alice");

        Assert.Equal("alice", player.name);
        Assert.Equal("icon" + player.iconId, player.icon);
        Assert.Equal(1, player.level);
        Assert.False(Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);
        Assert.Equal("alice", PlayerPrefs.GetString("loginName"));
    }
}
