using UnityEngine;

/*  ここから（No.10） セーブ・ロード関連 */

//クラスSDATEに記録したい情報を追加してください
[System.Serializable]
public class SDATA {
    public int ver;                         //バージョン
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
