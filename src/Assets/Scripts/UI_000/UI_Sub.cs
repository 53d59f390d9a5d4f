/*
 * Static helpers that update the shared state in Game_Main: the money balance, enemy HP, attack
 * power, idle income credited per elapsed minute, gacha draws and stage progress. Large values use
 * BigInteger, and keta renders them with Japanese four-digit unit names. atai is the recompute
 * chain after gacha ownership changes. It rebuilds the bonuses first, then attack power, the
 * income cap and pending income, and each step reads the results of the ones before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Numerics;


public class UI_Sub
{
	
	
	/// <summary>
	/// Indexed by Game_Main.buki_p in attack_make; values 1 to 4 give ×10 to ×10000.
	/// </summary>
	public static int[] bairitu = new int [] {1,10,100,1000,10000};
    /// <summary>
    /// Stage thresholds for one-time events; entry i is tracked in CE_flg[i + 1].
    /// </summary>
    public static int[] stage_CE = new int[] { 1, 6, 15, 51, 100, 200, 300, 400, 500, 600, 679, 680, 681, 682, 694, 695 };

    //	財産関係
    public static void money_s(BigInteger gaku)
	{
		int sign = 1;
        BigInteger moji = new BigInteger();

        Game_Main.money += gaku;
        if(Game_Main.money < 0)
        {
            Game_Main.money = new BigInteger(0);
        }

        // Stores in UI_main.money_s a signed step toward the balance from UI_main.money_h. The
        // step is a tenth of the gap, at least 1, plus 0 to 9 once it reaches 100. Example:
        // balance 1000 and money_h 0 give 100 to 109, while a gap of 5 gives 1.
        moji = Game_Main.money - UI_main.money_h;
        if(moji < 0)
        {
            sign = -1;
            moji *= -1;
        }
        moji /= 10;
        if (moji == 0)
        {
            moji = 1;
        }
        if (moji >= 100)
        {
            moji += UnityEngine.Random.Range(0, 10);
        }
        UI_main.money_s = moji * sign;
    }

	// ダメージ関連

	public static bool attack_damage(BigInteger DMG)
    {
		Game_Main.ATK_s += DMG;
        Game_Main.enemy_hp_now -= DMG;
        // Returns true when this hit defeats the enemy; HP is clamped so it never goes negative.
        if(Game_Main.enemy_hp_now <= 0)
        {
            Game_Main.enemy_hp_now = new BigInteger(0);
            return true;
        }
        return false;
    }

	public static void enemy_set(BigInteger HP,string name,bool flg,int time)
    {
        Game_Main.enemy_hp_max = HP;
        Game_Main.enemy_hp_now = HP;
		Game_Main.enemy_name = name;
        if (flg)
        {
            Game_Main.boss_flg = 1;
        }
        else
        {
            Game_Main.boss_flg = 0;
        }

        Game_Main.boss_time = time;
    }

    public static void enemy_time_set(int time)
    {
        Game_Main.boss_time = time;
    }


	public static string keta(BigInteger moto)
	{
		string[] ketaArray = new string[]{"", "万","億","兆","京","垓","杼","穣","溝","澗","正","載","極"};
		var strBuilder = new StringBuilder();
		BigInteger moji = new BigInteger();
		int n9;
		int n10;
		moji = moto;
		n10 = 0;
		// Drops whole four-digit groups while 13 or more digits remain, so at most the top 12
		// digits are shown. Example: 123456789012345 becomes 12345678901 with n10 = 1, and the
		// groups 8901, 4567 and 123 give "123兆4567億8901万"; 12345 gives "1万2345".
		while(true)
		{
			if(moji / 1000000000000 > 0) {
				moji /= 10000;
				n10 ++;
			}
			else break;
		}
		while(true)
		{
			if(n10 >= ketaArray.Length) break;
			n9 = BigInteger.ToInt16(moji % 10000);
			moji /= 10000;
			if(moji > 0)
			{
				strBuilder.Insert(0, ketaArray[n10]);
				strBuilder.Insert(0, string.Format("{0:0000}", n9 ));
				n10++;
			} else {
				strBuilder.Insert(0, ketaArray[n10]);
				strBuilder.Insert(0, n9.ToString());
				break;
			}
		}
		return strBuilder.ToString();
	}

	// 桁数修正した値を返す（単位まで消す）
	public static BigInteger keta_s(BigInteger moto)
	{
		// Drops the same low groups as keta and multiplies back, zeroing them: 123456789012345
		// becomes 123456789010000, the value keta shows.
		BigInteger sato = new BigInteger();
		int n9;
		int n10;
		sato = moto;
		n10 = 0;
		while(true)
		{
			if(sato / 1000000000000 > 0) {
				sato /= 10000;
				n10 ++;
			}
			else break;
		}

		for (n9 = 0;n9 < n10; n9++)
		{
			sato *= 10000;
		}
		return sato;
	}

// 全部あわせた攻撃力
	public static void attack_make(bool mode)
    {
		BigInteger Moji = new BigInteger();
        // Sums the 20 skill slots, skipping slots at level 0; each levelled skill's value is
        // multiplied by its weapon multiplier. Gatya_kouka[0] then adds its percentage, so a sum
        // of 1000 with 20 gives 1200. mode true also runs the achievement check.
        Game_Main.ATK_now = 0;
        for (int i = 0; i < 20; i++)
        {
			if (Game_Main.waza_p [i] == 0) continue;
            Moji = 0;
            Moji = waza_atai(i, Game_Main.waza_p [i]);
            if (Game_Main.buki_p[i] > 0)
            {
                Moji *= bairitu[Game_Main.buki_p[i]];
            }
            Game_Main.ATK_now += Moji;
        }
        Game_Main.ATK_now += Game_Main.ATK_now * Game_Main.Gatya_kouka[0] / 100;

        if (mode)
        {
            jisseki(0);
        }
    }

// 技の値
	public static BigInteger waza_atai(int no, int LV)
	{
		// Level is clamped to 1..999, and each level above 1 adds 25% of the table value: table 40
		// at level 5 gives 40 × 200 / 100 = 80.
		if (LV < 1)
		{
			LV = 1;
		}
		else if (LV > 999)
		{
			LV = 999;
		}

		BigInteger num = new BigInteger(Game_Main.waza_tbl.list [no].num);
		num *= (100 + 25 * (LV - 1));
		num /= 100;
		return num;
	}

	public static BigInteger waza_nedan(int i, int lv)
	{
		BigInteger num = new BigInteger();
		num = waza_atai(i, 1) * Game_Main.waza_tbl.list [i].bai;
		if (lv >= 1) {
			// From level 1 the price uses the next level's value times the next level squared,
			// with integer division left to right: table 100 and lv 1 give 125 × 2 × 2 = 500, /8 =
			// 62, ×10 = 620, /24 = 25.
			num = (waza_atai (i, lv + 1) * (lv + 1) * (lv + 1) / 8 * 10 / 24);	
		}
            
        return num;
	}
	
	// 秒を集める

	public static void syugou()
	{
		// Credits idle income into saihu, up to saihu_max, from two sources with their own
		// timestamps in whole seconds: s_time1 for the kintore rate and s_time2 for a share of
		// attack power. Only whole minutes count. A timestamp moves to now only when credited, and
		// the leftover seconds of that period are dropped.
		long timer = System.DateTime.Now.Ticks / 10000000L;
		long sato;
		BigInteger sato_B = new BigInteger();
		BigInteger sato_2 = new BigInteger();

		// While full, both timestamps follow the clock, so time spent at the cap is never
		// credited.
		if (Game_Main.saihu_max <= Game_Main.saihu)
		{	
            Game_Main.s_time1 = timer;
			Game_Main.s_time2 = timer;
			return;
		}

		if (Game_Main.s_time1 == 0 || Game_Main.s_time1 > timer) {
			Game_Main.s_time1 = timer;
		} else {
                        if (Game_Main.syugyou_p [0] > 0) {
                            sato = timer - Game_Main.s_time1;
                            sato /= 60;
                            if (sato > 0) {
                                sato_2 = kintore (Game_Main.syugyou_p [0]);
                                sato_2 *= 60;
                                
                                sato_2 += sato_2 * Game_Main.Gatya_kouka [5] / 100;

                                // Per-minute income is kintore × 60 plus the Gatya_kouka[5]
                                // percentage. Minutes are capped at one more than fills the
                                // remaining space. ToInt64 runs only when that cap is below the
                                // elapsed minutes, so the result fits a long.
                                sato_B = ((Game_Main.saihu_max - Game_Main.saihu) / sato_2) + 1;
                                if ((BigInteger)sato > sato_B) {
                                    sato = BigInteger.ToInt64(sato_B);
                                }

                                Game_Main.s_time1 = timer;
                                Game_Main.saihu += sato * sato_2;
                                if (Game_Main.saihu > Game_Main.saihu_max) {
                                    Game_Main.saihu = Game_Main.saihu_max;
                                }
                            }
                        } else {
                            Game_Main.s_time1 = timer;
                        }
                    }
        
        



        if (Game_Main.saihu_max <= Game_Main.saihu)
        {
            Game_Main.s_time1 = timer;
            Game_Main.s_time2 = timer;
            return;
        }

        if (Game_Main.s_time2 == 0 || Game_Main.s_time2 > timer)
        {
            Game_Main.s_time2 = timer;
        }
        else
        {
            if (Game_Main.syugyou_p[0] > 0 && (Game_Main.syugyou_p[2] + Game_Main.Gatya_kouka[6]) != 0)
            {

                sato = timer - Game_Main.s_time2;

                sato /= 60;
                if (sato > 0)
                {
                    // 秒計算
                    int Watch = Game_Main.syugyou_p[2] + Game_Main.Gatya_kouka[6];
                    // This source pays ATK_now × (syugyou_p[2] + Gatya_kouka[6]) / 100 per minute:
                    // ATK 1000 with 5 gives 50, so 10 minutes add 500.
                    sato_B = Game_Main.ATK_now * Watch / 100;
                    if(sato_B > 0)
                    {

                        sato_2 = ((Game_Main.saihu_max - Game_Main.saihu) / sato_B) + 1;
                        if ((BigInteger)sato > sato_2)
                        {
                            sato = BigInteger.ToInt64(sato_2);
                        }

                        Game_Main.s_time2 = timer;
                        Game_Main.saihu += sato * sato_B;

                        if (Game_Main.saihu > Game_Main.saihu_max)
                        {
                            Game_Main.saihu = Game_Main.saihu_max;
                        }
                    }
                }
            }
            else
            {
                Game_Main.s_time2 = timer;
            }
        }
    }

	// 時給計算
	public static BigInteger kintore(int lv)
	{
		BigInteger base1 = new BigInteger ();
		base1 = 1;
		// Returns 15 to the power lv - 1, or 0 below level 1; lv 3 gives 225.
		if (lv <= 0) return 0;
		for (int i = 1; i < lv; i++) {
			base1 *= 15;
		}
		return base1;
	}

	// 最大値修正
    public static void saihu_make()
    {
		// Level 0 is a flat cap of 500. Otherwise the cap is two hours at the kintore rate (×
		// 7200), so level 2 gives 108000. Gatya_kouka[4] then adds its percentage.
		if (Game_Main.syugyou_p [1] == 0) {
			Game_Main.saihu_max = 500;
		} else {
			Game_Main.saihu_max = kintore (Game_Main.syugyou_p [1]) * 60 * 60 * 2 ;
		}
		Game_Main.saihu_max += Game_Main.saihu_max * Game_Main.Gatya_kouka [4] / 100;
    }

    public static void gatya_make(int kai)
    {
        int i;
        int j;
        int moji;
        int rank;
        int[] mojirank;
        mojirank = new int[4];
        for(i = 0; i < 4; i++ )
        {
            mojirank[i] = 0;
        }
        for (i = 0; i < Game_Main.gatya_item.Length; i++)
        {
            if (Game_Main.gatya_item[i] == 0)
            {
                // Counts unowned items per rank; table ranks 2 to 5 map to slots 0 to 3.
                mojirank[Game_Main.g_tbl1.list[i].rank - 2]++;
            }
        }
        Game_Main.gatya_kaisu = 0;
        for (i = 0; i < kai; i++)
        {
            while (true)
            {
                // Rolls slot 3 at 10%, slot 2 at 20%, slot 1 at 30% and slot 0 at 40%, rerolling
                // while the rolled rank is empty. The loop ends only if some rank has items left,
                // so kai must not exceed nokori().
                moji = UnityEngine.Random.Range(0, 100);
                rank = 0;
                if (moji < 10)
                {
                    rank = 3;
                }
                else if (moji < 30)
                {
                    rank = 2;
                }
                else if (moji < 60)
                {
                    rank = 1;
                }
                if (mojirank[rank] != 0)
                {
                    break;
                }
            }
            // Picks a random position among that rank's unowned items and counts down to it; moji
            // then holds the chosen item index.
            moji = UnityEngine.Random.Range(0, mojirank[rank]);
            for (j = 0; j < Game_Main.gatya_item.Length; j++)
            {
                if (Game_Main.gatya_item[j] == 1)
                {
                    continue;
                }
                if (Game_Main.g_tbl1.list[j].rank - 2 != rank)
                {
                    continue;
                }
                if (moji > 0)
                {
                    moji--;
                    continue;
                }
                moji = j;
                break;
            }
            
            Game_Main.gatya_item[moji] = 1;
            Game_Main.gatya_tbl[Game_Main.gatya_kaisu] = moji;
            Game_Main.gatya_kaisu++;
            mojirank[rank]--;
        }
        atai();
    }

    public static int nokori()
    {
        int i;
        int kazu;
        kazu = 0;
        for (i = 0; i < Game_Main.gatya_item.Length; i++)
        {
            if (Game_Main.gatya_item[i] == 0)
            {
                kazu++;
            }
        }
        return kazu;
    }

    public static void atai()
    {
        int i;
        // Resets the 12 bonus slots, then adds each owned item's kouka to the slot its syubetu
        // names.
        for (i = 0; i < 12; i++)
        {
            Game_Main.Gatya_kouka[i] = 0;
        }
        for (i = 0; i < Game_Main.gatya_item.Length; i++)
        {
            if (Game_Main.gatya_item[i] == 0)
            {
                continue;
            }
            Game_Main.Gatya_kouka[Game_Main.g_tbl1.list[i].syubetu] += Game_Main.g_tbl1.list[i].kouka;
        }
        
		// syugou reads ATK_now and saihu_max, so both are rebuilt first.
		attack_make(true);
		saihu_make();
		syugou();
    }

    public static void stage_re()
    {

        UI_main.Stage_text.text = Game_Main.UI_Names.list[53].name + Game_Main.stage.ToString() + "-" + Game_Main.stage_now.ToString();
    }

    public static void stage_set(int stage,int stage_max,int stage_now)
    {
        Game_Main.stage = stage;
        Game_Main.stage_max = stage_max;
        Game_Main.stage_now = stage_now;
        stage_re();

        // CE_flg[0] keeps the highest stage sent as user level, so each new maximum is sent once.
        if(Game_Main.CE_flg[0] < Game_Main.stage)
        {
            GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().UserLevel(Game_Main.stage);
            Game_Main.CE_flg[0] = Game_Main.stage;
        }

        for(int i = 0;i< stage_CE.Length; i++)
        {
            // Each reached threshold fires its event once and is then marked 1.
            if (Game_Main.CE_flg[i + 1] == 0 && stage_CE[i] <= Game_Main.stage)
            {
                GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Stage", "Stage" + stage_CE[i].ToString(),1);
                Game_Main.CE_flg[i + 1] = 1;
            }
        }

    }

    public static void multi_setActive(bool flg)
    {
        if (flg)
        {
            if(Game_Main.Gatya_kouka[8] != 0)
            {
                UI_main.multi.SetActive(true);
            }
            else
            {
                UI_main.multi.SetActive(false);
            }
        }
        else
        {
            UI_main.multi.SetActive(false);
        }
    }

    public static void jisseki(int mode)
    {
        int map;
        int i;
        BigInteger bai;
        string[] jiseki;
        jiseki = new string[5];
        jiseki[0] = "ACHIEVEMENT_ID_1";
        jiseki[1] = "ACHIEVEMENT_ID_2";
        jiseki[2] = "ACHIEVEMENT_ID_3";
        jiseki[3] = "ACHIEVEMENT_ID_4";
        jiseki[4] = "ACHIEVEMENT_ID_5";
        // Thresholds grow ×10000 per achievement, from 10^4 to 10^20; a wariai result of 100 means
        // the threshold is reached.
        bai = 10000;
        for (i = 0; i < 5;i++)
        {
            map = wariai(bai);
            if (map == 100)
            {
                // Mode 0 reports a reached achievement once and marks it 1; mode 1 reports again
                // while the mark is below 2.
                if(mode == 0 && Game_Main.jiseki[i] == 0)
                {
                    Game_Main.jiseki[i] = 1;
                    SocialUtils.ReportProgress(jiseki[i], 100.0d,true);
                }else if(mode == 1 && Game_Main.jiseki[i] < 2)
                {
                    SocialUtils.ReportProgress(jiseki[i], 100.0d, true);
                }
            }
            bai *= 10000;
        }
    }

    //攻撃力の比率を出す。
    public static int wariai(BigInteger atai)
    {
        BigInteger atai2 = new BigInteger();
        // Gives ATK_now as a percentage of atai, clamped to 0..100 so ToInt32 fits; 5000 against
        // 10000 gives 50.
        atai2 = (Game_Main.ATK_now * 100) / atai;
        if (atai2 > 100)
        {
            atai2 = 100;
        }else if(atai2 < 0)
        {
            atai2 = 0;
        }
        int y = BigInteger.ToInt32(atai2);
        return y;
    }
    public static void call_review()
    {
        Game_Main.Dialog_flag = 121;
    }

	public static void multi_reset()
	{
		Game_Main.multi_kuoka_flg = 0;
		Game_Main.malti_timer = System.DateTime.Now.Ticks / 10000000L;
		Game_Main.multi_yoyaku = 0;
		Game_Main.multi_yoyaku_timer = 0L;
	}

	public static int tukihi()
	{
		// Packs the local date as year × 10000 + month × 100 + day, so later dates compare
		// greater.
		return System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
	}
}
