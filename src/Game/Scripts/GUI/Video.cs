/*
 * Plays a rewarded video through Adfuri and pays out by mode when it ends. Video_open refuses when
 * offline with a dialog; otherwise it records the mode and sets douga_flg to it. Video_end pays
 * only if douga_flg has been set back to -1 by then; otherwise it just resumes BGM. Mode 0 pays
 * saihu_max, mode 1 pays douga_kingaku, and mode 2 turns the reserved multi into the active one.
 */
using UnityEngine;
using System;

public class Video {

	static int mode;	// 0:バイト 1:ゲームオーバー 2:マルチ

	public static void Video_open(int no){
		if (!UnityNetwork.isConnecting) {
			Game_Main.Dialog_flag = 101;
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[28].name;
			return;
		}
		mode = no;
		Game_Main.douga_flg = no;
		GameObject.Find("Adfurikun").GetComponent<Adfuri>().Movie_play();
	}

	public static void Video_play(){
		// While AD_flg is true, TouchManager.Attack ignores swipes.
		Game_Main.AD_flg = true;
	}

	public static void Video_end(){
		Game_Main.AD_flg = false;
		if (Game_Main.douga_flg != -1) {
			//最後まで見ていない
			Game_Main.douga_flg = -1;
			UI_BGM.UNPAUSE(3);
			return;
		}
		if (mode == 0) {
			UI_Sub.money_s(Game_Main.saihu_max);
			// Ticks count 100 ns steps, so dividing by 10,000,000 gives whole seconds.
			Game_Main.movieAD_time = DateTime.Now.Ticks / 10000000;
			GameObject.Find("UI/MASK/UI_Scroll4/Vertical").GetComponent<Itembase4>().UI4_Reload(1);
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[16].name + UI_Sub.keta(Game_Main.saihu_max) + Game_Main.Dialog_text.list[15].name;
		} else if (mode == 1) {
			UI_Sub.money_s(UI_main.douga_kingaku);
			GameObject.Find("UI").GetComponent<UI_main>().gameover_douga1();
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[17].name + UI_Sub.keta(UI_main.douga_kingaku) + Game_Main.Dialog_text.list[15].name;
		} else if (mode == 2) {
			Game_Main.multi_kuoka_flg = Game_Main.multi_yoyaku;
			Game_Main.multi_kouka_timer = DateTime.Now.Ticks / 10000000;
			Game_Main.multi_yoyaku = 0;
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[25].name;
		}
		// Every paid mode ends by opening the dialog and saving.
		Game_Main.Dialog_flag = 101;
		SaveData.Save();
	}

	public static void Video_error(){
		// Clearing AD_flg lets attacks resume even though nothing was paid.
		Game_Main.AD_flg = false;
		Game_Main.Dialog_flag = 101;
		Dailog_Main.dailog_text = Game_Main.Dialog_text.list[18].name;
	}
}
