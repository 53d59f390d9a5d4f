/*
 * Runs a three-row upgrade menu and a header panel, and all their shared values live in static
 * Game_Main fields. Awake builds the rows from a prefab and wires each row button to Button_s with
 * its own index. It then calls UI4_Reload(0) to fill every label, and later calls use mode 1 to
 * refresh only numbers and lock states. Button_s either spends money to raise one row's level in
 * Game_Main.syugyou_p or pays out the stored Game_Main.saihu, then redraws. baito prices a row
 * from its level, and UI4_Reload uses that same price for the display and for the money lock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;	//BigInteger時

/*  ここから（No.4） */
//   更衣室
public class Itembase4 : MonoBehaviour {
	[SerializeField] RectTransform	prefab;						//プレハブ
	[SerializeField] RectTransform	prefab_Dummy;				//ダミーのプレハブ
	RectTransform	item;				//アイテム
	GameObject		go;					//
	Text			te;					//テキスト
	string			filename;
	BigInteger		big,big2;
	int	i;
	int j;
	Button			bt;					//

	                       // 0     1    2    3    4    5    6    7    8    9   10   11   12   13   14   15   16   17   18   19   20
	int[] kaihou = new int[21]{  0 , 37 , 55 , 73 ,	97 ,121 ,153 ,181 ,217 ,253 ,285 ,317 ,365 ,397 ,445 ,477 ,525 ,573 ,621 ,679 ,999	};

	long now;       // （簡易バックタイム）

	void Awake() {
		//バイトメニュー
		for ( i=0 ; i<3 ; i++ ){
			item = Instantiate(prefab);
			item.name = "Item" + i.ToString ();
			item.transform.SetParent (this.transform, false);
			//ボタン
			bt = item.Find ("Button").GetComponent<Button> ();
			// A fresh copy for each pass is needed because the lambda captures variables, not
			// values. Capturing the field i instead would make every button read whatever value i
			// holds when clicked, not its own row index.
			int j = i;
			bt.onClick.AddListener (() => {Button_s (j);});
		}

//ダミーイベント
		item = Instantiate(prefab_Dummy);
		item.transform.SetParent (this.transform, false);

		//挨拶以外で見られるように
		if (UI_main.movieAD == null) {
			// The lookup runs only while the field is unset, so an earlier assignment is kept.
			// UI4_Reload dereferences movieAD without a check, so it must be non-null before the
			// call below.
			UI_main.movieAD = GameObject.Find("UI/MASK/UI_Scroll4/Vertical/douga").gameObject;
		}

		//ここから
		UI4_Reload(0);
	}

	/// <summary>
	/// mode 0 also writes fixed labels, help texts and button images. Any other mode rewrites only
	/// the values that change with money, levels, stage or saihu.
	/// </summary>
	public void UI4_Reload(int mode){
		//バイトメニュー
		item = this.transform.Find("Top") as RectTransform;
		{
			//見出し
			go=item.Find ("base/Midashi").gameObject;
			// The header has three cases, tested in this order: row 0 still at level 0, then saihu
			// at or above saihu_max, then the normal state, which is the only one that shows the
			// two side animations.
			if( Game_Main.syugyou_p [0] == 0 ){		// 働いて無い時
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [8].name;
				go=item.Find ("base/Midashi/L_anime").gameObject;
				go.SetActive (false);
				go=item.Find ("base/Midashi/R_anime").gameObject;
				go.SetActive (false);
			} else if( Game_Main.saihu >= Game_Main.saihu_max ){	// 満室の時
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [7].name;
				go=item.Find ("base/Midashi/L_anime").gameObject;
				go.SetActive (false);
				go=item.Find ("base/Midashi/R_anime").gameObject;
				go.SetActive (false);
			}else{
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [6].name;
				go=item.Find ("base/Midashi/L_anime").gameObject;
				go.SetActive (true);
				go=item.Find ("base/Midashi/R_anime").gameObject;
				go.SetActive (true);
			}
			//宿舍のマックス
			go=item.Find ("base/Timer").gameObject;
			go.GetComponent<Text> ().text = Game_Main.UI_Names.list [9].name + UI_Sub.keta(Game_Main.saihu_max);
			//ヘルプ
			if (mode == 0) {
				go = item.Find ("base/H_text1").gameObject;
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [10].name;		//ボタンの色が青
                go = item.Find("base/H_text2").gameObject;
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [11].name;		//説明
				go = item.Find ("base/Button/Get").gameObject;
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [12].name;		//ボタン
			}
			//金額
			go=item.Find("base/Button/money").gameObject;
			go.GetComponent<Text>().text = "+" + UI_Sub.keta(Game_Main.saihu);
			//1時間で稼げる金額
			go=item.Find("base/Button/byou").gameObject;
			//お手本は包丁費　１円から
			big = UI_Sub.kintore (Game_Main.syugyou_p [0]);
			big *= 60;			//１分　アニメーション時間
			big += big * Game_Main.Gatya_kouka[5] / 100;	//睡眠導入剤
			big += Game_Main.ATK_now * (Game_Main.syugyou_p[2]+Game_Main.Gatya_kouka[6])/100;		//バーテン
			go.GetComponent<Text>().text =Game_Main.UI_Names.list[19].name+ UI_Sub.keta(big);

		}

		//動画広告
		if (mode == 0) {	//動画終了時は以下のみ変更のため切り替える。
			UI_main.movieAD.transform.Find ("Button/text1").GetComponent<Text> ().text = Game_Main.UI_Names.list [47].name;
		}
		// Unlike text1, text2 is rewritten on every call because it shows the current saihu_max.
		UI_main.movieAD.transform.Find("Button/text2").GetComponent<Text>().text = Game_Main.UI_Names.list[48].name + UI_Sub.keta(Game_Main.saihu_max);

		//バイトメニュー
		for ( i=0 ; i<3 ; i++ ){
			item = this.transform.Find ("Item" + i.ToString()) as RectTransform;
			if (mode == 0) {
				//見出し
				go = item.Find ("Name").gameObject;
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [13 + i].name;
				//働いている
				go = item.Find ("ATK").gameObject;
				go.GetComponent<Text> ().text = Game_Main.UI_Names.list [16 + i].name;
			}
			//時給
			go=item.Find("MoneyBase/Price").gameObject;
			// big is reused further down: after it fills the price label, it is converted by
			// keta_s and compared with money for the lock check.
			big = baito(i)*1;			//スクロール方式では１倍に戻したので　１時間当りの稼ぎにした。
			// At level 20 or above the row is maxed, so the price is hidden even though baito
			// still returns a level-19 price.
			if( Game_Main.syugyou_p[i] >= 20 ){
				go.GetComponent<Text>().text = "------------";
			}else{
				go.GetComponent<Text>().text = UI_Sub.keta(big);
			}
			//レベル 20/200
			go=item.Find("LV").gameObject;
			go.GetComponent<Text>().text = string.Format( "LV {0:00}/{1:00}" ,Game_Main.syugyou_p[i] , 20 );
			//とびら
			if (mode == 0) {
				go = item.Find ("Button/B_Image").gameObject;
				filename = string.Format ("png/menu_training_icon{0:00}", (i + 1));
				go.GetComponent<Image> ().sprite = Resources.Load<Sprite> (filename);
			}
			//ユッカ開けた時の文字
			go=item.Find("Button/B_Text").gameObject;
			if( Game_Main.syugyou_p[i] == 0 ){
				go.GetComponent<Text>().text = Game_Main.UI_Names.list[2].name;
			}else if( Game_Main.syugyou_p[i] >= 20 ){
				go.GetComponent<Text>().text = Game_Main.UI_Names.list[4].name;
			}else{
				go.GetComponent<Text>().text = Game_Main.UI_Names.list[3].name;
			}

			//ロックのかかり
			j=0;
			if( Game_Main.syugyou_p [i] >= 20 ){		// マックスになっている時
				j=4;			
			}
			if( j==0 && Game_Main.syugyou_p [0] == 0 ){ 	// 一つ目無い時 二個目のバイトの時
					if( i==1 || i==2 ){
						j=1;			//鍵をかけるのはバイトのみ
					}
			}	
			if( j==0 ){
					if( i==0 || i==1 ){
						// kaihou is indexed by the row's level, and j is still 0 here only below
						// level 20, so the index stays within its 21 entries. Example: level 3
						// reads 73, so the row stays locked until stage is 74 or more.
						if( Game_Main.stage <= kaihou[Game_Main.syugyou_p [i]] ){ // ステージ条件
							j=2;			//鍵をかけるのはバイトのみ
					}
				}
			}
			if( j==0 ){
				// This is the same conversion Button_s applies before charging, so the button is
				// enabled only when money covers the amount that is actually deducted.
				big = UI_Sub.keta_s(big);	//値段を直す
				if( Game_Main.money < big ){	//値段条件
					j=3;						
				}
			}


			bt = item.Find ("Button").gameObject.GetComponent<Button> ();
			go=item.Find("Release").gameObject;
			// Reasons 1 and 2 show a Release message, and reason 2 inserts the required stage into
			// it. Reasons 3 and 4 disable the button and hide the text.
			if( j==0){
				bt.interactable = true;
				go.GetComponent<Text>().enabled = false;
			} else{
				bt.interactable = false;
				if( j==1){
					go.GetComponent<Text>().text = Game_Main.UI_Names.list[59].name;
					go.GetComponent<Text>().enabled = true;
				} else if( j==2){
					go.GetComponent<Text>().text = Game_Main.UI_Names.list[57].name + kaihou[Game_Main.syugyou_p[i]] + Game_Main.UI_Names.list[58].name;
					go.GetComponent<Text>().enabled = true;
				} else if( j==3 || j== 4){	//金で鍵をかけると挿入のマックスで鍵をかけるに分けたので、同じ解除できないの４を３でチェックしているがォ。
					go.GetComponent<Text>().enabled = false;
				}
			}
		}
	}

	public void Button_AD(){
		// Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds, which are
		// compared directly with Game_Main.movieAD_time.
		long t1 = DateTime.Now.Ticks /10000000;
		long t2 = 900;		//15分のタイマー
		long t3 = t1 - Game_Main.movieAD_time;
		if (t3 > t2) {
			t3 = t2;
		}
		// t3 becomes the seconds still to wait: elapsed time is clamped to 900 and then subtracted
		// from 900. Elapsed 300 leaves 600 and shows the wait dialog. Elapsed 1000 clamps to 900
		// and leaves 0, so the video opens. A negative elapsed value gives more than 900 and also
		// shows the dialog.
		t3 = t2 - t3;
		if (t3 == 0) {
			Video.Video_open (0);
		} else {
			Game_Main.Dialog_flag = 101;
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[24].name;	// 時間待ち
		}
	}

	public void Button_s(int no) {
		// Input is ignored unless UI_flag is a multiple of ten.
		if( Game_Main.UI_flag % 10 == 0 ){
			if( no < 3){			//バイト
				UI_SE.SE (3); 
				big = baito (no);
				// The price is recomputed from the level before the increment, so it matches what
				// UI4_Reload showed and checked.
				big = UI_Sub.keta_s (big*1);		//スクロール方式では１倍に戻したので　１時間当りの稼ぎにした。
				UI_Sub.money_s (big * -1);
				// The level rises after the charge, so the next UI4_Reload prices the following
				// level.
				Game_Main.syugyou_p [no]++;
				UI_Sub.saihu_make ();
				item = this.transform.Find ("Item" + no.ToString ()) as RectTransform;
				go=item.Find("Effect").gameObject;
				go.GetComponent<ParticleSystem> ().Play ();
				UI4_Reload (1);
			} else {				//事務所
				// Any index of 3 or more collects saihu into money. An empty saihu only plays a
				// different sound.
				if( Game_Main.saihu > 0 ){
					UI_SE.SE (3); 
					UI_Sub.money_s (Game_Main.saihu);
					Game_Main.saihu = 0;
					now = DateTime.Now.Ticks / 10000000;	//全部のタイマーも同じタイミングでスタートさせる
					Game_Main.s_time1 = now;
					Game_Main.s_time2 = now;
					// The save happens right after emptying saihu and restarting both timers with
					// one shared timestamp, so they are stored together.
					SaveData.Save();
					UI4_Reload (1);
					//エフェクト
					item = this.transform.Find("Top/base/Button") as RectTransform;
					go=item.Find("Effect").gameObject;
					go.GetComponent<ParticleSystem> ().Play ();
				}else{
					UI_SE.SE (2);
				}
			}
		}
	}

	/// <summary>
	/// The level is clamped to 19 so that waza_tbl and the formula never read past the level-19
	/// entry; a maxed row is priced as level 19.
	/// </summary>
	public BigInteger baito( int i ){
		int no;
		BigInteger big = new BigInteger ();
		no = Game_Main.syugyou_p[i];		//マックスに行かないように
		if (no >= 20) {
			no = 19;
		}
		//世界最低の時給152円
		big = UI_Sub.waza_atai (no , 1 ) * Game_Main.waza_tbl.list[no].bai;		// 個人ごと
		// Rows 0, 1 and 2 are multiplied by 90, 270 and 900, and any other i gets no multiplier.
		if( i == 0 ){
			big *=90;
		}else if( i == 1 ){
			big *=270;
		}else if( i == 2){
			big *=900;
		}
		// The divisor grows with the square of the level: level 0 divides by 15, level 9 by 114
		// and level 19 by 414. BigInteger division truncates.
		big /= 14 + (no+1) * (no+1);	//青天井になるのを防ぐ。最終はMAx 2025(no18) c= 45 (45<b)払い切る事が可能に
		//ダメージを稼ぎから1/5するため1200%近すく能力値だから50倍しなくてOK
		return big;
	}
}
/*  ここまで  */
