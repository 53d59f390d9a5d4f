using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void Flicks_damage_the_enemy_and_the_finishing_flick_pays_coins_and_brings_the_next()
    {
        Game.ToBattle();
        Assert.Equal("コウモリ 40", Game.Text("UI/Enemy_Gauge1/Enemy_Text"));
        // Each flick does 10 damage here: 40 becomes 30.
        Game.Flick();
        Game.Run("wait 0.1");
        Assert.Equal("コウモリ 30", Game.Text("UI/Enemy_Gauge1/Enemy_Text"));
        Assert.Equal(1, Game.Count("DamageNumber(Clone)"));
        Assert.Equal(1, Game.Count("Bam(Clone)"));
        for (int i = 0; i < 3; i++) Game.Flick();
        // Four flicks bring 40 HP to 0 and pay nothing yet. The coins only come with the next,
        // finishing flick.
        Assert.Equal(0, Game_Main.money);
        Game.Flick();
        Assert.Equal(2, Game_Main.money);
        // とどめのエフェクトは敵の位置に出る
        var sfx = GameObject.Find("Sfx02(Clone)").transform.position;
        // Only x is compared, with a tolerance of 0.01.
        Assert.Equal(GameObject.Find("EnemyBase").transform.position.x, sfx.x, 0.01f);
        // Within 2.5 s the next enemy comes in: stage 1-2 with 41 HP.
        Game.Run("wait 2.5");
        Assert.Equal("ステージ 1-2", Game.Text("UI/stage_text"));
        Assert.Equal("スライム 41", Game.Text("UI/Enemy_Gauge1/Enemy_Text"));
        Game.Run("wait 1");
        // A second later every damage number, hit effect and coin effect has been removed.
        Assert.Equal(0, Game.Count("DamageNumber(Clone)") + Game.Count("Bam(Clone)") + Game.Count("CoinEmitter(Clone)"));
    }

    [Fact]
    public void Flicks_count_only_while_no_menu_or_dialog_is_open()
    {
        Game.At(2, 2);
        var hp = Game_Main.enemy_hp_now;
        // While a menu is open, flicks are ignored.
        Game.Menu(1);
        Game.Flick();
        Assert.Equal(hp, Game_Main.enemy_hp_now);
        // The menu is closed, but escape opens the quit dialog, and that also blocks flicks.
        Game.Run("click UI/UI_B/UI_Button6", "wait 1", "key escape");
        Game.Flick();
        Assert.Equal(hp, Game_Main.enemy_hp_now);
        // Declining the quit closes the dialog, so the next flick does its 10.
        Game.Run("click Dialog/Back/Type2/Button2");
        Game.Flick();
        Assert.Equal(hp - 10, Game_Main.enemy_hp_now);
    }

    [Fact]
    public void Beating_the_boss_in_time_goes_on_to_the_next_stage_with_its_music()
    {
        Game.At(3, 5);
        Assert.Contains("Sound/BGM/boss3", Game.Run("sound"));
        Game.Run("wait 2");
        // The boss limit is 30 s, so after 2 s the display reads 28.x.
        Assert.StartsWith("のこり 2", Game.Text("UI/Enemy_Gauge1/Enemy_time"));
        // Level 200 is strong enough that Beat finishes within its 100-flick cap.
        Game_Main.waza_p[0] = 200;
        Game.Run("wait 0.1");
        var coins = Game_Main.money;
        Game.Beat();
        // Integer arithmetic: 360 × 5 / 8 = 225 coins for the boss.
        Assert.Equal(360 * 5 / 8, Game_Main.money - coins);
        Game.Run("wait 2");
        Assert.Equal("ステージ 4-1", Game.Text("UI/stage_text"));
        Assert.Contains("Sound/BGM/battle1", Game.Run("sound"));
    }

    [Fact]
    public void Boss_time_out_shows_game_over_then_diamonds_retry_at_the_same_hp()
    {
        Game.At(3, 5, () => Game_Main.diamond = 40);
        Game.Flick();
        // 33 s is longer than the 30 s limit, so the time runs out.
        Game.Run("wait 33");
        Assert.Equal("のこり 0.000", Game.Text("UI/Enemy_Gauge1/Enemy_time"));
        var panel = Game.Run("show UI/Gameover");
        // The game-over video offers the same 225 as beating the boss.
        Assert.Contains("UI/Gameover/btn1/Text2: もらえるコイン 225", panel);
        Assert.Contains("UI/Gameover/btn2 [button]", panel);
        Assert.Contains("UI/Gameover/btn3 [button]", panel);
        Assert.Contains("Sound/BGM/gameover", Game.Run("sound"));
        // During the game-over panel a flick leaves the boss HP unchanged.
        Game.Flick();
        Assert.Equal("ボーンキング 1790", Game.Text("UI/Enemy_Gauge1/Enemy_Text"));
        Game.Run("click UI/Gameover/btn2");
        Assert.Contains("ダイヤ30個でボスに再挑戦しますか？", Game.Dialog());
        // 40 − 30 leaves 10 diamonds. The retry keeps the boss HP and sets the timer back to 30 s.
        Game.Run("click Dialog/Back/Type2/Button1", "wait 1");
        Assert.Equal(10, Game_Main.diamond);
        Assert.Equal("ボーンキング 1790", Game.Text("UI/Enemy_Gauge1/Enemy_Text"));
        Assert.Equal("のこり 30.000", Game.Text("UI/Enemy_Gauge1/Enemy_time"));
        Assert.Null(GameObject.Find("UI/Gameover"));
    }

    [Fact]
    public void Game_over_without_diamonds_can_only_go_back_to_the_stage_start()
    {
        Game.At(3, 5);
        Game.Run("wait 33");
        // With no diamonds the retry button is off. Btn3 sends the player back to stage 3-1, whose
        // enemy has 360 HP.
        Assert.Contains("UI/Gameover/btn2 [button off]", Game.Run("show UI/Gameover"));
        Game.Run("click UI/Gameover/btn3", "wait 2");
        Assert.Equal("ステージ 3-1", Game.Text("UI/stage_text"));
        Assert.EndsWith(" 360", Game.Text("UI/Enemy_Gauge1/Enemy_Text"));
    }
}
