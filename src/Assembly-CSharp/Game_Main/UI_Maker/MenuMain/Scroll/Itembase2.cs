/*
 * Builds and refreshes a second 20-row shop list whose purchases raise Game_Main.buki_p from 0 to
 * its cap of 4. Awake clones the row prefab, binds each button to Button_s with its own row
 * number, appends a dummy row and runs a full UI2_Reload. UI2_Reload derives each row's price,
 * attack text and button state from buki_p, the matching waza_p entry and money. Button_s charges
 * that same price, raises buki_p and refreshes. A higher buki_p also feeds the multiplier that
 * Itembase1 applies to attack through UI_Sub.bairitu.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Numerics;

public class Itembase2 : MonoBehaviour
{
    [SerializeField]
    private RectTransform prefab;   // プレハブ
    [SerializeField]
    private RectTransform prefab_Dummy;   // プレハブ

    RectTransform item;
    GameObject go;
    Text te;

    string filename;

    int i;
    int j;

    Button bt;

    [System.NonSerialized]
    private GameObject[] items = new GameObject[20];    // 生成されたViewを格納しておく.

    BigInteger big =new BigInteger();

    BigInteger big2 = new BigInteger();

    /// <summary>
    /// Price multipliers applied cumulatively from index 0 to buki_p: level 0 costs base × 200,
    /// level 1 base × 4000, level 2 base × 120000 and level 3 base × 4800000; the final 1 keeps the
    /// level-4 figure equal to level 3's.
    /// </summary>
    int[] bai = new int[] { 200, 20, 30, 40, 1 };
    //---------------------------------
    void Awake()
    {
        //ボタンセット 
        for (i = 0; i < 20; i++)
        {
            // Prefabを生成
            item = Instantiate(prefab) as RectTransform;
            item.name = "Item" + i.ToString();
            item.SetParent(transform, false);

            //ボタン登録
            bt = item.Find("Button").GetComponent<Button>();
            // A fresh local is captured so each button keeps its own row number rather than the
            // loop's final value.
            int no = i;
            bt.onClick.AddListener(() => { Button_s(no); });

            // リストに入れておく
            items[i] = item.gameObject;
        }

        //ダミー
        item = Instantiate(prefab_Dummy) as RectTransform;
        item.SetParent(transform, false);

        //画面更新
        UI2_Reload(0);

    }


    //---------------------------------
    //画面表示
    public void UI2_Reload(int mode)
    {
        int t;
        // flag turns 1 at the first row whose waza entry is unbought, so only that row shows its
        // Release text and later unbought rows are hidden.
        int flag = 0;
        for (i = 0; i < 20; i++)
        {
            //選択
            item = transform.Find("Item" + i.ToString()) as RectTransform;

            if (mode == 0)
            {
                //名前
                go = item.Find("Name").gameObject;
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].name;
            }

            //攻撃力
            go = item.Find("ATK").gameObject;
            // buki_p 0 to 4 selects lv1 to lv5; any other value leaves the text as it was.
            if (Game_Main.buki_p[i] == 0)
            {
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].lv1;
            }
            else if (Game_Main.buki_p[i] == 1)
            {
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].lv2;
            }
            else if (Game_Main.buki_p[i] == 2)
            {
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].lv3;
            }
            else if (Game_Main.buki_p[i] == 3)
            {
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].lv4;
            }
            else if (Game_Main.buki_p[i] == 4)
            {
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].lv5;
            }

            //値段
            go = item.Find("MoneyBase/Price").gameObject;

            // The base is the row's waza value at level 1 times waza_tbl bai; the loop multiplies
            // in bai[0] through bai[buki_p], so buki_p must stay within 0 to 4.
            big = UI_Sub.waza_atai(i, 1) * Game_Main.waza_tbl.list[i].bai;
            for (j = 0; j <= Game_Main.buki_p[i]; j++)
            {
                big *= bai[j];
            }

            if (Game_Main.buki_p[i] >= 4)
            {
                go.GetComponent<Text>().text = "------------";
            }
            else
            {
                // A truncating percentage discount: with multi_shop 10, a price of 4000 becomes
                // 3600.
                if (Game_Main.multi_shop != 0)
                {
                    big2 = big * Game_Main.multi_shop / 100;
                    big -= big2;
                }

                go.GetComponent<Text>().text = UI_Sub.keta(big);
            }

            //LV表示
            go = item.Find("LV").gameObject;
            // Single digits against the cap, e.g. LV 2/4.
            go.GetComponent<Text>().text = string.Format("LV {0:0}/{1:0}", Game_Main.buki_p[i],4);

            //OFF表示
            go = item.Find("OFF").gameObject;
            if (Game_Main.multi_shop == 0)
            {
                go.GetComponent<Image>().enabled = false;
            }
            else
            {
                go.GetComponent<Image>().enabled = true;
            }

            if (mode == 0)
            {
                //画像設定
                go = item.Find("Button/B_Image").gameObject;
                filename = string.Format("png/menu_weapon_icon{0:00}", i + 1);
                go.GetComponent<Image>().sprite = Resources.Load<Sprite>(filename);
            }

            //ボタン表示
            go = item.Find("Button/B_Text").gameObject;
            if (Game_Main.buki_p[i] == 0)
            {
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[2].name;
            }
            else if (Game_Main.buki_p[i] >= 4)
            {
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[4].name;
            }
            else
            {
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[3].name;
            }

            //ボタン制御
            t = 3;
            // The row state depends on the matching waza_p entry, not on buki_p: 3 buyable, 2
            // unaffordable, 0 the first locked row, 1 a later locked row, which is hidden.
            if (Game_Main.waza_p[i] == 0)
            {
                t = 0;
                if (flag != 0)
                {
                    t = 1;
                }
            }

            if (t == 3)
            {
                // At the cap this still runs, but it only affects t, since buki_p >= 4 disables
                // the button below.
                big = UI_Sub.keta_s(big);
                if (Game_Main.money < big)
                {
                    t = 2;
                }
            }

            //アイテム表示制御
            if (t == 1)
            {
                items[i].SetActive(false);
            }
            else
            {
                items[i].SetActive(true);
            }

            //メッセージ表示
            if (t == 0)
            {
                flag = 1;

                //解放条件表示
                go = item.Find("Release").gameObject;
                go.GetComponent<Text>().enabled = true;
                go.GetComponent<Text>().text = Game_Main.buki_tbl.list[i].kai;
            }
            else
            {
                go = item.Find("Release").gameObject;
                go.GetComponent<Text>().enabled = false;
            }

            //ボタン有効
            if (Game_Main.buki_p[i] >= 4 || t <= 2)
            {
                // Interactable only for a buyable row under the cap; Button_s charges without
                // checking money.
                bt = item.Find("Button").gameObject.GetComponent<Button>();
                bt.interactable = false;
            }
            else
            {
                bt = item.Find("Button").gameObject.GetComponent<Button>();
                bt.interactable = true;
            }

        }
    }

    //---------------------------------
    //ボタン処理
    public void Button_s(int no)
    {
        //UI動作中は押せない
        if (Game_Main.UI_flag % 10 != 0)
        {
            // Clicks are dropped whenever UI_flag is not a multiple of 10.
            return;
        }

        UI_SE.SE(3);

        // Recomputes the price exactly as UI2_Reload does, so the charge matches the shown amount.
        big = UI_Sub.waza_atai(no, 1) * Game_Main.waza_tbl.list[no].bai;
        for (j = 0; j <= Game_Main.buki_p[no]; j++)
        {
            big *= bai[j];
        }
        if (Game_Main.multi_shop != 0)
        {
            big2 = big * Game_Main.multi_shop / 100;
            big -= big2;
        }

        big = UI_Sub.keta_s(big);

        // Passing the negated price to money_s deducts it.
        UI_Sub.money_s((BigInteger)big* (-1));

        //レベル進める
        Game_Main.buki_p[no]++;

        //レベル表示更新
        UI2_Reload(1);

        //掛け算済み攻撃力セット
        UI_Sub.attack_make(true);

        //エフェクト再生
        item = transform.Find("Item" + no.ToString()) as RectTransform;
        // Plays the row's particle effect, found through the name Awake assigned.
        item.Find("Effect").gameObject.GetComponent<ParticleSystem>().Play();
    }

}
