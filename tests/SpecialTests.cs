/*
 * Covers the battle specials: the auto rush and its 30-diamond shortcut, the multi bonus from
 * stage 19, the game-over video reward, and the no-network messages. Now gives the current time in
 * whole seconds, the scale used by multi_kouka_timer.
 */
using System;
using UnityEngine;
using Xunit;

public class SpecialTests
{
    /// <summary>
    /// Ticks count 100 ns units, so dividing by 10,000,000 yields seconds.
    /// </summary>
    static long Now => DateTime.Now.Ticks / 10000000;

    [Fact]
    public void The_auto_rush_attacks_by_itself_for_15_seconds_then_shows_its_gauge()
    {
        // auto_timer 1 makes the rush ready within a second ("ok" shown), and waza_p[0] 50 lets
        // its attacks earn coins.
        Game.At(3, 2, () => { Game_Main.auto_flg = 1; Game_Main.auto_timer = 1; Game_Main.waza_p[0] = 50; });
        Game.Run("wait 1");
        Assert.NotNull(GameObject.Find("UI/special/auto/base/ok"));
        Game.Run("click UI/special/auto");
        Assert.Contains("Sound/SoundCutIn", Game.Run("wait 0.2", "sound"));
        Assert.NotNull(GameObject.Find("UI/special/auto2"));
        var coins = Game_Main.money;
        // About 15 seconds after the start the rush ends and its button hides; it returns 2
        // seconds later showing a timer near 20:00, and enemy HP stays unchanged because no more
        // attacks happen.
        Game.Run("wait 14");
        Assert.True(Game_Main.money > coins);
        Assert.Null(GameObject.Find("UI/special/auto"));
        Game.Run("wait 2");
        Assert.NotNull(GameObject.Find("UI/special/auto"));
        Assert.Matches("^(20:00|19:5)", Game.Text("UI/special/auto/base/time"));
        var hp = Game_Main.enemy_hp_now;
        Game.Run("wait 2");
        Assert.Equal(hp, Game_Main.enemy_hp_now);
    }

    [Fact]
    public void While_recharging_30_diamonds_start_the_auto_rush()
    {
        // With no rush ready, the click offers the 30-diamond shortcut: 40 diamonds drop to 10 and
        // the rush starts.
        Game.At(3, 2, () => { Game_Main.auto_flg = 1; Game_Main.diamond = 40; });
        Game.Run("click UI/special/auto");
        Assert.Contains("ダイヤ30個ですぐにオートラッシュしますか？", Game.Dialog());
        Game.Run("click Dialog/Back/Type2/Button1", "wait 3");
        Assert.Equal(10, Game_Main.diamond);
        Assert.NotNull(GameObject.Find("UI/special/auto2"));
    }

    [Fact]
    public void The_multi_bonus_from_stage_19_gives_its_effect_for_a_video_until_it_runs_out()
    {
        Game.At(19, 2, () => { Game_Main.money = 200000; Game_Main.waza_p[0] = 100; Game_Main.waza_dia[0] = 1; });
        Game.Run("wait 1");
        Game.Run("click UI/special/multi");
        Assert.Contains("動画を見ると", Game.Dialog());
        // multi_yoyaku is set before confirming, and with it the confirm sets multi_kuoka_flg to
        // 1.
        Game_Main.multi_yoyaku = 1;
        Game.Run("click Dialog/Back/Type2/Button1");
        Assert.Equal(1, Game_Main.multi_kuoka_flg);
        Assert.Contains("マルチボーナスが始まりました！", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button", "wait 1");
        Assert.Equal("スキル20%OFF", Game.Text("UI/Hero_window/kouka"));
        Assert.Null(GameObject.Find("UI/special/multi"));
        Game.Menu(1);
        var price = UI_Sub.waza_nedan(0, 100);
        // Flag 1 takes 20% off skill prices with integer division; for a price of 1000 the cost is
        // 1000 - 200 = 800.
        Assert.Equal(UI_Sub.keta(price - price * 20 / 100), Game.Text("UI/MASK/UI_Scroll1/Vertical/Item0/MoneyBase/Price"));
        var coins = Game_Main.money;
        Game.Run("click UI/MASK/UI_Scroll1/Vertical/Item0/Button");
        Assert.Equal(price - price * 20 / 100, coins - Game_Main.money);
        Game.Run("click UI/UI_B/UI_Button6", "wait 1");

        // Flag 5 shows attack at 120% of level 101, the level after the purchase above.
        Game_Main.multi_kuoka_flg = 5;
        Game.Run("wait 0.1");
        Assert.Equal("攻撃力 " + (UI_Sub.waza_atai(0, 101) * 120 / 100), Game.Text("UI/Hero_window/ATK_Now"));
        // A timer 200 seconds in the past ends the effect: the flag returns to 0 and the label
        // becomes a single space.
        Game_Main.multi_kouka_timer = Now - 200;
        Game.Run("wait 0.1");
        Assert.Equal(0, Game_Main.multi_kuoka_flg);
        Assert.Equal(" ", Game.Text("UI/Hero_window/kouka"));
    }

    [Fact]
    public void The_game_over_video_pays_the_promised_coins_and_a_failed_one_pays_nothing()
    {
        Game.At(3, 5);
        // Waiting 33 seconds at stage 3-5 reaches game over. A failed video pays nothing and
        // leaves AD_flg false; a played one pays 225 coins and returns to stage 3-1.
        Game.Run("wait 33");
        AdFurikun.ADF_Json.AdfurikunMovieRewardUtility.fail = true;
        Game.Run("click UI/Gameover/btn1");
        Assert.Contains("動画を再生できませんでした", Game.Dialog());
        Assert.Equal(0, Game_Main.money);
        Assert.False(Game_Main.AD_flg);
        AdFurikun.ADF_Json.AdfurikunMovieRewardUtility.fail = false;
        Game.Run("click Dialog/Back/Type1/Button", "click UI/Gameover/btn1");
        Assert.Equal(225, Game_Main.money);
        Assert.Contains("コイン225を手に入れました", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button", "wait 2");
        Assert.Null(GameObject.Find("UI/Gameover"));
        Assert.Equal("ステージ 3-1", Game.Text("UI/stage_text"));
    }

    [Fact]
    public void Offline_the_start_and_the_video_button_say_there_is_no_network()
    {
        // Offline, both the startup and the menu 4 video button show the no-network dialog, and
        // money stays 0.
        Game.At(2, 2, () => Application.internetReachability = NetworkReachability.NotReachable);
        Assert.Contains("ネットワークにつながっていません", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button");
        Game.Menu(4);
        Game.Run("click UI/MASK/UI_Scroll4/Vertical/douga/Button");
        Assert.Contains("ネットワークにつながっていません", Game.Dialog());
        Assert.Equal(0, Game_Main.money);
    }
}
