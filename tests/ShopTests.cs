/*
 * Covers the three shop menus during a stage 2-2 battle: skill levels (menu 1, UI_Scroll1),
 * weapons (menu 2, UI_Scroll2), and the diamond and pack shop (menu 3, UI_Scroll3). Game.At's
 * callback seeds Game_Main fields before the scene reads them, and purchase or offerwall results
 * are steered through UnityPurchasing.nextPurchasePaid and the offerwall currency balance.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    const string Skill = "UI/MASK/UI_Scroll1/Vertical/";
    const string Shop3 = "UI/MASK/UI_Scroll3/Vertical/";

    [Fact]
    public void Buying_a_skill_level_costs_its_price_and_raises_attack()
    {
        // With 10 coins, Item0 costs 2: after one click money is 8, the level reads 002, and
        // attack is 12.
        Game.At(2, 2, () => Game_Main.money = 10);
        Game.Menu(1);
        Assert.Equal("2", Game.Text(Skill + "Item0/MoneyBase/Price"));
        // Item1 stays locked, its button off, until the skill before it reaches level 10.
        Assert.Contains("Item1/Release: 前のスキルをLV10にすると解放", Game.Run("show " + Skill + "Item1"));
        Assert.Contains("Item1/Button [button off]", Game.Run("show " + Skill + "Item1"));
        Game.Run("click " + Skill + "Item0/Button");
        Assert.Equal(8, Game_Main.money);
        Assert.Equal("LV 002/999", Game.Text(Skill + "Item0/LV"));
        Assert.Equal("攻撃力 12", Game.Text("UI/Hero_window/ATK_Now"));
    }

    [Fact]
    public void The_level_100_bonus_is_given_once()
    {
        // waza_p[0] at 99 means one click reaches level 100 and pays 30 diamonds with a dialog;
        // the next click, to 101, pays nothing and opens no dialog (Dialog_flag 0).
        Game.At(2, 2, () => { Game_Main.money = 1000000; Game_Main.waza_p[0] = 99; Game_Main.diamond = 0; });
        Game.Menu(1);
        Game.Run("click " + Skill + "Item0/Button");
        Assert.Equal(30, Game_Main.diamond);
        Assert.Contains("パンチのレベルが100になりました！ ボーナスダイヤ30個", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button", "click " + Skill + "Item0/Button");
        Assert.Equal(30, Game_Main.diamond);
        Assert.Equal(0, Game_Main.Dialog_flag);
    }

    [Fact]
    public void Levels_reached_before_the_bonus_pay_once_on_the_first_start()
    {
        Game.New();
        Game.Run("wait 0.1");
        // Level 250 is set with waza_dia_all at 0 after the start, so within 3 seconds a catch-up
        // bonus of 60 diamonds is paid, against 30 for reaching level 100 alone.
        Game_Main.waza_p[0] = 250;
        Game_Main.waza_dia_all = 0;
        Game.Run("wait 3");
        Assert.Equal(60, Game_Main.diamond);
        Assert.Contains("これまでのレベルボーナス！ ダイヤ60個", Game.Dialog());
        // After a restart the catch-up bonus is not paid again and no dialog opens.
        Game.Restart();
        Game.Run("wait 3");
        Assert.Equal(60, Game_Main.diamond);
        Assert.Equal(0, Game_Main.Dialog_flag);
    }

    [Fact]
    public void A_weapon_multiplies_its_skill_attack()
    {
        // Weapon Item0 costs 20000 and turns the multiplier from ×1 to ×10, giving attack 100;
        // Item1 waits on a skill unlock and Item2 is not created.
        Game.At(2, 2, () => Game_Main.money = 100000);
        Game.Menu(2);
        Assert.Equal("攻撃力×1", Game.Text("UI/MASK/UI_Scroll2/Vertical/Item0/ATK"));
        Assert.Contains("Item1/Release: スキル「キック」を解放すると買えます", Game.Run("show UI/MASK/UI_Scroll2/Vertical/Item1"));
        Assert.Null(GameObject.Find("UI/MASK/UI_Scroll2/Vertical/Item2"));
        Game.Run("click UI/MASK/UI_Scroll2/Vertical/Item0/Button");
        Assert.Equal(100000 - 20000, Game_Main.money);
        Assert.Equal("攻撃力×10", Game.Text("UI/MASK/UI_Scroll2/Vertical/Item0/ATK"));
        Assert.Equal("攻撃力 100", Game.Text("UI/Hero_window/ATK_Now"));
    }

    [Fact]
    public void Diamonds_buy_coins_through_the_confirm_dialog_and_too_few_turn_the_button_off()
    {
        // With 1000 diamonds Item2 is already off; Item1 trades 900 diamonds for 4000 coins, and
        // the 100 left are too few for Item0.
        Game.At(2, 2, () => Game_Main.diamond = 1000);
        Game.Menu(3);
        Assert.Contains("Item2/Button [button off]", Game.Run("show " + Shop3 + "Item2"));
        Game.Run("click " + Shop3 + "Item1/Button");
        Assert.Contains("ダイヤ900個で コイン4000を買いますか？", Game.Dialog());
        Game.Run("click Dialog/Back/Type2/Button1");
        Assert.Equal(100, Game_Main.diamond);
        Assert.Equal(4000, Game_Main.money);
        Assert.Contains("Item0/Button [button off]", Game.Run("show " + Shop3 + "Item0"));
    }

    [Fact]
    public void An_unpaid_pack_changes_nothing_and_a_paid_one_adds_its_diamonds()
    {
        Game.At(2, 2);
        Game.Menu(3);
        Assert.Contains("Item3/Button [button]", Game.Run("show " + Shop3 + "Item3"));
        // Item4 shows a purchasing dialog and fails after 1.5 seconds unless nextPurchasePaid is
        // set; a paid purchase adds 600 diamonds.
        Game.Run("click " + Shop3 + "Item4/Button");
        Assert.Contains("購入中です", Game.Dialog());
        Game.Run("wait 1.5");
        Assert.Contains("購入できませんでした", Game.Dialog());
        Assert.Equal(0, Game_Main.diamond);
        Game.Run("click Dialog/Back/Type1/Button");
        UnityPurchasing.nextPurchasePaid = true;
        Game.Run("click " + Shop3 + "Item4/Button", "wait 1.5");
        Assert.Equal(600, Game_Main.diamond);
        Assert.Contains("ダイヤを600個手に入れました", Game.Dialog());
    }

    [Fact]
    public void Offline_the_packs_stay_off()
    {
        // Reachability is set before startup, so the no-network dialog at start is dismissed
        // first.
        Game.At(2, 2, () => Application.internetReachability = NetworkReachability.NotReachable);
        Game.Run("click Dialog/Back/Type1/Button");
        Game.Menu(3);
        Assert.Contains("Item3/Button [button off]", Game.Run("show " + Shop3 + "Item3"));
    }

    [Fact]
    public void The_offerwall_balance_is_added_once_when_the_shop_opens()
    {
        Game.At(2, 2);
        // The balance is set after the game starts, so it is credited when the shop opens (250
        // diamonds), and a second opening adds nothing.
        Tapjoy.TJ.currencyBalance = 250;
        Game.Menu(3);
        Assert.Equal(250, Game_Main.diamond);
        Assert.Contains("オファーウォールの報酬！ ダイヤを250個手に入れました", Game.Dialog());
        Game.Run("click Dialog/Back/Type1/Button", "click UI/UI_B/UI_Button6", "wait 1");
        Game.Menu(3);
        Assert.Equal(250, Game_Main.diamond);
    }
}
