using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 新しいゲームを Host と同じシーンで動かす
public static class Game
{
    /// <summary>
    /// The save folder of the current game. Each New makes a fresh one.
    /// </summary>
    public static string Data;

    public static void New(Action<string> before = null)
    {
        Engine.Reset();
        // The previous game's folder is removed so that no save carries over.
        if (Data != null) Directory.Delete(Data, true);
        Data = Path.Combine(Path.GetTempPath(), "idlebattle-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Data);
        Application.persistentDataPath = Data;
        // Online is the default. Offline tests change it in their setup.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // 最初のコミットが戻さない static
        Game_Main.op_flg = 0;
        Game_Main.next_shopflg = 0;
        Game_Main.multi_kuoka_flg = 0;
        Game_Main.multi_yoyaku = 0;
        Game_Main.multi_yoyaku_timer = 0;
        Game_Main.multi_shop = 0;
        Game_Main.IntersAD_time2 = 0;
        Tutorial.Tutorial_flag = 0;
        Story.Story_flag = 0;
        Story.end_flg = 0;
        // The field is not public, so it is cleared through reflection.
        typeof(IAPManager).GetField("controller", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Purchasing.UnityPurchasing.nextPurchasePaid = false;
        AdFurikun.ADF_Json.AdfurikunMovieRewardUtility.fail = false;
        Tapjoy.TJ.currencyBalance = 0;
        Social.Reset();
        // This runs after the folder exists and before the start, so it can put files in place for
        // the start to read.
        before?.Invoke(Data);
        Program.Start(Data);
    }

    // 同じセーブでもう一度起動する
    public static void Restart()
    {
        // The prefs must be read before New, because New deletes this folder.
        var prefs = File.ReadAllText(Path.Combine(Data, "PlayerPrefs.json"));
        New(d => File.WriteAllText(Path.Combine(d, "PlayerPrefs.json"), prefs));
    }

    // 読み込んだセーブを setup で変えてから、stage-now の戦闘から始める
    public static void At(int stage, int now, Action setup = null)
    {
        New();
        // Waiting 0.1 s lets the save load first. Setup then changes the loaded values, and 3.5 s
        // brings in the battle.
        Run("wait 0.1");
        Game_Main.stage = stage;
        Game_Main.stage_now = now;
        setup?.Invoke();
        Run("wait 3.5");
    }

    // コマンドを順に実行して、表示された文字を返す
    public static string Run(params string[] lines)
    {
        var sb = new StringBuilder();
        foreach (var l in lines) sb.Append(Program.Run(l));
        return sb.ToString();
    }

    // ストーリーとチュートリアル1を読み、最初の敵が出るまで
    public static void ToBattle()
    {
        New();
        Run("wait 3", "click Story/bak/Button", "click Story/bak/Button", "click Story/bak/Button", "wait 3");
        for (int i = 0; i < 4; i++) Run("click Tutorial/bak/dialog/Button");
        Run("wait 2");
    }

    // スタンドインが Debug.Log で知らせたこと
    public static string Output(Action act)
    {
        var o = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(o);
        // finally restores the console even if act throws.
        try { act(); } finally { Console.SetOut(stdout); }
        return o.ToString();
    }

    /// <summary>
    /// A drag from (200,600) to (440,620).
    /// </summary>
    public static void Flick() => Run("flick 200 600 440 620");

    // とどめまでフリックして、次の敵が出るまで待つ
    public static void Beat()
    {
        // The cap of 100 keeps a weak attack from looping forever. HP 0 pays nothing until the
        // extra finishing flick.
        for (int i = 0; i < 100 && Game_Main.enemy_hp_now > 0; i++) Flick();
        Flick();
        Run("wait 2.5");
    }

    public static void Menu(int no) => Run("click UI/UI_B/UI_Button" + no, "wait 1");

    /// <summary>
    /// Returns null when no object has that path.
    /// </summary>
    public static string Text(string path) => GameObject.Find(path)?.GetComponent<UnityEngine.UI.Text>().text;

    public static string Dialog() => Run("show Dialog");

    // 名前の付いたオブジェクトの数（エフェクトなど、文字を持たないもの）
    public static int Count(string name)
    {
        int n = 0;
        void Walk(Transform t)
        {
            if (t.gameObject.name == name) n++;
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i));
        }
        // Walking each root's children also counts inactive objects, which GameObject.Find skips.
        for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++)
            foreach (var go in UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).GetRootGameObjects()) Walk(go.transform);
        return n;
    }
}
