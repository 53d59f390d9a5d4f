/*
 * Checks startup from Game.New to stage 1-0 with a save file written, and that an open menu blocks
 * the other menu buttons until closing it empties the mask and returns UI_flag to 0.
 */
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
        // The PlayerPrefs.json file in Game.Data shows that the start wrote a save.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Game.Data, "PlayerPrefs.json")));
    }

    [Fact]
    public void Menu_opens_its_rows_blocks_the_other_menus_and_closes()
    {
        Game.ToBattle();
        Game.Menu(1);
        var rows = Game.Run("show UI/MASK/UI_Scroll1");
        Assert.Contains("Item0/Name: パンチ", rows);
        Assert.Contains("Item0/LV: LV 001/999", rows);
        // While menu 1 is open, Button2 is refused with exactly this output.
        Assert.Equal("not pressable: UI/UI_B/UI_Button2\n", Game.Run("click UI/UI_B/UI_Button2"));
        Game.Run("click UI/UI_B/UI_Button6", "wait 1");
        Assert.Equal("", Game.Run("show UI/MASK"));
        Assert.Equal(0, Game_Main.UI_flag);
    }
}
