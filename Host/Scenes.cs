// The two scenes, "Load" and "UI", built in code as the editor's scene files would hold them: only the
// objects the scripts look up or get through a serialized field, the handlers of buttons and sliders,
// and the animation clips whose events the scripts wait for. No art, no sound files.
using System;
using System.IO;
using System.Linq;
using AdFurikun.ADF_Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each name is tied to the builder that runs when that scene loads; Program.Start loads "Load"
    /// first.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Load", BuildLoad);
        SceneManager.Register("UI", BuildUI);
    }

    static void BuildLoad()
    {
        new GameObject("Game_Main").AddComponent<Game_Main>();

        var dialog = new GameObject("Dialog");
        var d = dialog.AddComponent<Dailog_Main>();
        dialog.AddComponent<Canvas>();
        // Dialog answers by layout: the Type1 button gives 0, the Type2 buttons give 0 and 1, and
        // the Type4 buttons give 0, 1 and 2.
        Click(dialog, "Back/Type1/Button", () => d.Button_s(0));
        Click(dialog, "Back/Type2/Button1", () => d.Button_s(0));
        Click(dialog, "Back/Type2/Button2", () => d.Button_s(1));
        for (int i = 0; i < 3; i++)
        {
            // Copying i into a fresh local gives each closure its own number. Capturing i directly
            // would make every button pass the loop's final value, 3.
            int no = i;
            Click(dialog, "Back/Type4/Button" + (i + 1), () => d.Button_s(no));
        }

        var logo = new GameObject("Logo");
        logo.AddComponent<Logo>();
        // The Logo animator's "start" clip lasts 2 s and fires anime_End at its end.
        logo.AddComponent<Animator>().AddClip("start", 2f, (2f, "anime_End"));

        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Main Camera2").AddComponent<AudioListener>();

        var se2 = new GameObject("UI_SE2");
        Sound(se2, 2);
        // UI_SE2 plays through the two AudioSources on its own object.
        se2.AddComponent<UI_SE2>().goSeManager = se2;
    }

    static void BuildUI()
    {
        // The numbers of AudioSources are 1 for BGM, 4 for sound effects and 2 for voice. Each set
        // is handed to that object's SoundManager.
        var bgm = Sound(new GameObject("BgmManager"), 1);
        var se = Sound(new GameObject("SeManager"), 4);
        var voice = Sound(new GameObject("VoiceManager"), 2);
        new GameObject("UI_SE").AddComponent<UI_SE>().goSeManager = se;
        new GameObject("UI_BGM").AddComponent<UI_BGM>().goSeManager = bgm;
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("FPS").AddComponent<Text>().text = "FPS 30";

        // This object must exist before BuildEnemy runs, because Enemy's goAdfurikun is filled by
        // GameObject.Find("Adfurikun"). Video.Video_open also finds it by that name.
        new GameObject("Adfurikun").AddComponent<Adfuri>();
        new GameObject("AdfurikunUtility").AddComponent<AdfurikunUtility>();
        new GameObject("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
        new GameObject("Tapjoymain").AddComponent<Tapjoymain>();

        // The effect objects are built first because BuildEnemy passes them to the Player's
        // TouchManager.
        var enemyBase = BuildEnemy(bgm, se, voice, BuildEffects());

        var ui = new GameObject("UI");
        // All four UI clips last 0.3 s and end with the same UI_End event.
        ui.AddComponent<Animator>()
            .AddClip("UI_start1", 0.3f, (0.3f, "UI_End")).AddClip("UI_end1", 0.3f, (0.3f, "UI_End"))
            .AddClip("UI_start5", 0.3f, (0.3f, "UI_End")).AddClip("UI_end5", 0.3f, (0.3f, "UI_End"));
        // Each Set names a serialized field and fills it, as the inspector would in the editor.
        var m = ui.AddComponent<UI_main>()
            .Set("EnemyBase", enemyBase).Set("SeManager", se).Set("VoiceManager", voice).Set("BgmManager", bgm);
        m.button1 = new Sprite("button1");
        m.button2 = new Sprite("button2");
        m.hero1 = new Sprite("hero1");
        m.hero2 = new Sprite("hero2");
        // The bottom bar buttons UI_Button1 to UI_Button6 pass 1 to 6, while the game-over buttons
        // btn1 to btn3 pass 0 to 2.
        for (int i = 1; i <= 6; i++)
        {
            int no = i;
            Click(ui, "UI_B/UI_Button" + i, () => m.Button_Click(no));
        }
        for (int i = 0; i < 3; i++)
        {
            int no = i;
            Click(ui, "Gameover/btn" + (i + 1), () => m.gameover_btn(no));
        }
        Click(ui, "dia_button", m.dia_button);
        Click(ui, "special/auto", m.auto_b);
        Click(ui, "special/multi", m.multi_b);
        Click(ui, "Option/Vertical/ranking", m.leaderboard);
        Click(ui, "Option/Vertical/jiseki", m.Achievements);
        Click(ui, "Option/Vertical/toiawase", m.toiawase_b);
        Click(ui, "Option/Vertical/twitter", m.twitter);
        Click(ui, "Option/Vertical/facebook", m.facebook);
        Click(ui, "Option/Vertical/koukoku", m.koukoku_b);
        Click(ui, "Option/Vertical/fps", m.fps_button);
        Click(ui, "Option/Vertical/Push1/Button", () => m.Push_b(0));
        Slide(ui, "Option/Vertical/BGM/Slider", m.bgm_volume);
        Slide(ui, "Option/Vertical/SE/Slider", m.SE_volume);
        Slide(ui, "Option/Vertical/Voice/Slider", m.Voice_volume);

        // Each scroll list lives under MASK/UI_Scroll<no>/Vertical and is given the Item and Dummy
        // prefabs.
        Items<Itembase1>(ui, 1);
        Items<Itembase2>(ui, 2);
        var items3 = Items<Itembase3>(ui, 3);
        for (int i = 0; i < 3; i++)
        {
            // The three top buttons of scroll 3 pass 10, 11 and 12 to Button_s.
            int no = 10 + i;
            Click(ui, "MASK/UI_Scroll3/Vertical/Top/base/Button" + (i + 1), () => items3.Button_s(no));
        }
        Click(ui, "MASK/UI_Scroll3/Vertical/OW/Button", items3.OW_button);
        var items4 = Items<Itembase4>(ui, 4);
        Click(ui, "MASK/UI_Scroll4/Vertical/Top/base/Button", () => items4.Button_s(3));
        Click(ui, "MASK/UI_Scroll4/Vertical/douga/Button", items4.Button_AD);
        // Scroll 5, the collection, uses the Icon and masu prefabs instead of Item and Dummy. Its
        // back button passes 100.
        var items5 = ui.transform.Find("MASK/UI_Scroll5/Vertical").gameObject.AddComponent<Itembase5>()
            .Set("prefab", Prefab("Icon").transform).Set("masu", Prefab("masu").transform);
        Click(ui, "collection/back", () => items5.Button_s(100));

        var gatya = new GameObject("Gatya");
        var g = gatya.AddComponent<Gatya>();
        // gatya1_End is static, while gatya2_End belongs to this Gatya instance.
        Click(gatya, "Gatya1/Canvas/Panel/Button", Gatya.gatya1_End);
        Click(gatya, "Gacha2/Canvas/Panel/Button", g.gatya2_End);

        var tutorial = new GameObject("Tutorial");
        var t = tutorial.AddComponent<Tutorial>();
        Click(tutorial, "bak/dialog/Button", t.OnButton);

        var story = new GameObject("Story");
        var s = story.AddComponent<Story>();
        Click(story, "bak/Button", s.OnButton);
    }

    static GameObject BuildEnemy(GameObject bgm, GameObject se, GameObject voice, GameObject effect)
    {
        var number = Prefab("DamageNumber");
        // The number prefab's 0.8 s default clip ends with OnAnimationFinished.
        number.AddComponent<DamageNumber>().figure = Sprite2D(Prefab("figure"));
        number.AddComponent<Animator>().AddClip(null, 0.8f, (0.8f, "OnAnimationFinished"));
        var numbers = new GameObject("DamageNumberManager");
        // There are 10 digit sprites, num0 to num9, and 12 unit sprites, unit0 to unit11.
        numbers.AddComponent<DamageNumberManager>().Set("spriteNumbers", Sprites("num", 10)).Set("spriteUnits", Sprites("unit", 12))
            .damageNumber = number;

        // Hidden objects start inactive until a script turns them on. TouchManager.startAutoRush
        // activates CutIn, and auto attacks wait while it is still active.
        var cutIn = Hidden("CutIn");
        cutIn.AddComponent<CutInAnimation>().Set("goSeManager", se).Set("seClip", new AudioClip("Sound/SoundCutIn"));
        // The cut-in clip fires OnAnimationStarted at 0 s and OnAnimationFinished at 1 s.
        cutIn.AddComponent<Animator>().AddClip(null, 1f, (0f, "OnAnimationStarted"), (1f, "OnAnimationFinished"));
        var bossBG = Hidden("BossBG");
        bossBG.AddComponent<SpriteRenderer>();
        bossBG.AddComponent<BossBGAnimation>();
        // The default clip fires onStartFadingIn at 0.5 s; the separate "onBossKO" clip finishes
        // at 1 s.
        bossBG.AddComponent<Animator>().AddClip(null, 0.5f, (0.5f, "onStartFadingIn")).AddClip("onBossKO", 1f, (1f, "OnAnimationFinished"));
        var gameOver = Hidden("GameOver");
        gameOver.AddComponent<GameOverAnimation>();
        // The game-over clip fires OnAnimationStart at once and OnAnimationFinished after 2.4 s.
        gameOver.AddComponent<Animator>().AddClip(null, 2.4f, (0f, "OnAnimationStart"), (2.4f, "OnAnimationFinished"));
        var bossKO = Hidden("BossKO");
        bossKO.transform.Find("BossFinish");
        var bg = new GameObject("BG");
        bg.AddComponent<SpriteRenderer>();

        var enemyBase = new GameObject("EnemyBase");
        enemyBase.AddComponent<Rigidbody2D>();
        // The three battle tables are read from CSV before the Enemy gets them.
        enemyBase.AddComponent<Enemy>()
            .Set("StageDataSet", Table<DB_B001>("DB_B001")).Set("EnemyListSet", Table<DB_B002>("DB_B002"))
            .Set("EnemyNameSet", Table<DB_B003>("DB_B003"))
            .Set("EnemyNormal", EnemyPrefab("EnemyNormal")).Set("EnemyBoss", EnemyPrefab("EnemyBoss"))
            .Set("damageNumberManager", numbers)
            .Set("goBattleStart", Alert("BattleStart")).Set("goFinish", Hidden("Finish"))
            .Set("goBossAlert1", Alert("BossAlert")).Set("goBossParticle1", Hidden("BossParticle")).Set("goBossKO", bossKO)
            .Set("goBG", bg).Set("goBossBG", bossBG).Set("goGameOver", gameOver).Set("goCutIn", cutIn)
            .Set("goAdfurikun", GameObject.Find("Adfurikun"))
            .Set("goBgmManager", bgm).Set("goSeManager", se).Set("goVoiceManager", voice)
            .Set("bgmNormalClips", new[] { Bgm("Sound/BGM/battle1"), Bgm("Sound/BGM/battle2") })
            .Set("bgmBossClips", new[] { Bgm("Sound/BGM/boss1"), Bgm("Sound/BGM/boss2"), Bgm("Sound/BGM/boss3") })
            .Set("bgmGameOverClip", Bgm("Sound/BGM/gameover")).Set("bgmStoryClip", Bgm("Sound/BGM/story"))
            .Set("voiceGameOverClip", new AudioClip("Sound/Voice/gameover", 2f));

        // The Player receives the same CutIn object that Enemy holds as goCutIn, so both see one
        // shared active state.
        new GameObject("Player").AddComponent<TouchManager>()
            .Set("enemy", enemyBase.GetComponent<Enemy>()).Set("goEffectManager", effect).Set("goCutIn", cutIn);
        return enemyBase;
    }

    static GameObject BuildEffects()
    {
        var effect = new GameObject("EffectManager");
        effect.AddComponent<EffectManager>();
        effect.AddComponent<EffectBamManager>().Set("bam", Effect("Bam"));
        effect.AddComponent<EffectRingManager>().Set("ring", Effect("Ring"));
        effect.AddComponent<EffectSfx01Manager>().Set("sfx", Effect("Sfx01"));
        // Sfx02 and the emitters below are plain public fields, so they are assigned directly
        // rather than through Set.
        effect.AddComponent<EffectSfx02Manager>().sfx = Effect("Sfx02");
        var debris = Prefab("DebrisEmitter");
        // Debris and Coin are given a Rigidbody2D and a SpriteRenderer through Body.
        debris.AddComponent<EffectDebrisEmitter>().Debris = Body(Prefab("Debris"));
        effect.AddComponent<EffectDebrisManager>().DebrisEmitter = debris;
        var coins = Prefab("CoinEmitter");
        var coin = Body(Prefab("Coin"));
        coin.AddComponent<Animator>();
        coins.AddComponent<EffectCoinEmitter>().Coin = coin;
        effect.AddComponent<EffectCoinManager>().CoinEmitter = coins;
        return effect;
    }

    static T Items<T>(GameObject ui, int no) where T : MonoBehaviour =>
        ui.transform.Find("MASK/UI_Scroll" + no + "/Vertical").gameObject.AddComponent<T>()
            .Set("prefab", Prefab("Item").transform).Set("prefab_Dummy", Prefab("Dummy").transform);

    // ステージ表は src/Resources/Battle の CSV を各表の Add で読む
    static T Table<T>(string name) where T : DB_BattleData, new()
    {
        var table = ScriptableObject.CreateInstance<T>();
        foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Battle", name + ".csv")))
            if (line.Trim().Length > 0) table.Add(line.Split(','));
        return table;
    }

    static GameObject EnemyPrefab(string name)
    {
        var p = Sprite2D(Prefab(name));
        p.AddComponent<EnemyAnimation>();
        // An enemy's 1 s default clip ends with OnAppeared.
        p.AddComponent<Animator>().AddClip(null, 1f, (1f, "OnAppeared"));
        return p;
    }

    static GameObject Alert(string name)
    {
        var go = Hidden(name);
        go.AddComponent<BossAlert>();
        go.AddComponent<BossAlertAnimation>();
        // The countdown event fires at 1.5 s and the finish event at 2 s of the same clip.
        go.AddComponent<Animator>().AddClip(null, 2f, (1.5f, "OnCountDownFinished"), (2f, "OnAnimationFinished"));
        return go;
    }

    static GameObject Effect(string name)
    {
        var p = Sprite2D(Prefab(name));
        p.AddComponent<EffectAnimation>();
        // Every hit effect runs a 0.3 s clip that ends with OnAnimationFinish.
        p.AddComponent<Animator>().AddClip(null, 0.3f, (0.3f, "OnAnimationFinish"));
        return p;
    }

    static GameObject Body(GameObject go)
    {
        go.AddComponent<Rigidbody2D>();
        return Sprite2D(go);
    }

    static GameObject Sprite2D(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    static Sprite[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();

    static AudioClip Bgm(string name) => new AudioClip(name, 60f);

    static GameObject Sound(GameObject go, int sources)
    {
        // Adds the given number of AudioSources and passes the same array to SoundManager's
        // audioSources.
        var list = Enumerable.Range(0, sources).Select(_ => go.AddComponent<AudioSource>()).ToArray();
        go.AddComponent<SoundManager>().Set("audioSources", list);
        return go;
    }

    static void Click(GameObject root, string path, UnityAction action) =>
        root.transform.Find(path).GetComponent<Button>().onClick.AddListener(action);

    // 音量スライダーは新しいセーブと同じ 1 から
    static void Slide(GameObject root, string path, UnityAction<float> action)
    {
        var s = root.transform.Find(path).GetComponent<Slider>();
        // The value is set before the listener is added, so this starting value of 1 never reaches
        // the volume handler.
        s.value = 1;
        s.onValueChanged.AddListener(action);
    }
}
