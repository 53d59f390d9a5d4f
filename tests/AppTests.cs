using UnityEngine;
using Xunit;

public class AppTests
{
    [Fact]
    public void From_stage_9_the_interstitial_shows_after_the_fifth_menu_close()
    {
        // Stage 9 is the first stage where closing a menu counts toward the interstitial.
        Game.At(9, 2);
        string log = "";
        for (int i = 0; i < 5; i++)
        {
            // Button1 opens a menu and Button6 closes it, so each pass counts one close.
            Assert.Contains("SoundMenuOK", Game.Run("click UI/UI_B/UI_Button1", "sound", "wait 1"));
            log += Game.Output(() => Game.Run("click UI/UI_B/UI_Button6", "wait 1"));
        }
        Assert.Equal(1, Game_Main.IntersAd_lv);
        // Splitting on the message gives one more piece than it has matches, so 2 means the ad
        // showed exactly once in five closes.
        Assert.Equal(2, log.Split("interstitial 0 shown and closed").Length);
        // The counter goes back to 0 once the ad has played.
        Assert.Equal(0, Game_Main.IntersAd_cnt);
        Assert.False(Game_Main.AD_flg);
    }

    [Fact]
    public void At_stage_18_the_review_dialog_opens_the_store_link_once()
    {
        string log = Game.Output(() => Game.At(18, 1));
        Assert.Contains("Adfurikun banner 0 shown", log);
        Assert.Contains("楽しんでいますか？", Game.Run("wait 2", "show Dialog"));
        // Button1 of the Type4 dialog is the answer that opens the store page.
        log = Game.Output(() => Game.Run("click Dialog/Back/Type4/Button1"));
        Assert.Contains("OpenURL https://example.com/review", log);
        Assert.Equal(1, Game_Main.review);
    }

    [Fact]
    public void Escape_asks_to_quit_and_no_stays()
    {
        Game.At(2, 2);
        // Escape opens the quit dialog, and Button2 declines it.
        Game.Run("key escape", "click Dialog/Back/Type2/Button2");
        Assert.False(Application.quitRequested);
        Assert.Equal(0, Game_Main.Dialog_flag);
    }

    [Fact]
    public void Leaving_saves_and_schedules_the_push_and_coming_back_cancels_it()
    {
        // One job level is enough for the pause to schedule the full-wallet push.
        Game.At(2, 2, () => { Game_Main.syugyou_p[0] = 1; Game_Main.money = 777; });
        var log = Game.Output(() => Game.Run("pause"));
        Assert.Contains("Mypushplugin.sendpush(アイドルバトル, バイト代が満タンです, バイト代がたまりました！受け取りに来てね, ", log);
        // A load result of 0 shows that the pause wrote a readable save.
        Assert.Equal(0, SaveData.load());
        Assert.Equal(777, Game_Main.money);
        Assert.Contains("Mypushplugin.cancelpush(0)", Game.Output(() => Game.Run("resume")));
        // Button5 opens the options, and Push1 turns pushes off, so the next pause sends nothing.
        Game.Run("click UI/UI_B/UI_Button5", "wait 1", "click UI/Option/Vertical/Push1/Button");
        Assert.DoesNotContain("sendpush", Game.Output(() => Game.Run("pause")));
    }
}
