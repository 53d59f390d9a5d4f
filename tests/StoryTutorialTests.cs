/*
 * Follows a new game's story at stage 1-0 through its three pages into the stage 1-1 battle and
 * its tutorial, then the tutorials at stages 4-1 and 15-1 that set auto_flg and gatya to 1.
 */
using UnityEngine;
using Xunit;

public class StoryTutorialTests
{
    [Fact]
    public void A_story_read_to_its_end_starts_the_stage_battle()
    {
        Game.New();
        Game.Run("wait 3");
        Assert.Equal("町に怪しい影が…", Game.Text("Story/bak/Base/Text"));
        Assert.Contains("Sound/BGM/story", Game.Run("sound"));
        // Two clicks page to the third text with no enemy spawned yet; the third click closes the
        // story.
        Game.Run("click Story/bak/Button", "click Story/bak/Button");
        Assert.Equal("はじきとばして進もう！", Game.Text("Story/bak/Base/Text"));
        Assert.Null(GameObject.Find("EnemyBase/EnemyNormal(Clone)"));
        Game.Run("click Story/bak/Button", "wait 0.5");
        Assert.Null(GameObject.Find("Story/bak"));
        Assert.NotNull(GameObject.Find("BattleStart"));
        // BattleStart stays up for about 2.5 seconds before the tutorial text and the first enemy
        // appear.
        Game.Run("wait 2.5");
        Assert.Equal("ようこそ！ここはバトルの世界", Game.Text("Tutorial/bak/dialog/Base/Text"));
        Assert.Equal("ステージ 1-1", Game.Text("UI/stage_text"));
        Assert.NotNull(GameObject.Find("EnemyBase/EnemyNormal(Clone)"));
    }

    [Fact]
    public void Tutorial_5_unlocks_the_auto_rush_and_7_the_gacha()
    {
        Game.At(4, 1);
        Assert.Equal("オートラッシュが使えるようになった！", Game.Text("Tutorial/bak/dialog/Base/Text"));
        Assert.Equal(0, Game_Main.auto_flg);
        // The first tutorial click sets auto_flg to 1 and shows the rush button; two more clicks
        // close the tutorial.
        Game.Run("click Tutorial/bak/dialog/Button", "wait 1");
        Assert.Equal(1, Game_Main.auto_flg);
        Assert.NotNull(GameObject.Find("UI/special/auto"));
        Game.Run("click Tutorial/bak/dialog/Button", "click Tutorial/bak/dialog/Button");
        Assert.Null(GameObject.Find("Tutorial/bak"));

        // Calling At again in the same test restarts the game at stage 15-1, where two clicks set
        // gatya to 1.
        Game.At(15, 1);
        Assert.Equal(0, Game_Main.gatya);
        Game.Run("click Tutorial/bak/dialog/Button", "click Tutorial/bak/dialog/Button");
        Assert.Equal(1, Game_Main.gatya);
        Game.Menu(3);
        // With gatya at 1, gacha Button1 in the shop is enabled.
        Assert.Contains("Top/base/Button1 [button]", Game.Run("show UI/MASK/UI_Scroll3/Vertical/Top"));
    }
}
