using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void New_game_goes_from_logo_to_stage_1_and_writes_a_save()
    {
        Game.New();
        var shown = Game.Run("wait 3", "show");
        Assert.Null(GameObject.Find("Logo"));
        Assert.Contains("UI/stage_text: ステージ 1-0", shown);
        Assert.Contains("UI/All_coin: 0", shown);
        Assert.True(PlayerPrefs.HasKey("SDATA"));
    }
}
