/*
 * Shows a step-by-step tutorial overlay whose pages come from a numbered script asset.
 * Tutorial_start loads the script and renders its first entry through make_base. Each press of the
 * dialog button goes through OnButton, which renders the next entry until the script is done and
 * then hides the overlay. UI references and progress live in static fields, so the static calls
 * work only after Awake has filled them. Each entry's flg picks a layout: 0 is a centred message,
 * and other values add arrows, icons or a swipe hint depending on the tutorial number.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	// ゲームオブジェクトを入れる変数
	[System.NonSerialized] public static GameObject go_tutorial;
	[System.NonSerialized] public static GameObject dialog;
	[System.NonSerialized] public static Text moji;
	[System.NonSerialized] public static GameObject flick;
	[System.NonSerialized] public static GameObject yajirusi;
	[System.NonSerialized] public static GameObject icon1;
	[System.NonSerialized] public static GameObject icon2;
	[System.NonSerialized] public static GameObject icon3;
	[System.NonSerialized] public static GameObject icon4;
	[System.NonSerialized] public static GameObject sp;
	[System.NonSerialized] public static GameObject sp2;
	
	public static int Tutorial_flag = 0;
	public static DB_N6 sc_dat;
	/// <summary>
	/// Becomes 1 when the entry after the current one is the terminator, so the next button press
	/// closes the tutorial instead of advancing.
	/// </summary>
	public static int end_flg = 0;
	public static int kazu;

	/// <summary>
	/// Tutorial number from Tutorial_start; together with each entry's flg it selects the layout.
	/// </summary>
	static int no;
	static int step;
	
	/// <summary>
	/// Looks up each element once by its path under the "bak" child; a missing path makes Find
	/// return null and the gameObject access throw.
	/// </summary>
	void Awake()
	{
		// ゲームオブジェクトを取得して変数に登録
		go_tutorial = this.transform.Find("bak").gameObject;
		moji = this.transform.Find("bak/dialog/Base/Text").gameObject.GetComponent<Text>();
		dialog = this.transform.Find("bak/dialog").gameObject;
		flick = this.transform.Find("bak/flick").gameObject;
		yajirusi = this.transform.Find("bak/yajirusi").gameObject;
		icon1 = this.transform.Find("bak/icon1").gameObject;
		icon2 = this.transform.Find("bak/icon2").gameObject;
		icon3 = this.transform.Find("bak/icon3").gameObject;
		icon4 = this.transform.Find("bak/icon4").gameObject;
		sp = this.transform.Find("bak/SP").gameObject;
		sp2 = this.transform.Find("bak/SP2").gameObject;
		
	}

	void Start()
	{
		// The panel and hint elements start hidden; the dialog stays active inside the hidden
		// panel.
		go_tutorial.SetActive(false);
		flick.SetActive(false);
		yajirusi.SetActive(false);
		icon1.SetActive(false);
		icon2.SetActive(false);
		icon3.SetActive(false);
		icon4.SetActive(false);
		sp.SetActive(false);
		sp2.SetActive(false);
		
		//ボタンのDefaultスキップ
		this.transform.Find("bak/dialog/Button/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[63].name;
		
	}
	
	// 外部からメッセージ画面のオンオフを行う関数
	public static void Tutorial_start(int z)
	{
		Tutorial_flag = 1;
		// The index is padded to three digits, so z = 5 loads "ScriptableObject/N6_tutorial005".
		sc_dat = Resources.Load<DB_N6>("ScriptableObject/N6_tutorial" + string.Format("{0:000}", z));

		go_tutorial.SetActive(true);
		// Returns the panel to the origin, since closing parks it at y = -1200.
		go_tutorial.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
		no = z;
		step = 0;
		end_flg = 0;
		
		make_base();
	}
	
	/// <summary>
	/// Renders sc_dat.list[step], then advances step. Elements turned on by one step stay visible
	/// in later steps unless a later layout turns them off or the panel closes.
	/// </summary>
	public static void make_base()
	{
		
		//フラグを見て自動生成する。
		int flg = sc_dat.list[step].flg;
		if (flg == 0)
		{
			//メッセージ反映
			moji.text = sc_dat.list[step].text;
			//デフォルト姿勢
			dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
		}
		else
		{

			//	------------1----------
			if (no == 1) { 
				// Tutorial 1 lowers the dialog to make room for the swipe hint; flag 2 plays its
				// animation at double speed, and flag 3 recentres the dialog and hides the hint.
				if (flg == 1) {
					//メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, -280, 0);
					flick.SetActive(true);
					flick.GetComponent<Animator>().speed = 1;
				}
				else if (flg == 2) {
					//「メッセージ反映」
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, -280, 0);
					flick.SetActive(true);
					flick.GetComponent<Animator>().speed = 2;
				}
				else if (flg == 3) {
					//「メッセージ反映」
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
					flick.SetActive(false);
					flick.GetComponent<Animator>().speed = 1;
				}
			}
			//	------------3----------
			if (no == 3) { 
				// Tutorial 3 puts the arrow under icon1; flag 2 moves it 128 units right and swaps
				// icon1 for icon2.
				if (flg == 1) {
					//メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
					yajirusi.SetActive(true);
					yajirusi.GetComponent<RectTransform>().localPosition = new Vector3(-256, -265, 0);
					icon1.SetActive(true);
				}
				else if (flg == 2) {
					//メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
					yajirusi.SetActive(true);
					yajirusi.GetComponent<RectTransform>().localPosition = new Vector3(-128, -265, 0);
					icon1.SetActive(false);
					icon2.SetActive(true);
				}
			}
			//	------------5----------
			if (no == 5) { 
				if (flg == 1) {
					// Besides the layout, this step writes Game_Main state and calls SaveData.Save
					// before the message shows.
					Game_Main.auto_flg = 1;
					Game_Main.auto_timer = 1;
                    SaveData.Save();
					//メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 60, 0);
					yajirusi.SetActive(true);
					yajirusi.GetComponent<RectTransform>().localPosition = new Vector3(260, -15, 0);
					sp.SetActive(true);
				}
				else if (flg == 2)
				{
					//「メッセージ反映」
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 60, 0);
				}
			}
			//	------------6----------
			if (no == 6) { 
				if (flg == 1) {
					//メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
					yajirusi.SetActive(true);
					yajirusi.GetComponent<RectTransform>().localPosition = new Vector3(128, -265, 0);
					icon4.SetActive(true);
				}
			}
			//	------------7----------
			if (no == 7) { 
				if (flg == 1) {
					// Follows the same pattern as tutorial 5: game state is written and saved
					// before the message.
					Game_Main.gatya = 1;
                    SaveData.Save();
                    //メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
					yajirusi.SetActive(true);
					yajirusi.GetComponent<RectTransform>().localPosition = new Vector3(0, -265, 0);
					icon3.SetActive(true);
				}
			}
			//	------------8----------
			if (no == 8) { 
				if (flg == 1) {
					//メッセージ反映
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 60, 0);
					yajirusi.SetActive(true);
					yajirusi.GetComponent<RectTransform>().localPosition = new Vector3(140, -15, 0);
					sp2.SetActive(true);
				}
				else if (flg == 2)
				{
					//「メッセージ反映」
					moji.text = sc_dat.list[step].text;
					//位置変更
					dialog.GetComponent<RectTransform>().localPosition = new Vector3(0, 60, 0);
				}
			}
		}
		step++;
		
		// The next entry is read right after step advances, so each script needs an entry with flg
		// 100 after its last shown one; without it end_flg stays 0 and a later press reads past
		// the list.
		if (sc_dat.list[step].flg == 100)
		{
			end_flg = 1;
		}
	}

    /// <summary>
    /// Plays SE 0, then either renders the next entry or, once end_flg is set, closes the tutorial.
    /// </summary>
    public void OnButton()
    {
        UI_SE.SE(0);

        if(end_flg == 0)
        {
            make_base();
        }
        else
        {
            Resources.UnloadUnusedAssets();
            // Parks the panel off-screen and hides it and every hint element, so the next tutorial
            // starts with none of them showing.
            go_tutorial.GetComponent<RectTransform>().localPosition = new Vector3(0, -1200, 0);
            go_tutorial.SetActive(false);
			flick.SetActive(false);
			yajirusi.SetActive(false);
			icon1.SetActive(false);
			icon2.SetActive(false);
			icon3.SetActive(false);
			icon4.SetActive(false);
			sp.SetActive(false);
			sp2.SetActive(false);
        
            Tutorial_flag = 0;
        }
    }
	
}
