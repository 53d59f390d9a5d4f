using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaJobTests
{
    const string Top = "UI/MASK/UI_Scroll3/Vertical/Top/base/";

    [Fact]
    public void One_draw_costs_300_shows_the_item_and_unlocks_it_in_the_collection()
    {
        Game.At(2, 2, () => { Game_Main.gatya = 1; Game_Main.diamond = 500; });
        Game.Menu(3);
        Game.Run("click " + Top + "Button1");
        // The draw is confirmed in a dialog first.
        Assert.Contains("ダイヤ300個でガチャを1回引きますか？", Game.Dialog());
        Game.Run("click Dialog/Back/Type2/Button1");
        // 500 − 300 = 200.
        Assert.Equal(200, Game_Main.diamond);
        // A single draw sets exactly one entry to 1, and its index is the item drawn.
        int item = Array.IndexOf(Game_Main.gatya_item, 1);
        var g = Game_Main.g_tbl1.list[item];
        // The BGM stays off while the draw plays and comes back once the result closes.
        Assert.DoesNotContain("Sound/BGM", Game.Run("sound"));
        Game.Run("wait 1", "click Gatya/Gatya1/Canvas/Panel/Button", "wait 0.1");
        Assert.Equal(g.name, Game.Text("Gatya/Gacha2/Canvas/Panel/base/Name"));
        // The number is the index + 1, zero-padded: index 4 shows as NO.005.
        Assert.Equal(string.Format("NO.{0:000}", item + 1), Game.Text("Gatya/Gacha2/Canvas/Panel/base/No"));
        // The item's effect is stored in the slot for its syubetu.
        Assert.Equal(g.kouka, Game_Main.Gatya_kouka[g.syubetu]);
        Game.Run("click Gatya/Gacha2/Canvas/Panel/Button");
        Assert.Null(GameObject.Find("Gatya/Gacha2"));
        Assert.Contains("Sound/BGM", Game.Run("sound"));

        Game.Run("click " + Top + "Button3", "wait 0.5", "click UI/MASK/UI_Scroll5/Vertical/Icon" + item + "/Button");
        Assert.Equal(g.name, Game.Text("UI/collection/Name"));
        // 1 of the 84 items is owned.
        Assert.Equal("1/84", Game.Text("UI/collection/comp2"));
        // This picks an index other than the drawn one, so the entry is locked. Its name is hidden
        // but its kai2 hint is shown.
        int locked = item == 0 ? 1 : 0;
        Game.Run("click UI/MASK/UI_Scroll5/Vertical/Icon" + locked + "/Button");
        Assert.Equal("？？？？", Game.Text("UI/collection/Name"));
        Assert.Equal(Game_Main.g_tbl1.list[locked].kai2, Game.Text("UI/collection/Info"));
        Game.Run("click UI/collection/back");
        Assert.Equal(30, Game_Main.UI_flag);
    }

    [Fact]
    public void Eleven_draws_show_each_item_in_turn_and_too_few_diamonds_say_so()
    {
        Game.At(2, 2, () => { Game_Main.gatya = 1; Game_Main.diamond = 3000; });
        Game.Menu(3);
        Game.Run("click " + Top + "Button2", "click Dialog/Back/Type2/Button1", "wait 1", "click Gatya/Gatya1/Canvas/Panel/Button");
        // The counts add up to 11, and repeated items count each time.
        Assert.Equal(11, Game_Main.gatya_item.Sum());
        // Each click moves to the next result. After ten clicks the eleventh result is still
        // shown, and the next click closes it.
        for (int i = 0; i < 10; i++) Game.Run("click Gatya/Gacha2/Canvas/Panel/Button", "wait 0.1");
        Assert.NotNull(GameObject.Find("Gatya/Gacha2"));
        Game.Run("click Gatya/Gacha2/Canvas/Panel/Button");
        Assert.Null(GameObject.Find("Gatya/Gacha2"));
        Game.Run("click " + Top + "Button1");
        Assert.Contains("ダイヤが足りません", Game.Dialog());
    }

    [Fact]
    public void Jobs_level_with_coins_earn_while_away_up_to_the_cap_and_are_collected()
    {
        // Ticks / 10^7 is whole seconds, so 3600 less is an hour ago.
        long hourAgo = DateTime.Now.Ticks / 10000000 - 3600;
        Game.At(2, 2, () => { Game_Main.money = 1000; Game_Main.syugyou_p[0] = 0; });
        Game.Menu(4);
        Assert.Contains("Item1/Release: コンビニのバイトを始めると解放", Game.Run("show UI/MASK/UI_Scroll4/Vertical/Item1"));
        Game.Run("click UI/MASK/UI_Scroll4/Vertical/Item0/Button");
        // The first level costs 600: 1000 − 600 = 400.
        Assert.Equal(400, Game_Main.money);
        Assert.Equal("LV 01/20", Game.Text("UI/MASK/UI_Scroll4/Vertical/Item0/LV"));
        Assert.Contains("Item0/Release: ステージ37をクリアで解放", Game.Run("show UI/MASK/UI_Scroll4/Vertical/Item0"));

        // An hour of earning reaches the 500 cap.
        Game_Main.s_time1 = hourAgo;
        Game.Run("wait 1");
        Assert.Equal(500, Game_Main.saihu);
        Assert.Equal("+500", Game.Text("UI/MASK/UI_Scroll4/Vertical/Top/base/Button/money"));
        Assert.Equal("バイト代が満タン", Game.Text("UI/MASK/UI_Scroll4/Vertical/Top/base/Midashi"));
        Game.Run("click UI/MASK/UI_Scroll4/Vertical/Top/base/Button");
        // 400 + 500 = 900, and the wallet is emptied.
        Assert.Equal(900, Game_Main.money);
        Assert.Equal(0, Game_Main.saihu);
    }

    [Fact]
    public void The_job_video_gives_a_full_cap_and_restarts_its_wait()
    {
        Game.At(2, 2);
        Game.Menu(4);
        Game.Run("click UI/MASK/UI_Scroll4/Vertical/douga/Button");
        // The video pays the full 500 cap.
        Assert.Equal(500, Game_Main.money);
        Assert.Contains("動画ボーナス！ コイン500を手に入れました", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button", "wait 1");
        // The wait counts down from about 15 minutes. 14 or 15 depends on where the second falls.
        Assert.Matches("^1[45]:", Game.Text("UI/MASK/UI_Scroll4/Vertical/douga/Button/time"));
        // Moving the start back 60 s takes one minute off the display.
        Game_Main.movieAD_time -= 60;
        Game.Run("wait 1");
        Assert.Matches("^1[34]:", Game.Text("UI/MASK/UI_Scroll4/Vertical/douga/Button/time"));
        Game.Run("click UI/MASK/UI_Scroll4/Vertical/douga/Button");
        // While the wait runs, the video is refused and no coins are paid.
        Assert.Contains("動画はまだ見られません", Game.Dialog());
        Assert.Equal(500, Game_Main.money);
    }
}
