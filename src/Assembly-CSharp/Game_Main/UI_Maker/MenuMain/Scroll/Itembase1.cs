/*
 * Builds and refreshes a 20-row shop list, one row per entry of Game_Main.waza_tbl, where each
 * purchase raises Game_Main.waza_p by one level up to 999. Awake clones the row prefab, binds each
 * button to Button_s with its row number, appends a dummy row, then runs a full refresh and the
 * one-time catch-up bonus. UI1_Reload recomputes attack, price, level and button state for every
 * row from shared Game_Main state. Button_s charges the discounted price, raises the level, pays
 * any level bonus and refreshes. The fields i, big and big2 are scratch values shared by these
 * methods, so each call overwrites them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using System;
using System.Numerics;

public class Itembase1 : MonoBehaviour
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

    Button bt;

    [System.NonSerialized]
    private GameObject[] items = new GameObject[20];    // 生成されたViewを格納しておく.

    /// <summary>
    /// Bonus thresholds and payouts pair by index: reaching level lvup[k] pays lvup2[k] diamonds
    /// once, and Game_Main.waza_dia[no] counts how many thresholds row no has been paid for.
    /// </summary>
    int[] lvup = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 999 };
    int[] lvup2 = { 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 };

    BigInteger big = new BigInteger();

    BigInteger  big2 = new BigInteger();
    //---------------------------------
    void Awake()
    {
        //ボタンセット 
        for (i = 0; i < 20; i++)
        {
            // Prefabを生成
            item =Instantiate(prefab) as RectTransform;
            item.name = "Item" + i.ToString();
            item.SetParent(transform, false);

            //ボタン登録
            bt = item.Find("Button").GetComponent<Button>();
            // A fresh local is captured on each pass; capturing the field i instead would make
            // every button call Button_s(20) once the loop ends.
            int no = i;
            bt.onClick.AddListener(() => { Button_s(no); });

            // リストに入れておく
            items[i] = item.gameObject;
        }

        //ダミー
        item = Instantiate(prefab_Dummy) as RectTransform;
        // The dummy row is parented last, so it sits after all 20 item rows in the child order.
        item.SetParent(transform, false);

        //画面更新
        UI1_Reload(0);
        // Runs after the first refresh and does nothing unless waza_dia_all is 0.
        All_lvup();
    }

    //---------------------------------
    //画面表示
    public void UI1_Reload(int mode)
    {
        for (i = 0; i < 20;i++)
        {
            //選択
            item = items[i].GetComponent<RectTransform>();

            // Mode 0 also sets the name and icon, which never change; mode 1 updates only what a
            // purchase can change.
            if(mode==0)
            {
                //名前
                go = item.Find("Name").gameObject;
                go.GetComponent<Text>().text = Game_Main.waza_tbl.list[i].name;
            }

            //攻撃力
            go = item.Find("ATK").gameObject;
            // The attack shown is for the next level, waza_p + 1, scaled by UI_Sub.bairitu at the
            // row's buki_p when that is above 0.
            big2 = UI_Sub.waza_atai(i, Game_Main.waza_p[i]+1);
            if (Game_Main.buki_p[i] > 0)
            {
                big2 *= UI_Sub.bairitu[Game_Main.buki_p[i]];
            }
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[0].name + " " + UI_Sub.keta(big2);

            //値段
            go = item.Find("MoneyBase/Price").gameObject;
            // Price of the next level. With multi_shop 20, a price of 1000 loses 1000 * 20 / 100 =
            // 200 and shows 800; BigInteger division drops any fraction.
            big =UI_Sub.waza_nedan(i, Game_Main.waza_p[i]);
            if (Game_Main.waza_p[i]>=999)
            {
                go.GetComponent<Text>().text = "------------";
            }
            else
            {
                if (Game_Main.multi_shop!=0)
                {
                    big2 = big * Game_Main.multi_shop / 100;
                    big -= big2;
                }

                go.GetComponent<Text>().text = UI_Sub.keta(big);
            }

            //LV表示
            go = item.Find("LV").gameObject;
            // The level is padded to three digits against the fixed cap, e.g. LV 005/999.
            go.GetComponent<Text>().text = string.Format("LV {0:000}/{1:000}", Game_Main.waza_p[i], 999);

            //OFF表示
            go = item.Find("OFF").gameObject;
            // The OFF badge shows exactly when a multi_shop discount applies.
            if (Game_Main.multi_shop==0)
            {
                go.GetComponent<Image>().enabled=false;
            }
            else
            {
                go.GetComponent<Image>().enabled=true;
            }

            if(mode==0)
            {
                //画像設定
                go = item.Find("Button/B_Image").gameObject;
                filename = string.Format("png/menu_pow_icon{0:00}", i + 1);
                go.GetComponent<Image>().sprite = Resources.Load<Sprite>(filename);
            }

            //ボタン表示
            go = item.Find("Button/B_Text").gameObject;
            // The caption uses name entry 2 for an unbought row, entry 4 at the cap and entry 3
            // otherwise.
            if (Game_Main.waza_p[i]==0)
            {
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[2].name;
            }
            else if (Game_Main.waza_p[i]>=999)
            {
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[4].name;
            }
            else
            {
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[3].name;
            }

            //ボタン制御
            int t = 3;
            if(i!=0 && Game_Main.waza_p[i]==0)
            {
                t = 1;
                if(Game_Main.waza_p[i-1]>0)
                {
                    t = 0;
                    if(Game_Main.waza_p[i - 1]>=Game_Main.waza_tbl.list[i].kailv)
                    {
                        t = 3;
                    }
                }
            }

            // big still holds the discounted price from above; it goes through UI_Sub.keta_s
            // before being compared with Game_Main.money.
            if(t==3 && Game_Main.waza_p[i]<999)
            {
                big = UI_Sub.keta_s(big);
                if(Game_Main.money <big)
                {
                    t = 2;
                }
            }

            //アイテム表示制御
            if(t==1)
            {
                items[i].SetActive(false);
            }
            else
            {
                items[i].SetActive(true);
            }

            //メッセージ表示
            if (t==0)
            {
                //解放条件表示
                go = item.Find("Release").gameObject;
                go.GetComponent<Text>().enabled = true;
                go.GetComponent<Text>().text = Game_Main.waza_tbl.list[i].kai;
            }
            else
            {
                go = item.Find("Release").gameObject;
                go.GetComponent<Text>().enabled = false;
            }

            //ボタン有効
            if (Game_Main.waza_p[i] >= 999 || t<=2)
            {
                // Only a buyable row under the cap stays clickable; Button_s charges without
                // checking money and relies on this state.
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
            // Any UI_flag that is not a multiple of 10 drops the click, e.g. 20 passes and 15 does
            // not.
            return;
        }

        UI_SE.SE(3);

        // The price is recomputed the same way UI1_Reload does, so the charge matches the shown
        // amount after keta_s.
        big = UI_Sub.waza_nedan(no, Game_Main.waza_p[no]);
        if (Game_Main.multi_shop != 0)
        {
            big2 = big * Game_Main.multi_shop / 100;
            big -= big2;
        }
        big = UI_Sub.keta_s(big);

        // Passing the negated price to money_s deducts it.
        UI_Sub.money_s((BigInteger)big*(-1));

        //レベル進める
        Game_Main.waza_p[no]++;
        // Must follow the increment, since lvup_bonus compares the new level against the
        // thresholds.
        lvup_bonus(no);

        //レベル表示更新
        UI1_Reload(1);

        //掛け算済み攻撃力セット
        UI_Sub.attack_make(true);

        //エフェクト再生
        item = transform.Find("Item" + no.ToString()) as RectTransform;
        // The row is found by the name Awake gave it, and its particle effect is played.
        item.Find("Effect").gameObject.GetComponent<ParticleSystem>().Play();

    }

    //---------------------------------
    //ボーナス処理
    //No0から数えて100Lvupで30ダイヤ入手(ただし10回まで)
    public void lvup_bonus(int no)
    {
        // Starting at waza_dia[no] skips thresholds already paid. With waza_dia 0 and level 100,
        // this pays 30 and sets waza_dia to 1. Each payout saves and overwrites the dialog text,
        // so only the last threshold crossed is shown.
        for (i=Game_Main.waza_dia[no];i< lvup.Length;i++)
        {
            if(Game_Main.waza_p[no]>=lvup[i])
            {
                Game_Main.waza_dia[no]= i+1;
                Game_Main.diamond += (BigInteger)lvup2[i];

                //セーブ
                SaveData.Save();

                //ダイヤモンドボーナスを表示
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.waza_tbl.list[no].name + Game_Main.Dialog_text.list[29].name + lvup[i].ToString() + Game_Main.Dialog_text.list[30].name + lvup2[i].ToString() + Game_Main.Dialog_text.list[31].name;
            }
        }
    }

    //---------------------------------
    //一括ボーナス処理
    //No0から数えて100Lvupで30ダイヤ入手(ただし10回まで)
    public void All_lvup()
    {
        int no;
        // The local i shadows the field, so this method leaves the field i untouched.
        int i;
        int num = 0;

        // Runs only while waza_dia_all is 0, then sets it to 1 and saves, even when nothing was
        // paid.
        if (Game_Main.waza_dia_all==0)
        {
            for (no = 0; no < Game_Main.waza_p.Length; no++)
            {
                for (i = 0; i < lvup.Length; i++)
                {
                    // Thresholds already recorded are skipped. At level 250 with waza_dia 0, the
                    // loop records 2 and adds 60.
                    if (Game_Main.waza_dia[no] > i)
                    {
                        continue;
                    }

                    if (Game_Main.waza_p[no] >= lvup[i])
                    {
                        Game_Main.waza_dia[no] = i + 1;    //調べたフラグを立てる
                        num += lvup2[i];
                    }

                }
            }

            //ダイヤモンドボーナスを入れる
            if (num > 0)
            {
                // All payouts are added as one sum with a single dialog, unlike lvup_bonus, which
                // announces each threshold.
                Game_Main.diamond += num;
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[42].name + num.ToString() + Game_Main.Dialog_text.list[43].name;
            }

            Game_Main.waza_dia_all = 1;

            //セーブ
            SaveData.Save();
        }
    }
}
