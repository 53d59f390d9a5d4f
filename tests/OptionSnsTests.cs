/*
 * Drives the options menu, opened with Game.Menu(5) on a game placed by Game.At(2, 2), through
 * three tests: settings and outside links, the daily share bonus, and achievement marking. Each
 * test reads game state directly from Game_Main fields and scene objects, and reads the scripted
 * command output returned by Game.Run.
 */
using UnityEngine;
using Xunit;

public class OptionSnsTests
{
    /// <summary>
    /// Prefix for every option-panel object path, so each click and text lookup below is built from
    /// it.
    /// </summary>
    const string Opt = "UI/Option/Vertical/";

    [Fact]
    public void Options_set_volumes_push_and_fps_and_open_the_links()
    {
        Game.At(2, 2);
        Game.Menu(5);
        Assert.Equal("バージョン 1.0.0", Game.Text(Opt + "Version"));
        // The slider's 0.4 shows as "40" in the label, a percentage, while SoundManager.volume
        // keeps the raw 0.4.
        Game.Run("slide " + Opt + "SE/Slider 0.4");
        Assert.Equal("40", Game.Text(Opt + "SE/vol"));
        Assert.Equal(0.4f, GameObject.Find("SeManager").GetComponent<SoundManager>().volume);
        // Game.Run runs its commands in order and returns their joined output, so the "sound"
        // report after the push toggle still reads volume 0.4 while the toggle's label turns OFF.
        Assert.Contains("volume 0.4", Game.Run("click " + Opt + "Push1/Button", "sound"));
        Assert.Equal("OFF", Game.Text(Opt + "Push1/Button/Text"));
        Game.Run("click " + Opt + "fps");
        Assert.Null(GameObject.Find("FPS"));
        // Game.Output captures the log of all three clicks: the first two open outside links, and
        // the ranking click shows the leaderboard and posts Game_Main.score under the leaderboard
        // key.
        var log = Game.Output(() => Game.Run("click " + Opt + "toiawase", "click " + Opt + "koukoku", "click " + Opt + "ranking"));
        Assert.Contains("OpenURL https://example.com/contact", log);
        Assert.Contains("OpenURL https://example.com/ad", log);
        Assert.Contains("leaderboard shown", log);
        Assert.Equal(Game_Main.score, Social.scores["LEADERBOARD_ID_PLACEHOLDER"]);
    }

    [Fact]
    public void A_share_pays_100_diamonds_once_a_day_three_times()
    {
        Game.At(2, 2);
        Game.Menu(5);
        // Button1 is clicked twice, first to confirm the share and then on the dialog that
        // follows; one share pays 100 diamonds.
        Game.Run("click " + Opt + "twitter", "click Dialog/Back/Type2/Button1", "click Dialog/Back/Type2/Button1");
        Assert.Equal(100, Game_Main.diamond);
        Assert.Contains("シェアありがとう！", Game.Dialog());
        // A second twitter share on the same day is refused and pays nothing.
        Game.Run("click Dialog/Back/Type1/Button", "click " + Opt + "twitter");
        Assert.Contains("今日はもうシェアしました", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button", "click " + Opt + "facebook", "click Dialog/Back/Type2/Button1");
        Assert.Equal(200, Game_Main.diamond);
        Game.Run("click Dialog/Back/Type1/Button");
        // With facebook_kazu at 3 and facebook_date cleared, the same-day check cannot be what
        // blocks, so the refusal below comes from the count and diamonds stay at 200.
        Game_Main.facebook_kazu = 3;
        Game_Main.facebook_date = 0;
        Game.Run("click " + Opt + "facebook");
        Assert.Contains("シェアボーナスはもうありません", Game.Dialog());
        Assert.Equal(200, Game_Main.diamond);
    }

    [Fact]
    public void Achievements_completed_on_the_platform_are_marked_and_not_reported_again()
    {
        // waza_p[0] starts at 998 with ample money, so one purchase of Item0 reaches 999 and sets
        // jiseki[0] from 0 to 1; the jiseki button then moves it to 2, and jiseki[1] stays 0.
        Game.At(2, 2, () => { Game_Main.waza_p[0] = 998; Game_Main.waza_dia_all = 1; Game_Main.buki_p[0] = 1; Game_Main.money = 1000000000000; });
        Game.Menu(1);
        Game.Run("click UI/MASK/UI_Scroll1/Vertical/Item0/Button", "click UI/UI_B/UI_Button6", "wait 1");
        Assert.Equal(1, Game_Main.jiseki[0]);
        Game.Menu(5);
        Game.Run("click " + Opt + "jiseki");
        Assert.Equal(2, Game_Main.jiseki[0]);
        Assert.Equal(0, Game_Main.jiseki[1]);
    }
}
