/*
 * Holds the game's shared state in static fields and drives startup. Awake loads the data tables
 * from Resources, resets most fields through Initialize, then calls SaveData.load, saving at once
 * when it returns 1 and raising Dialog_flag when it returns 2 or 3. Update then steps op_flg from
 * 0 to 5 once the splash screen is gone and no dialog is open: it starts the logo animation, loads
 * the UI scene additively, moves this object and the Dialog into it, unloads the Load scene and
 * restarts the enemy stage. Focus and pause handlers recompute the interstitial ad level, save,
 * schedule or cancel a push notification and check the network.
 */
using System.Numerics;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_Main : MonoBehaviour{
    public static BigInteger money = new BigInteger();
    public static int save_ver; //セーブバージョン
    public static BigInteger diamond = new BigInteger();
    public static int[] waza_p = new int[20];//0なし１あり
    /// <summary>
    /// Cleared in the same loop as waza_p, which runs to waza_p.Length, so both arrays must keep
    /// the same length or Initialize throws or skips entries.
    /// </summary>
    public static int[] buki_p = new int[20];//0なし１あり
    public static int[] syugyou_p = new int[3];//修行力
    public static int[] gatya_item = new int[84];//アクセサリー
    public static BigInteger saihu = new BigInteger();//採掘量
    public static BigInteger saihu_max = new BigInteger();//最大採掘量
    public static long s_time1, s_time2;//現在と何かの差を知りたい
    public static int gatya;//お得ガチャ
    public static long auto_timer;
    public static long malti_timer;
    public static int malti_cnt, malti_cntmax;
    public static float opt_bgm,opt_se,opt_voice;
    public static int[] opt_push=new int[2];
    public static int IntersAd_lv;//インタースティシャル広告レベル
    public static int IntersAd_cnt;//インタースティシャル広告表示ボタン押したカウント
    /// <summary>
    /// Whole seconds (Ticks / 10000000), like every timestamp Initialize sets.
    /// </summary>
    public static long IntersAd_time;//インタースティシャル広告閉じた時間
    public static long movieAD_time;//動画広告取得時間
    public static long score;
    public static int auto_flg;
    public static int enemyRandomSeed;
    public static int[] jiseki=new int[5];
    public static int[] CE_flg=new int[17];//魔法使いイベント
    public static int Gameover_flag;
    public static int[] waza_dia=new int[20];
    public static int waza_dia_all;
    public static int multi_flg;

    /// <summary>
    /// Startup step counter: Update advances it 0 to 5 and does nothing more once it passes 4.
    /// </summary>
    public static int op_flg = 0;
    public static int next_shopflg = 0;

    public static int multi_kuoka_flg = 0;
    public static long multi_kouka_timer = 0;
    public static int multi_yoyaku = 0;
    public static long multi_yoyaku_timer = 0;
    public static int multi_shop = 0;

    public static int review;//レビュー
    public static BigInteger enemy_hp_now = new BigInteger();
    public static BigInteger enemy_hp_max = new BigInteger();
    public static int stage;
    public static int stage_max;
    public static int stage_now;
    public static string enemy_name;
    public static int boss_time;
    public static int boss_flg;
    public static int twitter_kazu;//twitter投稿回数
    public static int twitter_date;//twitter投稿日
    public static int facebook_kazu;//facebook投稿回数
    public static int facebook_date;//facebook投稿日
    public static BigInteger ATK_now = new BigInteger();//現在の攻撃力
    public static BigInteger ATK_s = new BigInteger();
    public static float ATK_t;
    public static int gatya_kaisu;//ガチャ回数
    public static long IntersAD_time2;
    public static int[] gatya_tbl = new int[11];
    public static int[] Gatya_kouka = new int[12];
    public static int UI_flag;
    /// <summary>
    /// Nonzero halts the startup steps in Update; net_ck only sets it when it is 0.
    /// </summary>
    public static int Dialog_flag;
    public static int Gatya_flag;
    public static bool AD_flg;
    public static DB_N0 UI_Names;
    public static DB_N0 Dialog_text;
    public static DB_N1 waza_tbl;
    public static DB_N2 buki_tbl;
    public static DB_N3 shop_tbl;
    public static DB_N4 g_tbl1;
    public static int douga_flg;

    
    void Awake()
    {
        Application.targetFrameRate = 30;
        UI_Names = Resources.Load<DB_N0>("ScriptableObject/N0_UI_string");
        Dialog_text = Resources.Load<DB_N0>("ScriptableObject/N0_Dialog");
        waza_tbl = Resources.Load<DB_N1>("ScriptableObject/N1_waza");
        buki_tbl = Resources.Load<DB_N2>("ScriptableObject/N2_buki");
        shop_tbl = Resources.Load<DB_N3>("ScriptableObject/N3_shop");
        g_tbl1 = Resources.Load<DB_N4>("ScriptableObject/N4_gatya");
        
        // Runs before SaveData.load, so every field Initialize sets has a default whatever the
        // load returns.
        Initialize();
        Dialog_flag = 0;//ダイアログ起動フラグ
        //　セーブデータ安全か？
        int data_check = SaveData.load();
        if (data_check == 1) {
            //新規
            SaveData.Save();
        } else if (data_check == 2 || data_check == 3) {
            // Results 2 and 3 leave Dialog_flag at 1, which halts Update's startup steps until it
            // returns to 0.
            Dialog_flag = 1;
        }
        // Cleared after the load, so values loaded for these two fields do not carry over.
        ATK_s = 0;
        ATK_t = 0;

        douga_flg = -1;
        UI_flag = 0;
        Gatya_flag = 0;//ガチャスタートフラグ
        AD_flg = false;//広告リワードフラグ
        UI_Sub.atai();
    }

    void Start()
    {
        SocialUtils.SignIn();
    }
    void Update() {
        //画面回転
        if (Screen.orientation != ScreenOrientation.Portrait) {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }

        if (op_flg <= 4 && !Application.isShowingSplashScreen && Game_Main.Dialog_flag==0) {
            if (op_flg == 0) {
                // Step 1 does nothing in Update, so the sequence goes on only when op_flg is
                // changed from outside Update.
                GameObject.Find("Logo").GetComponent<Animator>().SetTrigger("start");
                op_flg++;
            } else if (op_flg == 1) {
                //タイトルアニメ終了まで待機
            } else if (op_flg == 2) {
                op_flg++;
            } else if (op_flg == 3) {
                // Unity expects one EventSystem and one active AudioListener at a time, and the UI
                // scene is about to be added beside the Load scene.
                GameObject.Destroy(GameObject.Find("EventSystem").gameObject);
                GameObject.Find("Main Camera2").GetComponent<AudioListener>().enabled = false;
                SceneManager.LoadScene("UI", LoadSceneMode.Additive);
                // Moved so they survive UnloadScene("Load") in the next step.
                SceneManager.MoveGameObjectToScene(GameObject.Find("Game_Main").gameObject, SceneManager.GetSceneByName("UI"));
                SceneManager.MoveGameObjectToScene(GameObject.Find("Dialog").gameObject, SceneManager.GetSceneByName("UI"));
                op_flg++;
            } else if (op_flg == 4) {
                // Runs a frame after the additive load was requested.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName("UI"));
                SceneManager.UnloadScene("Load");
                GameObject.Find("Dialog").gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
                // After a game over the stage restarts from stage_now 1 and the flag is cleared.
                if (Gameover_flag != 0) {
                    stage_now = 1;
                    Gameover_flag = 0;
                }
                // A stage of 0 is passed on as 1.
                GameObject.Find("EnemyBase").GetComponent<Enemy>().RestartStage(stage == 0 ? 1 : stage, stage_now);
                net_ck();
                op_flg++;
            }
        }
    }

    //-----------------------------関数集①-----------------------------------
    public static void Initialize() {
        int i;
        long w_now = DateTime.Now.Ticks / 10000000;
        money = 0;
        diamond = 0;

        for (i = 0; i < waza_p.Length; i++) {
            waza_p[i] = 0;
            buki_p[i] = 0;
        }
        waza_p[0] = 1;
        for (i = 0; i < syugyou_p.Length; i++) {
            syugyou_p[i] = 0;
        }
        gatya = 0;
        for (i = 0; i < gatya_item.Length; i++) {
            gatya_item[i] = 0;
        }
        saihu = 0;
        s_time1 = 0; s_time2 = 0;

        auto_timer = w_now;
        malti_timer = w_now;
        malti_cnt = 0;
        malti_cntmax = 0;
        opt_bgm = 1;
        opt_se = 1;
        opt_voice = 1;
        for (i = 0; i < opt_push.Length; i++) {
            opt_push[i] = 0;
        }
        IntersAd_lv = 0;
        IntersAd_cnt = 0;
        IntersAd_time = w_now;
        movieAD_time = 1;
        stage = 1;
        stage_max = 1;
        stage_now = 0;
        score = 0;
        auto_flg = 0;
        for (i = 0; i < jiseki.Length; i++) {
            jiseki[i] = 0;
        }
        for (i = 0; i < CE_flg.Length; i++) {
            CE_flg[i] = 0;
        }
        enemyRandomSeed = 0;
        Gameover_flag = 0;
        for (i = 0; i < waza_dia.Length; i++) {
            waza_dia[i] = 0;
        }
        waza_dia_all = 0;
        multi_flg = 0;
        review = 0;
        twitter_kazu = 0;
        twitter_date = 0;
        facebook_kazu = 0;
        facebook_date = 0;
    }

    //----広告タイマー----
    public void IntersAD_s1() {
        IntersAD_time2 = DateTime.Now.Ticks / 10000000;
        // Stages up to 8 keep level 0; later stages clamp the level to 1..3.
        if (stage <= 8) {
            IntersAd_lv = 0;
        } else {
            // An unset time or one in the future, as after a clock change, restarts the count from
            // now.
            if (IntersAd_time <= 0 || IntersAd_time > IntersAD_time2) {
                IntersAd_time = IntersAD_time2;
            }
            // Each full 1800 seconds lowers the level by one, and the time advances only by whole
            // periods so leftover seconds carry over. Example: level 3 with 4000 seconds elapsed
            // gives hour 2 and level 1, and the time moves on 3600, keeping 400 seconds.
            long hour = (IntersAD_time2 - IntersAd_time) / 1800;
            IntersAd_lv -= (int)hour;
            IntersAd_time += hour * 1800;
            if (IntersAd_lv < 1) {
                IntersAd_lv = 1;
            } else if (IntersAd_lv > 3) {
                IntersAd_lv = 3;
            }
        }
    }

    private void OnApplicationFocus(bool flg) {
        if (flg) {
            //戻る
            IntersAD_s1();
            Mypush.cancel_p(0);
        } else {
            //離れる
        }
    }

    private void OnApplicationPause(bool flg) {
        if (flg) {
            //離れる
            SaveData.Save();
            if (SceneManager.GetActiveScene().name.Equals("UI", StringComparison.Ordinal)) {
                if (opt_push[0] == 0) {
                    // Skipped when saihu already equals saihu_max or syugyou_p[0] is 0.
                    if (saihu_max != saihu && syugyou_p[0] > 0) {
                        BigInteger time;
                        time = UI_Sub.kintore(syugyou_p[0]);
                        // Example: kintore 10 gives 600 per minute; Gatya_kouka[5] of 50 adds 300
                        // to make 900; ATK_now 1000 with syugyou_p[2] plus Gatya_kouka[6] of 10
                        // adds 100 to make 1000; a remaining 5500 then gives 5500 / 1000 + 1 = 6
                        // minutes.
                        time = time * 60;//1分間片付け
                        time += time * Gatya_kouka[5] / 100;
                        time += ATK_now * (syugyou_p[2] + Gatya_kouka[6]) / 100;
                        time = (saihu_max - saihu) / time + 1;//何分分か(余りは切り上げる)
                        // BigInteger.ToInt32 throws OverflowException when the minute count
                        // exceeds the int range.
                        int data = BigInteger.ToInt32(time);
                        // 60 * 24 * 31 is 44640 minutes, and the delay is passed in seconds.
                        if (data < 60 * 24 * 31) {//31日以内ならプッシュ通知
                            // Texts come from UI_Names entries 54 to 56; the last argument 0
                            // matches the cancel_p(0) calls made on return.
                            Mypush.call_p(UI_Names.list[54].name, UI_Names.list[55].name, UI_Names.list[56].name, data * 60, 0);
                        }
                    }
                }
            }
        } else {
            //戻る
            IntersAD_s1();
            Mypush.cancel_p(0);
            // Before startup finishes, step 4 of Update makes this check instead.
            if (op_flg > 4) {
                net_ck();
            }
        }
    }

    void net_ck() {
        // Never replaces a dialog already open; otherwise, when offline, it opens dialog 101 with
        // Dialog_text entry 28.
        if (Game_Main.Dialog_flag == 0) {
            if (!UnityNetwork.isConnecting) {
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Dialog_text.list[28].name;
            }
        }
    }
}
