/*
 * Persists game state as one JSON string in PlayerPrefs under the key SDATA. SDATA is a flat
 * serializable record. Save copies the static Game_Main fields into a new instance, stores
 * BigInteger amounts as decimal strings, clones the arrays, then writes and flushes PlayerPrefs.
 * load parses that string and validates it. Only then does it copy every field back into
 * Game_Main, and it returns a status code.
 */
using UnityEngine;

/*  ここから（No.10） セーブ・ロード関連 */

//クラスSDATEに記録したい情報を追加してください
[System.Serializable]
public class SDATA {
    public int ver;                         //バージョン
    /// <summary>
    /// money, dia and saihu are strings because they hold BigInteger values written with ToString
    /// and read back with BigInteger.TryParse.
    /// </summary>
    public string money;                    //金
    public string dia;                      //ジュエル
    public string saihu;                    //宿泊料
    public long s_t1;                       //宿泊料のタイマー
    public long s_t2;
    public int gatya;                       //ガチャ残り回数
    public long a_t;                        //ガチャ回数のタイマー
    public long m_t;                        //月締め     
    public int  m_c, m_m;                   //月締めの残り計算回数、倍率
    public float o_b,o_s,o_v;               //オプション
    public int IAD_l;                       //動画の残り回数
    public int IAD_c;                       //動画の残り回数
    public long IAD_t;                      //動画の残り回数
    public long mAD_t;                      //日替わりの金
    public int stage;                       //ステージ
    public int stage_m;                     //現在のステージ、最高のステージ
    public int stage_n;
    public long score;                      //現在の敵に与えたダメージ
    public int w_d_a;                       //色変わり　アトラス
    /// <summary>
    /// In a loaded record the array lengths come from the JSON, which is why load copies arrays
    /// through copy instead of assigning them.
    /// </summary>
    public int[] w_p = new int[20];         //ステータスの強化回数
    public int[] w_d = new int[20];         //ステータスの強化回数の際の色（アトラス）
    public int[] b_p = new int[20];         //ステータスの強化回数
    public int[] s_p = new int[3];          //プラス初期値開始回数
    public int[] g_i = new int[84];         //獲得物品
    public int[] o_p = new int[2];          //オプション（オートキラー、バイブ、BGMなど）
    public int[] ji = new int[5];           //実績
    public int[] CE = new int[17];          //共有エリア
    public int a_f, e_seed;                 //チュートリアル、敵データのシード
    public int g_f;                         //ガチャの解除総数
    public int m_f;                         //男ヒロインの解除
    public int re;                          //リエスチャートのカウントリセット用
    public int tw_k,tw_t;                   //クリックタイムの減少値、時間
    public int fa_k,fa_t;                   //ファルコンキックの減少値、時間

    public SDATA( ) { }
}
/*  ここまで  */

/*  セーブ・ロード  */
public static class SaveData {
    const string KEY = "SDATA";

    public static void Save() {
        SDATA d = new SDATA();
        d.ver = Game_Main.save_ver;
        d.money = Game_Main.money.ToString();
        d.dia = Game_Main.diamond.ToString();
        d.saihu = Game_Main.saihu.ToString();
        d.s_t1 = Game_Main.s_time1;
        d.s_t2 = Game_Main.s_time2;
        d.gatya = Game_Main.gatya;
        d.a_t = Game_Main.auto_timer;
        d.m_t = Game_Main.malti_timer;
        d.m_c = Game_Main.malti_cnt;
        d.m_m = Game_Main.malti_cntmax;
        d.o_b = Game_Main.opt_bgm;
        d.o_s = Game_Main.opt_se;
        d.o_v = Game_Main.opt_voice;
        d.IAD_l = Game_Main.IntersAd_lv;
        d.IAD_c = Game_Main.IntersAd_cnt;
        d.IAD_t = Game_Main.IntersAd_time;
        d.mAD_t = Game_Main.movieAD_time;
        d.stage = Game_Main.stage;
        d.stage_m = Game_Main.stage_max;
        d.stage_n = Game_Main.stage_now;
        d.score = Game_Main.score;
        d.w_d_a = Game_Main.waza_dia_all;
        // Clone gives the record its own arrays instead of references to the live Game_Main ones.
        d.w_p = (int[])Game_Main.waza_p.Clone();
        d.w_d = (int[])Game_Main.waza_dia.Clone();
        d.b_p = (int[])Game_Main.buki_p.Clone();
        d.s_p = (int[])Game_Main.syugyou_p.Clone();
        d.g_i = (int[])Game_Main.gatya_item.Clone();
        d.o_p = (int[])Game_Main.opt_push.Clone();
        d.ji = (int[])Game_Main.jiseki.Clone();
        d.CE = (int[])Game_Main.CE_flg.Clone();
        d.a_f = Game_Main.auto_flg;
        d.e_seed = Game_Main.enemyRandomSeed;
        d.g_f = Game_Main.Gameover_flag;
        d.m_f = Game_Main.multi_flg;
        d.re = Game_Main.review;
        d.tw_k = Game_Main.twitter_kazu;
        d.tw_t = Game_Main.twitter_date;
        d.fa_k = Game_Main.facebook_kazu;
        d.fa_t = Game_Main.facebook_date;
        PlayerPrefs.SetString(KEY, JsonUtility.ToJson(d));
        // PlayerPrefs.Save writes to disk immediately rather than waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }

    // 0:読めた 1:新規 2:セーブではない 3:数値が壊れている
    public static int load() {
        // No key means a first run, so it returns 1 and leaves Game_Main unchanged.
        if (!PlayerPrefs.HasKey(KEY)) {
            return 1;
        }
        SDATA d;
        try {
            d = JsonUtility.FromJson<SDATA>(PlayerPrefs.GetString(KEY));
        } catch (System.ArgumentException) {
            return 2;
        }
        if (d == null) {
            return 2;
        }
        BigInteger money, dia, saihu;
        // All three amounts are parsed before any assignment, so a failure returns 3 with
        // Game_Main untouched.
        if (!BigInteger.TryParse(d.money, out money) || !BigInteger.TryParse(d.dia, out dia) || !BigInteger.TryParse(d.saihu, out saihu)) {
            return 3;
        }
        // From here every field is overwritten, and ver is copied as stored without a check.
        Game_Main.save_ver = d.ver;
        Game_Main.money = money;
        Game_Main.diamond = dia;
        Game_Main.saihu = saihu;
        Game_Main.s_time1 = d.s_t1;
        Game_Main.s_time2 = d.s_t2;
        Game_Main.gatya = d.gatya;
        Game_Main.auto_timer = d.a_t;
        Game_Main.malti_timer = d.m_t;
        Game_Main.malti_cnt = d.m_c;
        Game_Main.malti_cntmax = d.m_m;
        Game_Main.opt_bgm = d.o_b;
        Game_Main.opt_se = d.o_s;
        Game_Main.opt_voice = d.o_v;
        Game_Main.IntersAd_lv = d.IAD_l;
        Game_Main.IntersAd_cnt = d.IAD_c;
        Game_Main.IntersAd_time = d.IAD_t;
        Game_Main.movieAD_time = d.mAD_t;
        Game_Main.stage = d.stage;
        Game_Main.stage_max = d.stage_m;
        Game_Main.stage_now = d.stage_n;
        Game_Main.score = d.score;
        Game_Main.waza_dia_all = d.w_d_a;
        // Arrays are copied into the existing Game_Main arrays instead of replacing them, so their
        // lengths stay fixed.
        copy(d.w_p, Game_Main.waza_p);
        copy(d.w_d, Game_Main.waza_dia);
        copy(d.b_p, Game_Main.buki_p);
        copy(d.s_p, Game_Main.syugyou_p);
        copy(d.g_i, Game_Main.gatya_item);
        copy(d.o_p, Game_Main.opt_push);
        copy(d.ji, Game_Main.jiseki);
        copy(d.CE, Game_Main.CE_flg);
        Game_Main.auto_flg = d.a_f;
        Game_Main.enemyRandomSeed = d.e_seed;
        Game_Main.Gameover_flag = d.g_f;
        Game_Main.multi_flg = d.m_f;
        Game_Main.review = d.re;
        Game_Main.twitter_kazu = d.tw_k;
        Game_Main.twitter_date = d.tw_t;
        Game_Main.facebook_kazu = d.fa_k;
        Game_Main.facebook_date = d.fa_t;
        return 0;
    }

    /// <summary>
    /// Copies min(from.Length, to.Length) elements and skips a null source. A saved g_i of 80
    /// entries fills slots 0 to 79 of an 84-entry gatya_item and leaves the last four as they were.
    /// Extra saved entries are dropped.
    /// </summary>
    static void copy(int[] from, int[] to) {
        if (from != null) {
            System.Array.Copy(from, to, System.Math.Min(from.Length, to.Length));
        }
    }
}
/*  ここまで  */
