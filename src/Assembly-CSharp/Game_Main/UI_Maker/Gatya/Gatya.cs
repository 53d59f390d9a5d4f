/*
 * Drives a two-stage draw presentation from Game_Main.Gatya_flag, which Update polls every frame.
 * Setting the flag to 1 shows the first stage and plays its animators. gatya1_End then moves the
 * flag to 3, where Update takes the next unread entry of Game_Main.gatya_tbl, fills the second
 * stage's sprites and texts from Game_Main.g_tbl1 and starts its animation. gatya2_End either
 * returns the flag to 3 for the next entry or, once gatya_kaisu reaches zero, resets it to 0 and
 * restores the menu scroll and music. Even flag values are wait states, and odd values other than
 * 1 and 3 step forward by one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Gatya : MonoBehaviour
{

    //ガチャ1
    [System.NonSerialized]
    public static GameObject Gatya1;
    [System.NonSerialized]
    public Animator G1_ani1;
    [System.NonSerialized]
    public Animator G1_ani2;
    [System.NonSerialized]
    public RectTransform G1_panel;

    //ガチャ2
    [System.NonSerialized]
    public static GameObject Gatya2;
    [System.NonSerialized]
    public Animator G2_ani;
    [System.NonSerialized]
    public SpriteRenderer G2_sprit;
    [System.NonSerialized]
    public SpriteRenderer G2_sprit2;
    [System.NonSerialized]
    public RectTransform G2_panel;
    [System.NonSerialized]
    public Image G2_icon;
    [System.NonSerialized]
    public Image G2_rankimage;
    [System.NonSerialized]
    public Text G2_name;
    [System.NonSerialized]
    public Text G2_rank;
    [System.NonSerialized]
    public Text G2_info;
    [System.NonSerialized]
    public Text G2_no;

    /// <summary>
    /// Scratch values for case 3 of Update: i is the drawn entry's index into g_tbl1 and j is its
    /// rank minus 2.
    /// </summary>
    int i;
    int j;

    string filename;

    //---------------------------------
    void Awake()
    {

        //ガチャ1
        Gatya1 = transform.Find("Gatya1").gameObject;
        // Children are found by fixed path names, so renaming or moving any of these objects makes
        // Find return null and Awake throw.
        G1_ani1 = transform.Find("Gatya1/menu_shop_gacha02").gameObject.GetComponent<Animator>();
        G1_ani2 = transform.Find("Gatya1/menu_shop_gacha04").gameObject.GetComponent<Animator>();
        G1_panel = transform.Find("Gatya1/Canvas/Panel").gameObject.GetComponent<RectTransform>();

        //ガチャ2
        Gatya2 = transform.Find("Gacha2").gameObject;
        // The second stage's animator sits on its root object, while the first stage uses two
        // child animators.
        G2_ani = Gatya2.GetComponent<Animator>();
        G2_sprit = transform.Find("Gacha2/menu_shop_gacha_icon001").gameObject.GetComponent<SpriteRenderer>();
        G2_sprit2 = transform.Find("Gacha2/menu_shop_gacha_rarity4").gameObject.GetComponent<SpriteRenderer>();
        G2_panel = transform.Find("Gacha2/Canvas/Panel").gameObject.GetComponent<RectTransform>();
        G2_icon = transform.Find("Gacha2/Canvas/Panel/base/Icon").gameObject.GetComponent<Image>();
        G2_rankimage = transform.Find("Gacha2/Canvas/Panel/base/Rankimage").gameObject.GetComponent<Image>();
        G2_name = transform.Find("Gacha2/Canvas/Panel/base/Name").gameObject.GetComponent<Text>();
        G2_rank = transform.Find("Gacha2/Canvas/Panel/base/Rank/hoshi").gameObject.GetComponent<Text>();
        G2_info = transform.Find("Gacha2/Canvas/Panel/base/Info").gameObject.GetComponent<Text>();
        G2_no = transform.Find("Gacha2/Canvas/Panel/base/No").gameObject.GetComponent<Text>();

        //文字セット
        Text te;
        // Button captions come from the shared name table, entries 32 and 33.
        te = transform.Find("Gatya1/Canvas/Panel/Button/Text").gameObject.GetComponent<Text>(); te.text = Game_Main.UI_Names.list[32].name;
        te = transform.Find("Gacha2/Canvas/Panel/Button/Text").gameObject.GetComponent<Text>(); te.text = Game_Main.UI_Names.list[33].name;
    }

    //---------------------------------
    void Start()
    {
        // Both stages start hidden until Update sees Gatya_flag set to 1.
        Gatya1.SetActive(false);
        Gatya2.SetActive(false);
    }

    //---------------------------------
    void Update()
    {
        // Value 1 starts a run. Value 2 waits for gatya1_End to set 3, and value 4 waits for
        // gatya2_End to set 0 or 3.
        switch (Game_Main.Gatya_flag)
        {
            case 0: break;

            //ガチャ1
            case 1:

                Gatya1.SetActive(true);
                // Resets stage one to the origin, because case 3 parks it at x 10, with its panel
                // at 1136, before hiding it.
                Gatya1 .GetComponent<Transform>().position = new Vector3(0.0f, 0.0f, 0.0f);
                G1_panel.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                G1_ani1.SetTrigger("start");
                G1_ani2.SetTrigger("start");

                // The menu scroll stays hidden for the whole run until gatya2_End restores it
                // after the last entry.
                UI_main.scroll3.SetActive(false);

                // Advancing to 2 makes later frames skip this case, so the triggers fire once per
                // run.
                Game_Main.Gatya_flag++;
                break;

            case 2: break;

            case 3:

                // gatya_tbl is read from the end: with gatya_kaisu 3 the entries come out at
                // indexes 2, 1, then 0.
                i = Game_Main.gatya_tbl[Game_Main.gatya_kaisu - 1];
                Game_Main.gatya_kaisu--;

                // Index i is zero-based while the file numbers start at 1 and use three digits, so
                // i 4 loads png/menu_shop_gacha_icon005.
                filename = string.Format("png/menu_shop_gacha_icon{0:000}", (i + 1));
                G2_sprit.sprite = Resources.Load<Sprite>(filename);
                G2_icon.sprite = Resources.Load<Sprite>(filename);

                // j is rank minus 2 and the rarity file number is j + 1, so rank 3 gives j 1 and
                // loads png/menu_shop_gacha_rarity2.
                j = Game_Main.g_tbl1.list[i].rank - 2;
                filename = string.Format("png/menu_shop_gacha_rarity{0:0}", (j + 1));
                G2_sprit2.sprite = Resources.Load<Sprite>(filename);
                G2_rankimage.sprite = Resources.Load<Sprite>(filename);

                G2_name.text = Game_Main.g_tbl1.list[i].name;
                G2_info.text = Game_Main.g_tbl1.list[i].kai;
                G2_no.text = string.Format("NO.{0:000}", (i + 1));
                // The star count equals the rank for ranks 2 to 4; every other rank, including any
                // below 2, falls through to five stars.
                if (j == 0)
                {
                    G2_rank.text = "★★";
                }
                else if (j == 1)
                {
                    G2_rank.text = "★★★";
                }
                else if (j == 2)
                {
                    G2_rank.text = "★★★★";
                }
                else
                {
                    G2_rank.text = "★★★★★";
                }
                // Stage two is shown at the origin while stage one is parked at the same
                // off-screen positions gatya2_End later uses for stage two.
                Gatya2.SetActive(true);
                Gatya2.GetComponent<Transform>().position = new Vector3(0.0f, 0.0f, 0.0f);
                G2_panel.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Gatya1.GetComponent<Transform>().position = new Vector3(10.0f, 0.0f, 0.0f);
                G1_panel.localPosition = new Vector3(1136.0f, 0.0f, 0.0f);
                Gatya1.SetActive(false);

                //ガチャ2始動
                G2_ani.SetTrigger("start");
                UI_SE.SE(6);

                // Moves to 4, an even value the default case leaves alone, so the frame loop waits
                // for gatya2_End.
                Game_Main.Gatya_flag++;
                break;

            default:
                // Odd values other than 1 and 3 step to the next even wait state; even values stay
                // put.
                if (Game_Main.Gatya_flag % 2 == 1)
                {
                    Game_Main.Gatya_flag++;
                }
                break;
        }
    }

    //ガチャ1終了
    public static void gatya1_End()
    {
        // Static, so it can be called without an instance; it touches only static state, handing
        // control to case 3 of Update.
        Game_Main.Gatya_flag = 3;
        UI_SE.STOP(5);
    }
    
    //ガチャ2終了
    public void gatya2_End()
    {
        UI_SE.STOP(6);
        UI_SE.SE(0);

        // gatya_kaisu was already decremented in case 3, so zero here means the entry just shown
        // was the last one.
        if (Game_Main.gatya_kaisu <= 0)
        {
            Game_Main.Gatya_flag = 0;

            Gatya2.GetComponent<Transform>().position = new Vector3(10.0f, 0.0f, 0.0f);
            G2_panel.localPosition = new Vector3(1136.0f, 0.0f, 0.0f);
            Gatya2.SetActive(false);

            UI_main.scroll3.SetActive(true);
            UI_BGM.UNPAUSE(3.0f);
        }
        else
        {
            // Entries remain, so Update draws the next one on the following frame.
            Game_Main.Gatya_flag = 3;
        }
    }



}
