/*
 * Shows an 84-slot collection grid and a detail panel for the selected slot. Awake caches the
 * detail panel's parts from UI/collection, lays out one icon button per slot wired to Button_s
 * with its index, adds a cursor frame and draws slot 0. UI5_Reload dims slots whose
 * Game_Main.gatya_item entry is 0 and updates the owned count. masu_Reload moves the cursor and
 * fills the panel only when the selection has changed. Button_s either selects a slot or, given
 * 100, hides the collection and restores the main UI.
 */
using UnityEngine;
using UnityEngine.UI;

/*  ここから（No.5）  ガチャ*/
//   更衣室
public class Itembase5 : MonoBehaviour {
	[SerializeField] RectTransform  prefab;     //プレハブ（アイコン)
	[SerializeField] RectTransform  masu;       // オブジェクトに枠を付ける

    [System.NonSerialized] public RectTransform masu_rect;          //枠
    [System.NonSerialized] public Image G_icon;                     //アイコン
    [System.NonSerialized] public GameObject G_hatena;              //ハテナ
    [System.NonSerialized] public Image G_rankimage;                //ランク
    [System.NonSerialized] public Text G_name;                      //名前
    [System.NonSerialized] public Text G_rank;                      //ランク
    [System.NonSerialized] public Text G_info;                      //解説
    [System.NonSerialized] public Text G_no;                        //NO

	RectTransform	item;				//アイテム
    int icon_no;                        //現在の画像ナンバー
    /// <summary>
    /// -1 matches no slot, so the first masu_Reload after masu_int always redraws.
    /// </summary>
    int icon_old = -1;                  //以前のモノを記憶して、変化した時のみ読む（重たくなるため）

    GameObject      go;					//
	Text			te;					//テキスト
	string			filename;
	int i,j;
	Button			bt;					//
	int	x,y;							// 画像のカーソル用

	void Awake() {
        //↓共通化する前
        item = GameObject.Find("UI/collection").GetComponent<RectTransform>();
        G_icon =     item.Find("Icon").gameObject.GetComponent<Image>();       //アイコン
        G_hatena =   item.Find("Icon/hatena").gameObject;       //ハテナ
        G_rankimage = item.Find("Rankimage").gameObject.GetComponent<Image>(); //ランク
        G_name =     item.Find("Name").gameObject.GetComponent<Text>();        //名前
        G_rank =     item.Find("Rank/hoshi").gameObject.GetComponent<Text>();  //ランク
        G_info =     item.Find("Info").gameObject.GetComponent<Text>();        //解説
        G_no =       item.Find("No").gameObject.GetComponent<Text>();          //NO

		//画像
		for ( i=0 ; i<84 ; i++ ){
			item = Instantiate(prefab);
			item.name = "Icon" + i.ToString ();
			item.transform.SetParent (this.transform, false);
			//座標
			x = 2 + 122 * (i % 5);
			y = (95 + 138 * (i / 5) ) * -1;
			item.transform.localPosition = new Vector3 (x, y, 0);
			//ボタン
			bt = item.Find ("Button").GetComponent<Button> ();
			// A copy is made on each pass so each listener keeps its own slot number instead of
			// reading the shared field i when clicked.
			int j = i;
			bt.onClick.AddListener (() => {Button_s (j);});
		}
		// 84 slots need 17 rows, with four slots in the last, and that row starts at y -2303.
		this.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (610, 2701);
        //枠
        masu_rect = Instantiate(masu);
        masu_rect.name = "cursor";
        masu_rect.transform.SetParent(this.transform, false);
        // This must run after masu_rect exists, since masu_Reload positions it.
        masu_int();
        //初期化

        UI5_Reload (0);

	}

	/// <summary>
	/// mode 0 also loads each slot's sprite and number label. Every mode recolors the slots and
	/// refreshes the owned count.
	/// </summary>
	public void UI5_Reload(int mode){
        //アイコン変更のためここだけ初期化で行う
        for ( i=0 ; i<84 ; i++ ){
			item = this.transform.Find ("Icon" + i.ToString()) as RectTransform;
			if (mode == 0) {
				go = item.Find ("Button").gameObject;
				filename = string.Format ("png/menu_shop_gacha_icon{0:000}", (i + 1));
				go.GetComponent<Image> ().sprite = Resources.Load<Sprite> (filename);

				go = item.Find ("No").gameObject;
				go.GetComponent<Text> ().text = string.Format ("NO.{0:000}" , (i+1) );
			}
			//黒く塗るか
			go = item.Find ("Button").gameObject;
			// 0 means the item is not obtained: the icon is greyed out and the question mark is
			// shown.
			if( Game_Main.gatya_item [i] == 0 ){	
				go.GetComponent<Image> ().color = new Color32 (50, 50, 50, 255);
				go = item.Find ("Button/hatena").gameObject;
				go.SetActive(true);
			}else{
				go.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
				go = item.Find ("Button/hatena").gameObject;
				go.SetActive(false);
			}
		}
		//ヘルプ
		item = GameObject.Find("UI/collection").GetComponent<RectTransform>();
		if (mode == 0) {
			item.Find ("comp1").gameObject.GetComponent<Text> ().text = Game_Main.UI_Names.list [64].name;
		}
		// The total is the array length, and the owned count is the total minus UI_Sub.nokori().
		// With 84 slots and nokori returning 80, the label shows 4/84.
		i=Game_Main.gatya_item.Length;
		item.Find ("comp2").gameObject.GetComponent<Text> ().text = (i-UI_Sub.nokori()).ToString() + "/" + i.ToString() ;
	}
    public void masu_Reload()
    {
        // Sprites and text are not reloaded when the same slot is picked again.
        if( icon_no != icon_old){
            icon_old = icon_no;
            //座標
            x = 2 + 122 * (icon_no % 5);
            y = (95 + 138 * (icon_no / 5)) * -1;
            masu_rect.transform.localPosition = new Vector3(x, y, 0);
            //アイコン
            filename = string.Format("png/menu_shop_gacha_icon{0:000}", (icon_no + 1));
            G_icon.sprite = Resources.Load<Sprite>(filename);

            if (Game_Main.gatya_item[icon_no] == 0)
            {
                G_icon.color = new Color32(50, 50, 50, 255);               //オブジェクト
                G_hatena.SetActive(true);                                  //ハテナ
                // A locked slot hides its name and shows kai2 instead of kai.
                G_name.text = "？？？？";                //名前 //解除前は、表示しないようにする。
                G_info.text = Game_Main.g_tbl1.list[icon_no].kai2;         //解説 
            }
            else
            {
                G_icon.color = new Color32(255, 255, 255, 255);           //オブジェクト
                G_hatena.SetActive(false);                                 //ハテナ
                G_name.text = Game_Main.g_tbl1.list[icon_no].name;        //名前
                G_info.text = Game_Main.g_tbl1.list[icon_no].kai;         //解説 
            }

            //ランク表示
            j = Game_Main.g_tbl1.list[icon_no].rank - 2;
            filename = string.Format("png/menu_shop_gacha_rarity{0:0}", (j + 1));
            G_rankimage.sprite = Resources.Load<Sprite>(filename);           //ランク

            //ナンバー表示
            G_no.text = string.Format("NO.{0:000}", (icon_no + 1));

            //星の数
            if (j == 0)
            {
                G_rank.text = "★★";
            }
            else if (j == 1)
            {
                G_rank.text = "★★★";
            }
            else if (j == 2)
            {
                G_rank.text = "★★★★";
            }
            else
            {
                G_rank.text = "★★★★★";
            }
        }
    }

    /// <summary>
    /// Resets the selection to slot 0 and forces a redraw by clearing icon_old.
    /// </summary>
    public void masu_int()
    {
        icon_no= 0;         //現在の画像
        icon_old = -1;      //以前の画像
        masu_Reload();
    }

    public void Button_s(int no) {
		//通常UIへ　＋　
		if (no == 100) {				//コレクションの中
			UI_SE.SE (1);
			UI_main.scroll3.SetActive (true);
			UI_main.hero.SetActive (true);
			UI_main.UI_b.SetActive (true);
			UI_main.scroll5.SetActive (false);
            UI_main.collection.GetComponent<Transform>().localPosition = new Vector3(1000, -235, 0);
            UI_main.collection.SetActive (false);
			UI_main.collection_bak.GetComponent<Transform>().localPosition = new Vector3(1000, 0, 0);
			UI_main.collection_bak.SetActive (false);
			Game_Main.UI_flag = 30;
		} else {
			//gazo		
			UI_SE.SE (0);	
			// masu_Reload redraws only if this differs from the previous selection.
			icon_no = no;	//カーソル座標
			masu_Reload ();
		}
	}
}
/*  ここまで  */
