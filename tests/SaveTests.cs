/*
 * Exercises the save path: PlayerPrefs text under "SDATA" is read back by SaveData.load, whose
 * result is 0 on success, 1 when no stored prefs exist at persistentDataPath, 2 for text that is
 * not the expected JSON object, and 3 for a number that does not parse or a missing field. The
 * tests cover save-and-quit with restart, a round trip of every field, each load code, and the
 * startup dialogs for a broken save.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Writes raw text straight under the save key without going through SaveData.Save, so load can
    /// be fed any input.
    /// </summary>
    static void Store(string text) => PlayerPrefs.SetString("SDATA", text);

    [Fact]
    public void Progress_survives_a_restart_after_save_and_quit()
    {
        // opt_bgm is 0 so that, after the restart, the battle BGM must be reported at volume 0.
        Game.At(2, 2, () => { Game_Main.money = 5000; Game_Main.opt_bgm = 0; });
        Game.Menu(1);
        // Buys Item0 once (waza_p[0] 1 to 2), closes the menu, then the escape key brings up the
        // save-and-quit prompt.
        Game.Run("click UI/MASK/UI_Scroll1/Vertical/Item0/Button", "click UI/UI_B/UI_Button6", "wait 1", "key escape");
        Assert.Contains("セーブして終了しますか？", Game.Dialog());
        Game.Run("click Dialog/Back/Type2/Button1");
        Assert.True(Application.quitRequested);
        // Money is read after the purchase, so the restart must restore the reduced amount.
        var coins = Game_Main.money;

        Game.Restart();
        Game.Run("wait 4");
        Assert.Equal(coins, Game_Main.money);
        Assert.Equal(2, Game_Main.waza_p[0]);
        Assert.Equal("ステージ 2-2", Game.Text("UI/stage_text"));
        Assert.Matches("BGM/battle.* volume 0 loop on", Game.Run("sound"));
    }

    [Fact]
    public void Every_field_pair_round_trips()
    {
        Game.New();
        Game.Run("wait 0.1");
        // Each field gets a distinct value (timers 11 to 16, for instance) so swapped fields fail,
        // and money 123456789012345 is beyond the 32-bit range.
        Game_Main.save_ver = 3; Game_Main.money = 123456789012345; Game_Main.diamond = 77; Game_Main.saihu = 55;
        Game_Main.s_time1 = 11; Game_Main.s_time2 = 12; Game_Main.gatya = 1; Game_Main.auto_timer = 13; Game_Main.malti_timer = 14;
        Game_Main.malti_cnt = 2; Game_Main.malti_cntmax = 3; Game_Main.opt_bgm = 0.5f; Game_Main.opt_se = 0.25f; Game_Main.opt_voice = 0.75f;
        Game_Main.IntersAd_lv = 2; Game_Main.IntersAd_cnt = 4; Game_Main.IntersAd_time = 15; Game_Main.movieAD_time = 16;
        Game_Main.stage = 7; Game_Main.stage_max = 5; Game_Main.stage_now = 3; Game_Main.score = 99; Game_Main.waza_dia_all = 1;
        Game_Main.waza_p[19] = 8; Game_Main.waza_dia[2] = 1; Game_Main.buki_p[4] = 2; Game_Main.syugyou_p[2] = 6; Game_Main.gatya_item[83] = 1;
        Game_Main.opt_push[1] = 1; Game_Main.jiseki[4] = 2; Game_Main.CE_flg[16] = 1; Game_Main.auto_flg = 1; Game_Main.enemyRandomSeed = 321;
        Game_Main.Gameover_flag = 3; Game_Main.multi_flg = 1; Game_Main.review = 1;
        Game_Main.twitter_kazu = 2; Game_Main.twitter_date = 20261210; Game_Main.facebook_kazu = 1; Game_Main.facebook_date = 20261209;
        SaveData.Save();
        // Initialize resets the fields after Save, so the asserts only pass if load restores them.
        Game_Main.Initialize();

        Assert.Equal(0, SaveData.load());
        // money, diamond and saihu are compared as strings, so the tuple does not depend on their
        // numeric types.
        Assert.Equal((3, "123456789012345", "77", "55", 11L, 12L, 1, 13L, 14L, 2, 3),
            (Game_Main.save_ver, Game_Main.money.ToString(), Game_Main.diamond.ToString(), Game_Main.saihu.ToString(), Game_Main.s_time1, Game_Main.s_time2,
             Game_Main.gatya, Game_Main.auto_timer, Game_Main.malti_timer, Game_Main.malti_cnt, Game_Main.malti_cntmax));
        Assert.Equal((0.5f, 0.25f, 0.75f, 2, 4, 15L, 16L, 7, 5, 3, 99L, 1),
            (Game_Main.opt_bgm, Game_Main.opt_se, Game_Main.opt_voice, Game_Main.IntersAd_lv, Game_Main.IntersAd_cnt, Game_Main.IntersAd_time,
             Game_Main.movieAD_time, Game_Main.stage, Game_Main.stage_max, Game_Main.stage_now, Game_Main.score, Game_Main.waza_dia_all));
        Assert.Equal((8, 1, 2, 6, 1, 1, 2, 1), (Game_Main.waza_p[19], Game_Main.waza_dia[2], Game_Main.buki_p[4], Game_Main.syugyou_p[2],
            Game_Main.gatya_item[83], Game_Main.opt_push[1], Game_Main.jiseki[4], Game_Main.CE_flg[16]));
        Assert.Equal((1, 321, 3, 1, 1, 2, 20261210, 1, 20261209), (Game_Main.auto_flg, Game_Main.enemyRandomSeed, Game_Main.Gameover_flag,
            Game_Main.multi_flg, Game_Main.review, Game_Main.twitter_kazu, Game_Main.twitter_date, Game_Main.facebook_kazu, Game_Main.facebook_date));
    }

    [Fact]
    public void Load_answers_new_not_a_save_and_broken_numbers()
    {
        Game.New();
        Game.Run("wait 0.1");
        // A minimal save with money, dia and saihu as strings plus a w_p array loads with code 0,
        // and w_p[1] = 4 lands in waza_p[1].
        Store("{\"money\":\"12\",\"dia\":\"3\",\"saihu\":\"0\",\"w_p\":[1,4]}");
        Assert.Equal(0, SaveData.load());
        Assert.Equal(4, Game_Main.waza_p[1]);
        // Pointing persistentDataPath at an empty folder leaves no stored prefs, giving code 1.
        Application.persistentDataPath = Path.Combine(Game.Data, "empty");
        Assert.Equal(1, SaveData.load());
        // Plain text, a JSON array and an object whose money is an array all give code 2.
        foreach (var text in new[] { "not a save", "[1,2]", "{\"money\":[]}" })
        {
            Store(text);
            Assert.Equal(2, SaveData.load());
        }
        // "12x" does not parse, and the next save lacks dia; both give code 3.
        Store("{\"money\":\"12x\",\"dia\":\"3\",\"saihu\":\"0\"}");
        Assert.Equal(3, SaveData.load());
        Store("{\"money\":\"12\",\"saihu\":\"0\"}");
        Assert.Equal(3, SaveData.load());
    }

    [Fact]
    public void A_broken_save_shows_the_error_dialog_and_starts_a_fresh_game()
    {
        // The callback stores broken text before startup, so start shows the broken-data dialog,
        // then the reset dialog, then a fresh game at stage 1-0 whose save loads with code 0 and
        // zero money.
        Game.New(d => Store("not a save"));
        Assert.Contains("Base/Text: セーブデータが壊れています", Game.Run("wait 1", "show Dialog"));
        Assert.Contains("Base/Text: データを初期化しました", Game.Run("click Dialog/Back/Type1/Button", "wait 0.1", "show Dialog"));
        Game.Run("click Dialog/Back/Type1/Button", "wait 3");
        Assert.Equal("ステージ 1-0", Game.Text("UI/stage_text"));
        Assert.Equal(0, SaveData.load());
        Assert.Equal(0, Game_Main.money);
    }
}
