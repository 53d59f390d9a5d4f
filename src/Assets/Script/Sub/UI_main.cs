/*
 * Runs the main game HUD. Awake caches UI objects by fixed child paths, and Start hides every menu
 * panel and primes the change-detection values. Update then repaints the money, diamond, enemy
 * gauge, boss timer and attack texts, and does a heavier refresh once per second. Menu panels
 * follow a two-step state kept in Game_Main.UI_flag: the tens digit is the panel and the ones
 * digit is the phase (0 settled, 1 opening, 2 closing). Button_Click and dia_button start a
 * transition and fire an animator trigger, and UI_End settles it. Many fields are static so the
 * static auto_s and auto_start can reach them, which means Awake must run before either is called.
 */
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class UI_main : MonoBehaviour {
	[NonSerialized]
	public Animator animator;

	[NonSerialized]
	public static GameObject UI_b;
	/// <summary>
	/// Index i holds the button found at "UI_B/UI_Button(i+1)", so index 0 is UI_Button1.
	/// Button_Click and UI_End toggle all five together.
	/// </summary>
	[NonSerialized]
	public Button[] btn = new Button[5];
	/// <summary>
	/// Its sprite is swapped every frame in Update between button1 and button2, depending on
	/// whether Game_Main.gatya is zero.
	/// </summary>
	[NonSerialized]
	public Image btn3;

	/// <summary>
	/// Shown only while a panel is fully open, between the end of the opening animation and the
	/// start of closing.
	/// </summary>
	[NonSerialized]
	public GameObject btn6;
	[NonSerialized]
	public Text money;
	[NonSerialized]
	public Text diamond;

	[NonSerialized]
	public static GameObject hero;
	[NonSerialized]
	public Image hero_f;
	[NonSerialized]
	public Text kougeki;
	[NonSerialized]
	public Text byoukan;

	[NonSerialized]
	public GameObject hp_gauge;
	[NonSerialized]
	public Image hp_image;
	[NonSerialized]
	public Text hp_text;

	[NonSerialized]
	public static GameObject Stage_text_go;
	[NonSerialized]
	public static Text Stage_text;

	/// <summary>
	/// mask wraps the four scroll panels that Button_Click opens; each opened scroll is activated
	/// together with mask and hidden with it in UI_End.
	/// </summary>
	[NonSerialized]
	public static GameObject mask;
	[NonSerialized]
	public static GameObject scroll1;
	[NonSerialized]
	public static GameObject scroll2;
	[NonSerialized]
	public static GameObject scroll3;
	[NonSerialized]
	public static GameObject scroll4;
	[NonSerialized]
	public static GameObject scroll5;
	[NonSerialized]
	public static GameObject option;
	[NonSerialized]
	public Itembase1 items1;
	[NonSerialized]
	public Itembase2 items2;
	[NonSerialized]
	public Itembase3 items3;
	[NonSerialized]
	public Itembase4 items4;
	[NonSerialized]
	public static Itembase5 items5;

	/// <summary>
	/// Both markers depend on Game_Main.saihu reaching saihu_max. The first one is also hidden
	/// while any panel is open (UI_flag not zero).
	/// </summary>
	[NonSerialized]
	public GameObject MAX_kokuti1;
	[NonSerialized]
	public GameObject MAX_kokuti2;

	/// <summary>
	/// The boss timer text under the enemy gauge; Update shows it only while Game_Main.boss_flg is
	/// 1.
	/// </summary>
	[NonSerialized]
	public static GameObject g_time;
	[NonSerialized]
	public static Text t_time;

	[NonSerialized]
	public GameObject gameover;
	[NonSerialized]
	public GameObject go_ui_btn1;
	[NonSerialized]
	public Button go_ui_btn2;
	[NonSerialized]
	public Text gameover_kingaku;
	[NonSerialized]
	public static GameObject collection_bak;
	[NonSerialized]
	public static GameObject collection;

	/// <summary>
	/// Holds the auto and multi buttons; it is hidden while a panel or the game-over panel is open.
	/// </summary>
	[NonSerialized]
	public static GameObject special;
	[NonSerialized]
	public static GameObject auto;
	[NonSerialized]
	public static GameObject auto2;
	[NonSerialized]
	public static GameObject multi;
	[NonSerialized]
	public static Image auto_gauge;
	[NonSerialized]
	public static GameObject auto_ok;
	[NonSerialized]
	public static GameObject auto_time;
	[NonSerialized]
	public static Text auto_time_text;
	[NonSerialized]
	public static GameObject auto_dia;

	[NonSerialized]
	public Text opt_bgm_text;
	[NonSerialized]
	public Slider opt_bgm;
	[NonSerialized]
	public Text opt_se_text;
	[NonSerialized]
	public Slider opt_se;
	[NonSerialized]
	public Text opt_voice_text;
	[NonSerialized]
	public Slider opt_voice;
	[NonSerialized]
	public Text opt_push1;

	[NonSerialized]
	public static GameObject movieAD;
	[NonSerialized]
	public Text movieAD_time;

	[NonSerialized]
	public Adfuri adfuri;
	[NonSerialized]
	public Tapjoymain tap;
	[NonSerialized]
	public GameObject fps;
	[NonSerialized]
	public static GameObject Player;
	[NonSerialized]
	public Text kouka_text;

	[SerializeField]
	private GameObject EnemyBase;
	[SerializeField]
	private GameObject SeManager;
	[SerializeField]
	private GameObject VoiceManager;
	[SerializeField]
	private GameObject BgmManager;
	/// <summary>
	/// Looked up in Awake from the three serialized objects; the volume methods write straight into
	/// their volume.
	/// </summary>
	private SoundManager se;
	private SoundManager voice;
	private SoundManager bgm;
	public Sprite button1;
	public Sprite button2;
	public Sprite hero1;
	public Sprite hero2;
	/// <summary>
	/// Scratch value for the enemy HP percentage computed in Update.
	/// </summary>
	BigInteger big = new BigInteger();
	/// <summary>
	/// Last values painted to the screen. Start sets them to -1, so the first Update repaints
	/// unless the live value is itself -1.
	/// </summary>
	BigInteger diamond_old = new BigInteger();
	BigInteger ATK_old = new BigInteger();
	BigInteger HP_old = new BigInteger();
	/// <summary>
	/// Starts at 0, so the first fps_button press hides the FPS object.
	/// </summary>
	int fps_flg;
	/// <summary>
	/// Per-frame step added to money_h so the money counter rolls toward Game_Main.money. Zero
	/// means jump straight to the target.
	/// </summary>
	[NonSerialized]
	public static BigInteger money_s = new BigInteger();
	/// <summary>
	/// The amount currently shown, which can lag behind Game_Main.money while rolling.
	/// </summary>
	[NonSerialized]
	public static BigInteger money_h = new BigInteger();

	RectTransform item;
	int i;
	int j;
	float time;
	float f;
	Int64 a;
	Int64 b;
	/// <summary>
	/// The amount shown on the game-over panel, taken from the enemy when Gameover_flag reaches 2.
	/// </summary>
	public static BigInteger douga_kingaku = new BigInteger();
	/// <summary>
	/// Effect duration in seconds, indexed by multi effect number minus one. multi_s reads it only
	/// for effects other than 3 and 4, so entries 2 and 3 are not read there.
	/// </summary>
	public static int[] multi_time_tbl = new int[6]{ 60, 60, 40,  40, 120, 120 };
	/// <summary>
	/// Draw weights for multi_bouns, one per effect number minus one. The total is 55, so effect 4
	/// comes up with odds 5/55 and each other effect with odds 10/55.
	/// </summary>
	int[] multi_kouka_tbl = new int[6]{ 10, 10, 10,  5, 10, 10 };
	/// <summary>
	/// True shows the auto panel and false shows auto2. auto_start clears it and auto_button sets
	/// it.
	/// </summary>
	public static bool auto_hyouji;


	void Awake() {
		animator = GetComponent<Animator>();

		UI_b = transform.Find("UI_B").gameObject;
		// Builds the names "UI_B/UI_Button1" through "UI_B/UI_Button5". A missing child makes the
		// cast yield null and GetComponent throw.
		for (i=0;i<5;i++) btn[i] = (transform.Find("UI_B/UI_Button"+(i+1).ToString()) as RectTransform).GetComponent<Button>();
		btn6 = transform.Find("UI_B/UI_Button6").gameObject;
		btn3 = transform.Find("UI_B/UI_Button3").gameObject.GetComponent<Image>();
		money = transform.Find("All_coin").gameObject.GetComponent<Text>();
		diamond = transform.Find("All_diamond").gameObject.GetComponent<Text>();

		hero = transform.Find("Hero_window").gameObject;
		hero_f = transform.Find("Hero_window/Hero").gameObject.GetComponent<Image>();
		kougeki = transform.Find("Hero_window/ATK_Now").gameObject.GetComponent<Text>();
		byoukan = transform.Find("Hero_window/Seconds_Damege").gameObject.GetComponent<Text>();

		hp_gauge = transform.Find("Enemy_Gauge1").gameObject;
		hp_image = transform.Find("Enemy_Gauge1/Enemy_Gauge2").gameObject.GetComponent<Image>();
		hp_text = transform.Find("Enemy_Gauge1/Enemy_Text").gameObject.GetComponent<Text>();

		Stage_text_go = transform.Find("stage_text").gameObject;
		Stage_text = transform.Find("stage_text").gameObject.GetComponent<Text>();

		mask = transform.Find("MASK").gameObject;
		scroll1 = transform.Find("MASK/UI_Scroll1").gameObject;
		scroll2 = transform.Find("MASK/UI_Scroll2").gameObject;
		scroll3 = transform.Find("MASK/UI_Scroll3").gameObject;
		scroll4 = transform.Find("MASK/UI_Scroll4").gameObject;
		scroll5 = transform.Find("MASK/UI_Scroll5").gameObject;
		option = transform.Find("Option").gameObject;

		items1 = transform.Find("MASK/UI_Scroll1/Vertical").gameObject.GetComponent<Itembase1>();
		items2 = transform.Find("MASK/UI_Scroll2/Vertical").gameObject.GetComponent<Itembase2>();
		items3 = transform.Find("MASK/UI_Scroll3/Vertical").gameObject.GetComponent<Itembase3>();
		items4 = transform.Find("MASK/UI_Scroll4/Vertical").gameObject.GetComponent<Itembase4>();
		items5 = transform.Find("MASK/UI_Scroll5/Vertical").gameObject.GetComponent<Itembase5>();

		MAX_kokuti1 = transform.Find("UI_B/MAX").gameObject;
		MAX_kokuti2 = transform.Find("MASK/UI_Scroll4/Vertical/Top/base/Button/MAX").gameObject;

		g_time = transform.Find("Enemy_Gauge1/Enemy_time").gameObject;
		t_time = g_time.GetComponent<Text>();

		gameover = transform.Find("Gameover").gameObject;
		go_ui_btn1 = transform.Find("Gameover/btn1").gameObject;
		go_ui_btn2 = transform.Find("Gameover/btn2").gameObject.GetComponent<Button>();
		gameover_kingaku = transform.Find("Gameover/btn1/Text2").gameObject.GetComponent<Text>();
		collection_bak = transform.Find("collection_bak").gameObject;
		collection = transform.Find("collection").gameObject;

		special = transform.Find("special").gameObject;
		auto = transform.Find("special/auto").gameObject;
		auto2 = transform.Find("special/auto2").gameObject;
		auto_ok = transform.Find("special/auto/base/ok").gameObject;
		auto_gauge = transform.Find("special/auto/base/gauge").gameObject.GetComponent<Image>();
		auto_time = transform.Find("special/auto/base/time").gameObject;
		auto_time_text = transform.Find("special/auto/base/time").gameObject.GetComponent<Text>();
		auto_dia = transform.Find("special/auto/base/dia").gameObject;
		multi = transform.Find("special/multi").gameObject;

 		opt_bgm = transform.Find("Option/Vertical/BGM/Slider").gameObject.GetComponent<Slider>();
		opt_bgm_text = transform.Find("Option/Vertical/BGM/vol").gameObject.GetComponent<Text>();
 		opt_se = transform.Find("Option/Vertical/SE/Slider").gameObject.GetComponent<Slider>();
		opt_se_text = transform.Find("Option/Vertical/SE/vol").gameObject.GetComponent<Text>();
 		opt_voice = transform.Find("Option/Vertical/Voice/Slider").gameObject.GetComponent<Slider>();
		opt_voice_text = transform.Find("Option/Vertical/Voice/vol").gameObject.GetComponent<Text>();
		opt_push1 = transform.Find("Option/Vertical/Push1/Button/Text").gameObject.GetComponent<Text>();

		movieAD = transform.Find("MASK/UI_Scroll4/Vertical/douga").gameObject;
		movieAD_time = transform.Find("MASK/UI_Scroll4/Vertical/douga/Button/time").GetComponent<Text>();

		kouka_text = transform.Find("Hero_window/kouka").gameObject.GetComponent<Text>();

		// Scene-wide lookups by name. GameObject.Find returns only active objects, so these must
		// exist and be active when Awake runs.
		Player = GameObject.Find("Player");
		adfuri = GameObject.Find("Adfurikun").GetComponent<Adfuri>();
		tap = GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>();
		fps = GameObject.Find("FPS");

		se = SeManager.GetComponent<SoundManager>();
		voice = VoiceManager.GetComponent<SoundManager>();
		bgm = BgmManager.GetComponent<SoundManager>();
	}
	
	void Start() {
		// Argument 0 also writes the fixed option labels, which later calls with 1 skip.
		option_Reload(0);

		transform.Find("Gameover/btn1/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[50].name; 
		transform.Find("Gameover/btn2/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[51].name; 
		transform.Find("Gameover/btn3/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[52].name; 
		transform.Find("UI_B/UI_Button6/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[79].name; 
		btn6.SetActive(false);
		mask.SetActive(false);
		scroll1.SetActive(false);
		scroll2.SetActive(false);
		scroll3.SetActive(false);
		scroll4.SetActive(false);
		scroll5.SetActive(false);
		option.SetActive(false);
		collection_bak.SetActive(false);
		collection.SetActive(false);
		gameover.SetActive(false);

		// Start aims money_h at -1 with step 0, so the first Update snaps it to the real balance
		// and paints it.
		money_h = -1;
		money_s = 0;
		diamond_old = -1;
		ATK_old = -1;
		HP_old = -1;
		auto_hyouji = true;
		// Sets the initial visibility of the auto and multi buttons before the first Update.
		auto_s();
		multi_s();

		UI_Sub.stage_re();
		Adfuri.BannerAd(true);
	}
	
	void Update() {
        // Unlocks the multi feature once stage 19 is reached. A stamp of 1 lies far in the past,
        // so multi_s sees the 300 s wait as over and shows the multi button at once.
        if(Game_Main.multi_flg == 0 && Game_Main.stage >= 19){ 
			Game_Main.multi_flg = 1;
			Game_Main.malti_timer = 1;
			Game_Main.multi_kuoka_flg = 0;
		}

		// While game over is active, the second game-over button can be pressed only with at least
		// 30 diamonds.
		if(Game_Main.Gameover_flag != 0){
			if(Game_Main.diamond >= 30){
				go_ui_btn2.interactable = true;
			}else{
				go_ui_btn2.interactable = false;
			}
			// Value 2 builds and shows the panel, then the increment to 3 keeps this block from
			// running again on later frames.
			if(Game_Main.Gameover_flag == 2){
				douga_kingaku = GameObject.Find("EnemyBase").GetComponent<Enemy>().GetBossBattleMoney();
				gameover_kingaku.text = Game_Main.UI_Names.list[60].name + UI_Sub.keta(douga_kingaku); 
				special.SetActive(false);
				gameover.SetActive(true);
				// The panel is parked at y = -1000 when hidden (see gameover_douga1) and brought
				// to y = 45 here.
				gameover.GetComponent<RectTransform>().localPosition = new Vector3( 0f , 45f, 0f);
				Game_Main.Gameover_flag = Game_Main.Gameover_flag + 1;
			}
		}

		if(Game_Main.Gameover_flag == 0){
			hero_f.sprite = hero1;
		}else{
			hero_f.sprite = hero2;
		}
		if(Game_Main.gatya == 0){
			btn3.sprite = button1;
		}else{
			btn3.sprite = button2;
		}

		// Rolls the shown amount toward the target by money_s per frame and clamps when it passes.
		// For example, shown 100, target 160 and step 25 give 125, 150, then 175, which is clamped
		// to 160 with the step reset to 0.
		if(money_h != Game_Main.money){
			if(money_s == 0){
				money_h = Game_Main.money;
			}else{
				money_h = money_h + money_s;
				if(money_s < 0){
					if(money_h <= Game_Main.money) {
						money_h = Game_Main.money;
						money_s = 0;
					}
				}else{
					if(money_h >= Game_Main.money) {
						money_h = Game_Main.money;
						money_s = 0;
					}
				}
			}
			money.text = UI_Sub.keta(money_h);

		}
		// The diamond text is repainted only when the count changes.
		if(diamond_old != Game_Main.diamond) {
			diamond_old = Game_Main.diamond;
			diamond.text = UI_Sub.keta(Game_Main.diamond);
		}
 

		// The HP text and fill are recomputed only when HP changes. The integer percentage gives
		// whole-percent steps: HP 37 of 200 gives 3700 / 200 = 18, so fillAmount is 0.18. A max of
		// 0 shows an empty gauge instead of dividing by zero.
		if(hp_gauge.activeInHierarchy){
			if(Game_Main.enemy_hp_now != HP_old) {
				if(Game_Main.enemy_hp_max != 0){
					big = Game_Main.enemy_hp_now * 100 / Game_Main.enemy_hp_max;
				}else{
					big = 0;
				}
				a = (int)big;
				f = (float)a;
				this.hp_image.fillAmount = f/100;
				this.hp_text.text = Game_Main.enemy_name + " " + UI_Sub.keta(Game_Main.enemy_hp_now);
				HP_old = Game_Main.enemy_hp_now;
			}

			// Shows or hides the timer to follow boss_flg, checked every frame.
			if(g_time.activeInHierarchy){
				if(Game_Main.boss_flg == 0) g_time.SetActive(false);
			}else{
				if(Game_Main.boss_flg == 1) g_time.SetActive(true);
			}
			if(g_time.activeInHierarchy) {
				// Splits boss_time by 1000 and pads the remainder to three digits: 12345 shows 12
				// and "345" between the two label strings.
				i = Game_Main.boss_time/1000;
				j = Game_Main.boss_time%1000;
				t_time.text = Game_Main.UI_Names.list[30].name + i.ToString() + Game_Main.UI_Names.list[31].name + string.Format("{0:000}", j);
			}
		}
		// ATK_now is rebuilt here before being shown; multi effect 5 then scales it by 120 / 100
		// in integer math, so 55 becomes 66.
		UI_Sub.attack_make(false);
		if(Game_Main.multi_kuoka_flg == 5){ 
			Game_Main.ATK_now = Game_Main.ATK_now * 120 / 100;
		}
		if(ATK_old != Game_Main.ATK_now){ 
			ATK_old = Game_Main.ATK_now;
			this.kougeki.text = Game_Main.UI_Names.list[0].name + " " + UI_Sub.keta(Game_Main.ATK_now);
		}
		time = Time.time;
		// Runs at most once per second of Time.time. ATK_s is shown and then zeroed, so the text
		// holds what accumulated over the last second. Several slower refreshes share this tick.
		if(Game_Main.ATK_t + 1 <= time){
			Game_Main.ATK_t = time;
			this.byoukan.text = Game_Main.UI_Names.list[1].name + " " + UI_Sub.keta(Game_Main.ATK_s);
			Game_Main.ATK_s = 0;
			UI_Sub.syugou();
			movieAD_s();
			items4.UI4_Reload(1);
			auto_s();
			IntersAD_s2();
		}


		// The MAX markers are re-evaluated every frame from saihu and UI_flag.
		if(Game_Main.saihu == Game_Main.saihu_max) {
			if(Game_Main.UI_flag == 0){
				MAX_kokuti1.SetActive(true);
			}else{
				MAX_kokuti1.SetActive(false);
			}
			MAX_kokuti2.SetActive(true);
		}else{
			MAX_kokuti1.SetActive(false);
			MAX_kokuti2.SetActive(false);
		}
		multi_s();

		// Escape opens dialog 133 only when no panel, dialog or ad is up and the enemy is
		// attackable. GetKey stays true while held, but it only rewrites the same value.
		if(Game_Main.UI_flag == 0 && Game_Main.Dialog_flag == 0 && !Game_Main.AD_flg && EnemyBase.GetComponent<Enemy>().IsAttackable()) {
			if(Input.GetKey(KeyCode.Escape)){
				Game_Main.Dialog_flag = 133;
			}
		}
	}
	public void Button_Click(int no){
		// Clicks are ignored mid-animation (ones digit not 0), during an ad, or while the enemy is
		// not attackable.
		if(Game_Main.UI_flag % 10 == 0 && !Game_Main.AD_flg && EnemyBase.GetComponent<Enemy>().IsAttackable()){ 
			// Tens digit 0 means nothing is open, so no 1–5 opens a panel and the flag becomes no
			// × 10 + 1 (opening). For example, no 3 gives 31.
			if(Game_Main.UI_flag / 10 == 0){
				if(no == 1){
					mask.SetActive(true);
					scroll1.SetActive(true);
					Game_Main.multi_shop = 0;
					// multi_shop is reset to 0 on every open and set to 20 only when the matching
					// multi effect is active: effect 1 for panel 1, effect 2 for panel 2.
					if(Game_Main.multi_kuoka_flg == 1){ Game_Main.multi_shop = 20; }
					items1.UI1_Reload(1);
					animator.SetTrigger("UI_start1");
				}else if(no == 2){
					mask.SetActive(true);
					scroll2.SetActive(true);
					Game_Main.multi_shop = 0;
					if(Game_Main.multi_kuoka_flg == 2){ Game_Main.multi_shop = 20; }
					items2.UI2_Reload(1);
					animator.SetTrigger("UI_start1");
				}else if(no == 3){
					mask.SetActive(true);
					scroll3.SetActive(true);
					items3.InitializeIAP();
					items3.UI3_Reload(1);
					tap.kasou_get();
					animator.SetTrigger("UI_start1");
				}else if(no == 4){
					mask.SetActive(true);
					scroll4.SetActive(true);
					items4.UI4_Reload(1);
					animator.SetTrigger("UI_start1");
				}else if(no == 5){
					// The score is reported each time the option panel is opened.
					SocialUtils.ReportScore(Game_Main.score, "LEADERBOARD_ID_PLACEHOLDER", true);
					option.SetActive(true);
					option_Reload(1);
					animator.SetTrigger("UI_start5");
				}
				UI_SE.SE(0);
				Game_Main.UI_flag = no * 10 + 1;
				// The in-play HUD parts are hidden while a panel is open; UI_End restores them.
				hp_gauge.SetActive(false);
				Stage_text_go.SetActive(false);
				special.SetActive(false);

				// Each opened panel is scrolled back to its top. Panels 1–4 are the scroll views
				// and anything else uses the option panel.
				if(no >= 1 && no <= 4){
					item = transform.Find("MASK/UI_Scroll"+no.ToString()) as RectTransform;
				}else{
					item = transform.Find("Option") as RectTransform;
				}
				item.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
			}else if(no == 6){
				UI_SE.SE(1);
				int tmp = Game_Main.UI_flag / 10;
				if(tmp >= 1 && tmp <= 4){
					animator.SetTrigger("UI_end1");
				}else if(tmp == 5){
					animator.SetTrigger("UI_end5");
				}
				Game_Main.UI_flag = Game_Main.UI_flag + 2;
			}
		}
	}

	public void UI_End() {
		// Ones digit 1 means the opening animation has ended. The five menu buttons are disabled,
		// btn6 appears, and the flag drops its ones digit (41 becomes 40).
		if(Game_Main.UI_flag % 10 == 1){
			for(i=0;i<5;i++) btn[i].interactable = false;
			btn6.SetActive(true);
			Game_Main.UI_flag = Game_Main.UI_flag / 10 * 10;
		}else{
			// next_shopflg 0 is a normal close. It restores the HUD, hides the panel named by the
			// tens digit and clears UI_flag.
			if(Game_Main.next_shopflg == 0){
				for(i=0;i<5;i++) btn[i].interactable = true;
				btn6.SetActive(false);
				hp_gauge.SetActive(true);
				Stage_text_go.SetActive(true);
				// special comes back only before game over reaches its panel stage (Gameover_flag
				// 2 or more).
				if(Game_Main.Gameover_flag < 2){ special.SetActive(true); }
				i = Game_Main.UI_flag / 10;
				if(i == 1){
					mask.SetActive(false);
					scroll1.SetActive(false);
				}else if(i == 2){
					mask.SetActive(false);
					scroll2.SetActive(false);
				}else if(i == 3) {
					mask.SetActive(false);
					scroll3.SetActive(false);
				}else if(i == 4) {
					mask.SetActive(false);
					scroll4.SetActive(false);
				}else if(i == 5){
					option.SetActive(false);
				}
				Game_Main.UI_flag = 0;
				// 入室系
				if(Game_Main.IntersAd_lv != 0){
					Game_Main.IntersAd_cnt++;
					if(Game_Main.IntersAd_cnt > 5 - Game_Main.IntersAd_lv){
						adfuri.IntersAd(0);
					}
				}
			}else{
				// next_shopflg 1 is set by dia_button. The closing panel is hidden and the shop
				// (scroll 3) opens straight away in its opening phase 31. The menu buttons stay
				// disabled because they were disabled when the old panel opened.
				btn6.SetActive(false);
				i = Game_Main.UI_flag / 10;
				if(i == 1){
					mask.SetActive(false);
					scroll1.SetActive(false);
				}else if(i == 2){
					mask.SetActive(false);
					scroll2.SetActive(false);
				}else if(i == 4) {
					mask.SetActive(false);
					scroll4.SetActive(false);
				}else if(i == 5){
					option.SetActive(false);
				}
				// mask may have just been hidden for panels 1, 2 or 4, so it is turned back on for
				// scroll 3.
				mask.SetActive(true);
				scroll3.SetActive(true);
				items3.InitializeIAP();
				items3.UI3_Reload(1);
				tap.kasou_get();
				animator.SetTrigger("UI_start1");
				Game_Main.UI_flag = 31;
				item = transform.Find("MASK/UI_Scroll3") as RectTransform;
				item.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
				// Cleared so the next close ends normally.
				Game_Main.next_shopflg = 0;
			}
		}
	}
	
	public void gameover_btn(int no){
		// Works only with no panel open and no ad running. no 0 opens a video, 1 asks for the
		// diamond confirmation dialog, and 2 restarts the stage.
		if(Game_Main.UI_flag == 0 && !Game_Main.AD_flg){
			UI_SE.SE(0);
			if(no == 0){
				Video.Video_open(1);
			}else if(no == 1){
				Game_Main.Dialog_flag = 113; // ダイヤ払って動画みて復活する確認
			}else if(no == 2){
				gameover_douga1();
				tap.CustomEvent("Gameover", "GO_back", 1);
			}
		}
	}
	public void gameover_douga1() {
		// Restarts the stage, hides the game-over panel by deactivating it and parking it at y =
		// -1000, and shows special again.
		EnemyBase.GetComponent<Enemy>().RestartStage();
		Game_Main.Gameover_flag = 0;
		gameover.SetActive(false);
		gameover.GetComponent<RectTransform>().localPosition = new Vector3( 0f , -1000f, 0f);
		special.SetActive(true);
	}
	public void gameover_douga2() {
		// A stamp of 1 lies far in the past, so auto_s treats the auto cooldown as finished and
		// the auto button is ready at once. The boss battle then restarts.
		Game_Main.auto_timer = 1; // 3000時間はお釣りが来るなあ
		Game_Main.Gameover_flag = 0;
		tap.CustomEvent("Gameover", "GO_dia", 1);
		gameover.SetActive(false);
		gameover.GetComponent<RectTransform>().localPosition = new Vector3( 0f , -1000f, 0f);
		special.SetActive(true);
		EnemyBase.GetComponent<Enemy>().RestartBossBattle();
	}

	public void option_Reload(int no){
		// Argument 0 also fills the fixed labels from UI_Names, so Start calls it that way once.
		// Every call syncs the three sliders and their percent texts from Game_Main.
		if(no == 0) {
			transform.Find("Option/Vertical/Top").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[36].name;
			transform.Find("Option/Vertical/ranking/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[61].name;
			transform.Find("Option/Vertical/jiseki/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[62].name;
			transform.Find("Option/Vertical/toiawase/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[65].name;
			transform.Find("Option/Vertical/BGM").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[37].name;
			transform.Find("Option/Vertical/SE").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[38].name;
			transform.Find("Option/Vertical/Voice").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[39].name;
			transform.Find("Option/Vertical/Push1").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[40].name;
			transform.Find("Option/Vertical/Credits").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[43].name;
			transform.Find("Option/Vertical/Credits/text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[44].name;
			transform.Find("Option/Vertical/Version").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[78].name + GetVersion.GetVersionname();
		}
		opt_bgm.value = Game_Main.opt_bgm;
		opt_bgm_text.text = (Game_Main.opt_bgm*100).ToString();
		opt_se.value = Game_Main.opt_se;
		opt_se_text.text = (Game_Main.opt_se*100).ToString();
		opt_voice.value = Game_Main.opt_voice; 
		opt_voice_text.text = (Game_Main.opt_voice*100).ToString();
		// The push label shows entry 45 when the first push setting is 0 and entry 46 otherwise.
		if(Game_Main.opt_push[0] == 0){
			opt_push1.text = Game_Main.UI_Names.list[45].name;
		}else{
			opt_push1.text = Game_Main.UI_Names.list[46].name;
		}
	}
	public void twitter(){
		// Allows up to three uses, compared by integer day value. A stored day later than today is
		// pulled back to today and counts as the same day. An earlier day opens dialog 125, the
		// same day shows message 46, and three or more uses show message 47.
		int day = UI_Sub.tukihi();
		UI_SE.SE(0);
		if(Game_Main.twitter_kazu < 3){
			if(Game_Main.twitter_date > day){ Game_Main.twitter_date = day; }
			if(Game_Main.twitter_date < day){
				Game_Main.Dialog_flag = 125;
			}else{
				Game_Main.Dialog_flag = 101;
				Dailog_Main.dailog_text = Game_Main.Dialog_text.list[46].name;
			}
		}else{
			Game_Main.Dialog_flag = 101;
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[47].name;
		}
	}
	public void facebook(){
		// Same pattern as the method above, with its own count and date fields and dialog 127.
		int day = UI_Sub.tukihi();
		UI_SE.SE(0);
		if(Game_Main.facebook_kazu < 3){
			if(Game_Main.facebook_date > day){ Game_Main.facebook_date = day; }
			if(Game_Main.facebook_date < day){
				Game_Main.Dialog_flag = 127;
			}else{
				Game_Main.Dialog_flag = 101;
				Dailog_Main.dailog_text = Game_Main.Dialog_text.list[46].name;
			}
		}else{
			Game_Main.Dialog_flag = 101;
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[47].name;
		}
	}
	public void leaderboard(){
		// The record is updated and achievements are checked around showing the platform
		// leaderboard.
		UI_Sub.jisseki(1);
		SocialUtils.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER", true);
		SocialUtils.chack_Achievements();
	}
	public void Achievements(){
		UI_Sub.jisseki(1);
		SocialUtils.ShowAchievementsUI(true);
		SocialUtils.chack_Achievements();
	}
	public void bgm_volume(float i) {
		// Rounds down to two decimals before storing, so 0.678 becomes 0.67. The value is applied
		// to the sound manager and the texts are refreshed.
		Game_Main.opt_bgm = Mathf.Floor(i * 100f) /100f;
		bgm.volume = Game_Main.opt_bgm;
		option_Reload(1);
	}
	public void SE_volume(float i) {
		Game_Main.opt_se = Mathf.Floor(i * 100f) /100f;
		se.volume = Game_Main.opt_se;
		option_Reload(1);
	}
	public void Voice_volume(float i) {
		Game_Main.opt_voice = Mathf.Floor(i * 100f) /100f;
		voice.volume = Game_Main.opt_voice;
		option_Reload(1);
	}
	public void Push_b(int no) {
		UI_SE.SE(0);
		// Flips the setting at index no between 0 and 1.
		Game_Main.opt_push[no] = (Game_Main.opt_push[no] + 1) % 2;
		option_Reload(1);
	}
	public void koukoku_b(){
		// Opens the address stored in UI_Names entry 42.
		Application.OpenURL(Game_Main.UI_Names.list[42].name);
	}
	public void toiawase_b(){
		Application.OpenURL(Game_Main.UI_Names.list[66].name);
	}

	// 動画広告待ち時間計算
	public void movieAD_s() {
		// Wall-clock seconds from DateTime ticks (10,000,000 per second). The countdown runs 900 s
		// from the stored stamp. A zero or future stamp restarts it at now, so it shows 15:00. For
		// example, 125 s elapsed gives 775 left, shown as "12:55", and 0 left shows text 49.
		Int64 now_time = System.DateTime.Now.Ticks/10000000;
		Int64 endtime = 900;
		if(Game_Main.movieAD_time == 0 || Game_Main.movieAD_time > now_time){
			Game_Main.movieAD_time = now_time;
		}
		Int64 mukou_time = now_time - Game_Main.movieAD_time;
		if(mukou_time > endtime) mukou_time = endtime;
		mukou_time = endtime - mukou_time;
		if(mukou_time == 0){
			movieAD_time.text = Game_Main.UI_Names.list[49].name;
		}else{
			movieAD_time.text = string.Format("{0:00}:{1:00}", mukou_time/60, mukou_time%60);
		}
	}

	// オート計算
	public static void auto_s() {
		// Static so auto_start and auto_button can call it without an instance, which is why the
		// UI fields it touches are static. The 1200 s cooldown is cut by Gatya_kouka[2] percent in
		// integer math: 25 gives 1200 − 300 = 900.
		Int64 now_time = System.DateTime.Now.Ticks/10000000;
		Int64 endtime = 1200;
		endtime =  endtime - endtime * Game_Main.Gatya_kouka[2] / 100;
		if(Game_Main.auto_flg == 1) {
			if(UI_main.auto_hyouji){
				UI_main.auto.SetActive(true);
				UI_main.auto2.SetActive(false);
			}else{
				UI_main.auto.SetActive(false);
				UI_main.auto2.SetActive(true);
			}

			// A zero or future stamp restarts the cooldown at now rather than giving a negative
			// elapsed time.
			if(Game_Main.auto_timer > now_time || Game_Main.auto_timer == 0){
				Game_Main.auto_timer = now_time;
			}
			Int64 mukou_time = now_time - Game_Main.auto_timer;
			if(mukou_time > endtime) mukou_time = endtime;
			// The gauge fills with elapsed time: 300 s of 900 gives about 0.33. The remaining time
			// is then shown as mm:ss.
			UI_main.auto_gauge.fillAmount = (float)mukou_time / (float)endtime;
			mukou_time = endtime - mukou_time;

			UI_main.auto_time_text.text = string.Format("{0:00}:{1:00}", mukou_time/60, mukou_time%60);
			// At zero the countdown and diamond icon give way to the ready marker, which auto_b
			// checks to decide between starting and asking to spend diamonds.
			if(mukou_time == 0){
				UI_main.auto_time.SetActive(false);
				UI_main.auto_ok.SetActive(true);
				UI_main.auto_dia.SetActive(false);
			}else{
				UI_main.auto_time.SetActive(true);
				UI_main.auto_ok.SetActive(false);
				UI_main.auto_dia.SetActive(true);
			}
		}else{
			UI_main.auto.SetActive(false);
			UI_main.auto2.SetActive(false);
		}
	}
	public void auto_b() { // オートボタン
		// Works only in normal play: no panel, no game over, no ad, and the enemy attackable.
		if(Game_Main.UI_flag == 0 && Game_Main.Gameover_flag == 0 && !Game_Main.AD_flg && EnemyBase.GetComponent<Enemy>().IsAttackable()) {
			if(auto_ok.activeSelf){
				auto_start();
			}else{
				Game_Main.Dialog_flag = 117; // ダイヤ使用して終了時間短くするか確認
			}
		}
	}
	public static void auto_start(){ // オートスタート
		// Restarts the cooldown from now and switches to the auto2 view. The rush lasts 15 s plus
		// Gatya_kouka[3] percent in float math: 20 gives 18 s.
		auto_hyouji = false;
		Game_Main.auto_timer = System.DateTime.Now.Ticks/10000000;
		auto_s();
		float time = 15;
		time += time * Game_Main.Gatya_kouka[3] / 100;
		Player.GetComponent<TouchManager>().startAutoRush(time);
	}
	public static void auto_button(){
		// Also restarts the cooldown from now, but shows the auto panel instead of auto2.
		auto_hyouji = true;
		Game_Main.auto_timer = System.DateTime.Now.Ticks/10000000;
		auto_s();
	}

	// マルチ計算（ボスやらにお願い）
	public void multi_s() {
		// Effect 0 with the feature unlocked runs a 300 s wait from malti_timer, after which the
		// multi button is shown. An active timed effect is ended through UI_Sub.multi_reset once
		// its table duration passes. Effects 3 and 4 have no timer here.
		Int64 now_time = System.DateTime.Now.Ticks/10000000;
		Int64 multi_yoyaku_endtime = 300; // 獲得出来るようになるまでの時間
		if(Game_Main.multi_flg == 1){ // マルチ解放済み
			if(Game_Main.multi_kuoka_flg == 0){ // マルチの効果中じゃない（獲得出来る状態
				if(Game_Main.malti_timer > now_time || Game_Main.malti_timer == 0) Game_Main.malti_timer = now_time;
				Int64 mukou_time = now_time - Game_Main.malti_timer;
				if(mukou_time > multi_yoyaku_endtime) mukou_time = multi_yoyaku_endtime;
				mukou_time = multi_yoyaku_endtime - mukou_time;
				if(mukou_time == 0){
					multi.SetActive(true); // 獲得可能
				}else{
					multi.SetActive(false);
				}
			}else{ // マルチの効果中
				if(Game_Main.multi_kuoka_flg != 3 && Game_Main.multi_kuoka_flg != 4){ // 効果時間が無限もの以外
					// A stamp of 1 makes the elapsed time exceed any table entry, so the effect
					// ends on this call.
					if(Game_Main.multi_kouka_timer > now_time) Game_Main.multi_kouka_timer = 1; // 3000時間はダメ
					Int64 kouka_time = now_time - Game_Main.multi_kouka_timer;
					// Effect number minus one indexes the table: effect 1 lasts 60 s, so 45 s
					// elapsed leaves 15.
					if(kouka_time > multi_time_tbl[Game_Main.multi_kuoka_flg-1]) kouka_time = multi_time_tbl[Game_Main.multi_kuoka_flg-1];
					kouka_time = multi_time_tbl[Game_Main.multi_kuoka_flg-1] - kouka_time;
					if(kouka_time == 0){
						UI_Sub.multi_reset(); // マルチリセット
					}
				}
				multi.SetActive(false); // 獲得出来ない状態
			}
		}else{
			multi.SetActive(false); // マルチ未解放
		}

		// 動くマルチ文字
		if(Game_Main.multi_kuoka_flg == 0) {
			kouka_text.text = " ";
		}else{
			// Effect numbers 1–6 map to UI_Names entries 69–74.
			kouka_text.text = Game_Main.UI_Names.list[69+Game_Main.multi_kuoka_flg-1].name;
		}
	}
	public void multi_b() { // マルチボタン
		if(Game_Main.UI_flag == 0 && Game_Main.Gameover_flag == 0 && !Game_Main.AD_flg && EnemyBase.GetComponent<Enemy>().IsAttackable()) {
			// A rolled effect is kept for 300 s from the stamp multi_bouns writes and is re-rolled
			// once that passes. The dialog text is picked from entry 36 + effect − 1, so effect 1
			// uses entry 36.
			Int64 now_time = System.DateTime.Now.Ticks/10000000;
			Int64 multi_yoyaku_endtime = 300; // 予約時間の有効期間
			if(Game_Main.multi_yoyaku == 0) {// 未予約
				Game_Main.multi_yoyaku = multi_bouns();
			}
			// A zero or future stamp is reset to now, which keeps the current roll.
			if(Game_Main.multi_yoyaku_timer > now_time || Game_Main.multi_yoyaku_timer == 0) Game_Main.multi_yoyaku_timer = now_time;
			Int64 tsukatta_time = now_time - Game_Main.multi_yoyaku_timer;
			if(tsukatta_time > multi_yoyaku_endtime) { // 予約時間
				Game_Main.multi_yoyaku = multi_bouns();
			}

			UI_SE.SE(0);
			Game_Main.Dialog_flag = 123; // マルチ選択ダイアログ
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[36 + Game_Main.multi_yoyaku - 1].name;
		}
	}

	// multiタイマー
	// 戻り値 1:タフネス、2:ハンマー、3:ロケランガド下、4:ロケラン敵貫通、5:+20%、6:自殺
	public int multi_bouns() {
		// Weighted draw over multi_kouka_tbl. Random.Range with int bounds excludes the upper
		// bound, giving 0–54, and the running totals are 10, 20, 30, 35, 45, 55. A roll of 32
		// first falls under 35, so the result is 4. The draw time is stamped for multi_b.
		Game_Main.multi_yoyaku_timer = System.DateTime.Now.Ticks/10000000;


		int random;
		int kazu = 0;
		for(int i=0;i<multi_kouka_tbl.Length;i++){
			kazu = kazu + multi_kouka_tbl[i]; // 抽選用合計値作成
		}
		random = UnityEngine.Random.Range(0, kazu); 
		kazu = 0;
		for(int i=0;i<multi_kouka_tbl.Length;i++){
			kazu = kazu + multi_kouka_tbl[i];
			if(random < kazu) {
				return(i+1);
			}
		}
		return(multi_kouka_tbl.Length);
	}

	// 入室広告判定
	public void IntersAD_s2() {
		// Sets the interstitial level used by UI_End. It is 0 (off) up to stage 8. After that the
		// level starts at 1 and gains one per 600 s since the stored stamp, capped at 3: 700 s
		// gives 2 and 1300 s gives 3. A missing or future stamp resets to now.
		int stage;
		Int64 now_time = System.DateTime.Now.Ticks/10000000;
		stage = Game_Main.stage;
		if(stage <= 8){ // 9ステージよりも前
			Game_Main.IntersAd_lv = 0;
		}else{
			if(Game_Main.IntersAD_time2 <= 0 || Game_Main.IntersAD_time2 > now_time) Game_Main.IntersAD_time2 = now_time; // 初回
			Int64 keika = now_time - Game_Main.IntersAD_time2;
			Int64 time = keika/600;
			Game_Main.IntersAd_lv = (int)(time + 1); // 1～
			if(Game_Main.IntersAd_lv < 1) Game_Main.IntersAd_lv = 1;
			if(Game_Main.IntersAd_lv > 3) Game_Main.IntersAd_lv = 3;
		}
	}
	public void fps_button() {
		// Toggles between 0 and 1; 0 shows the FPS object and 1 hides it.
		fps_flg = (fps_flg + 1) % 2;
		if(fps_flg == 0){
			fps.SetActive(true);
		}else{
			fps.SetActive(false);
		}
	}
	public void dia_button() {
		// Same guard as Button_Click. This shortcut always ends at the shop (panel 3): it opens it
		// directly, swaps to it from panels 1, 2, 4 or 5 via next_shopflg, or closes it if it is
		// already open.
		if(Game_Main.UI_flag % 10 == 0 && !Game_Main.AD_flg && EnemyBase.GetComponent<Enemy>().IsAttackable()){ 
			if(Game_Main.UI_flag / 10 == 0){ // 開く
				UI_SE.SE(0);
				mask.SetActive(true);
				scroll3.SetActive(true);
				items3.InitializeIAP();
				items3.UI3_Reload(1);
				tap.kasou_get();
				animator.SetTrigger("UI_start1");
				Game_Main.UI_flag = 31;
				hp_gauge.SetActive(false);
				Stage_text_go.SetActive(false);
				special.SetActive(false);
				item = transform.Find("MASK/UI_Scroll3") as RectTransform;
				item.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
			}else if(Game_Main.UI_flag / 10 == 1 || Game_Main.UI_flag / 10 == 2 || Game_Main.UI_flag / 10 == 4 || Game_Main.UI_flag / 10 == 5){ // 開いてる状態でクリックされたダイヤのやつ 武器、ボススク、オプション
				UI_SE.SE(1);
				if(Game_Main.UI_flag / 10 == 5){ 
					animator.SetTrigger("UI_end5");
				} else {
					animator.SetTrigger("UI_end1");
				}
				Game_Main.UI_flag = Game_Main.UI_flag + 2;
				// UI_End reads this after the closing animation and opens the shop instead of
				// returning to play.
				Game_Main.next_shopflg = 1;
			}else if(Game_Main.UI_flag / 10 == 3){ // 課金ショップの時
				UI_SE.SE(1);
				animator.SetTrigger("UI_end1");
				Game_Main.UI_flag = Game_Main.UI_flag + 2;
			}else if(Game_Main.UI_flag / 10 == 6){ // 図鑑
				UI_SE.SE(1); // クリック音
				scroll3.SetActive(true);
				hero.SetActive(true);
				UI_b.SetActive(true);
				scroll5.SetActive(false);
				collection.GetComponent<Transform>().localPosition = new Vector3(1000,-270,0);
				collection.SetActive(false);
				collection_bak.GetComponent<Transform>().localPosition = new Vector3(1000,0,0);
				collection_bak.SetActive(false);
				Game_Main.UI_flag = 30;
			}
		}
	}


}
