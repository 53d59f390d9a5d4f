/*
 * Drives a modal dialog panel from the shared integer Game_Main.Dialog_flag. Update polls the flag
 * every frame, and an odd value selects a layout and a text. Dialog_make shows that layout and
 * increments the flag to the next even value, so the same dialog is not rebuilt on the next frame.
 * Button_s reads that even value to decide what the pressed button does. It usually hides the
 * panel and sets the flag to 0, or sets another odd value such as 101 to chain a follow-up message
 * stored in dailog_text. The Twitter and Facebook callbacks chain their result messages the same
 * way.
 */
using System.Numerics;
using System;
using UnityEngine;
using UnityEngine.UI;
using Tapjoy;

public class Dailog_Main : MonoBehaviour
{
    /// <summary>
    /// Back is the container that is shown or hidden. Type1 to Type4 are the layouts under it, and
    /// Dialog_make activates only one of them at a time. Type2 has two buttons and Type4 has three.
    /// These fields are NonSerialized, so they are filled in Awake rather than in the inspector.
    /// </summary>
    [NonSerialized] public GameObject Back, Type1, Type2, Type3, Type4;
    /// <summary>
    /// A scratch reference, reassigned to whichever Text is about to be written.
    /// </summary>
    Text moji;
    /// <summary>
    /// Holds the coin reward of a shop purchase so that it can also be formatted into the follow-up
    /// message.
    /// </summary>
    BigInteger big = new BigInteger();
    /// <summary>
    /// The message shown when Dialog_make receives no == -1, and always for type 4. Button_s and
    /// the callbacks set it before they set an odd flag.
    /// </summary>
    public static string dailog_text;

    void Awake()
    {
        // The lookups run in Awake so the public references exist before other components use
        // them. If a path is missing, Find returns null and the .gameObject access throws.
        Back = transform.Find("Back").gameObject;
        Type1 = transform.Find("Back/Type1").gameObject;
        Type2 = transform.Find("Back/Type2").gameObject;
        Type3 = transform.Find("Back/Type3").gameObject;
        Type4 = transform.Find("Back/Type4").gameObject;
    }

    void Start()
    {
        // Sets the labels that never change: the Type1 button and every Type4 text. The Type2
        // button labels are written in Dialog_make instead, because types 1 and 4 label them
        // differently.
        moji = transform.Find("Back/Type1/Button/Text").gameObject.GetComponent<Text>();
        moji.text = Game_Main.UI_Names.list[22].name;
        moji = transform.Find("Back/Type4/Base/Text").gameObject.GetComponent<Text>();
        moji.text = Game_Main.Dialog_text.list[32].name;
        moji = transform.Find("Back/Type4/Button1/Text").gameObject.GetComponent<Text>();
        moji.text = Game_Main.Dialog_text.list[33].name;
        moji = transform.Find("Back/Type4/Button2/Text").gameObject.GetComponent<Text>();
        moji.text = Game_Main.Dialog_text.list[34].name;
        moji = transform.Find("Back/Type4/Button3/Text").gameObject.GetComponent<Text>();
        moji.text = Game_Main.Dialog_text.list[35].name;

        // Everything stays hidden until the flag requests a dialog.
        Back.SetActive(false);
        Type1.SetActive(false);
        Type2.SetActive(false);
        Type3.SetActive(false);
        Type4.SetActive(false);
    }

    void Update()
    {
        // 0 means idle, an odd value requests a dialog, and an even value means a dialog is open
        // and waiting for a button. An odd value not listed here, such as 5, is left unchanged.
        int flag = Game_Main.Dialog_flag;
        if (flag != 0 && (flag % 2) == 1) {
            if (flag == 1) {
                Dialog_make(0, 0);
            } else if (flag == 3) {
                // Flag 3 is reached only after the flag 2 message is closed. Initialize runs
                // before message 1 is shown.
                Game_Main.Initialize();
                Dialog_make(0, 1);
            } else if (flag == 101) {
                // 101 is the generic one-button message built from dailog_text. Pressing its
                // button gives flag 102, which just closes it.
                Dialog_make(0, -1);
            } else if (flag == 103) {
                Dialog_make(1, 3);
            } else if (flag == 105) {
                Dialog_make(1, 4);
            } else if (flag == 107 || flag == 109 || flag == 111) {
                // The three shop purchases share the yes/no layout, and their question was already
                // put into dailog_text.
                Dialog_make(1, -1);
            } else if (flag == 113) {
                // Boss逃げる
                Dialog_make(1, 19);
            } else if (flag == 115) {
                // ゲームオーバー辞める
                Dialog_make(0, -1);
            } else if (flag == 117) {
                // ゲームオーバー続ける
                Dialog_make(1, 20);
            } else if (flag == 119) {
                Dialog_make(2, 23);
            } else if (flag == 121) {
                // The review dialog uses the three-button layout with the fixed texts set in
                // Start.
                Dialog_make(3, -1);
            } else if (flag == 123) {
                // A yes/no dialog with alternative button labels.
                Dialog_make(4, -1);
            } else if (flag == 125) {
                Dialog_make(1, 44);
            } else if (flag == 127) {
                Dialog_make(1, 45);
            } else if (flag == 129) {
                // 129 is the second Twitter confirmation. Its text was chosen in the flag 126
                // branch of Button_s.
                Dialog_make(1, -1);
            } else if (flag == 131) {
                Dialog_make(2, 53);
            } else if (flag == 133) {
                Dialog_make(1, 54);
            }
        }
    }

    /// <summary>
    /// type 0 is Type1, 1 is Type2 with labels UI_Names 20 and 21, 2 is Type3, 3 is Type4, and 4 is
    /// Type2 with labels 75 and 76. no indexes Dialog_text.list, or is -1 to use dailog_text. A
    /// type outside 0 to 4 still shows an empty Back and increments the flag.
    /// </summary>
    void Dialog_make(int type,int no)
    {
        // Hiding every layout first stops a previous layout from staying visible when one dialog
        // chains into another.
        Type1.SetActive(false);
        Type2.SetActive(false);
        Type3.SetActive(false);
        Type4.SetActive(false);
        Back.SetActive(true);
        // Showing moves Back to y 582 and Button_s moves it to -1000, so both its position and its
        // active state change on each open and close.
        Back.GetComponent<RectTransform>().localPosition = new Vector3(0f, 582f, 0f);
        if (type==0) {
            Type1.SetActive(true);
            moji = transform.Find("Back/Type1/Base/Text").gameObject.GetComponent<Text>();
            if (no==-1) {
                moji.text = Dailog_Main.dailog_text;
            } else {
                moji.text = Game_Main.Dialog_text.list[no].name;
            } 
        } else if (type == 1) {
            Type2.SetActive(true);
            moji = transform.Find("Back/Type2/Button1/Text").gameObject.GetComponent<Text>();
            moji.text = Game_Main.UI_Names.list[20].name;
            moji = transform.Find("Back/Type2/Button2/Text").gameObject.GetComponent<Text>();
            moji.text = Game_Main.UI_Names.list[21].name;
            moji = transform.Find("Back/Type2/Base/Text").gameObject.GetComponent<Text>();
            if (no == -1) {
                moji.text = Dailog_Main.dailog_text;
            } else {
                moji.text = Game_Main.Dialog_text.list[no].name;
            }
        } else if (type == 2) {
            Type3.SetActive(true);
            moji = transform.Find("Back/Type3/Base/Text").gameObject.GetComponent<Text>();
            if (no == -1) {
                moji.text = Dailog_Main.dailog_text;
            } else {
                moji.text = Game_Main.Dialog_text.list[no].name;
            }
        } else if (type == 3) {
            Type4.SetActive(true);
        } else if (type == 4) {
            Type2.SetActive(true);
            moji = transform.Find("Back/Type2/Button1/Text").gameObject.GetComponent<Text>();
            moji.text = Game_Main.UI_Names.list[75].name;
            moji = transform.Find("Back/Type2/Button2/Text").gameObject.GetComponent<Text>();
            moji.text = Game_Main.UI_Names.list[76].name;
            moji = transform.Find("Back/Type2/Base/Text").gameObject.GetComponent<Text>();
            moji.text = Dailog_Main.dailog_text;
        }
        // For example, 103 becomes 104, which Button_s treats as the single gacha confirmation.
        Game_Main.Dialog_flag++;
    }

    //----------------------ボタンを押したとき-----------------------
    public void Button_s(int no)
    {
        // Back is hidden on every press, whatever the branch. In two-button dialogs no == 0
        // confirms and any other value cancels. A branch that sets an odd flag makes Update open a
        // new dialog on the next frame.
        Back.SetActive(false);
        Back.GetComponent<RectTransform>().localPosition = new Vector3(0f, -1000f, 0f);
        // Closing the flag 2 message moves on to 3, which makes Update call Initialize and show
        // message 1. Closing the flag 4 message saves.
        if (Game_Main.Dialog_flag == 2) {
            UI_SE2.SE(0);
            Type1.SetActive(false);
            Game_Main.Dialog_flag = 3;
        } else if (Game_Main.Dialog_flag == 4) {
            // セーブ云々
            UI_SE2.SE(0);
            Type1.SetActive(false);
            Game_Main.Dialog_flag = 0;//停止値へ
            SaveData.Save();
        } else if (Game_Main.Dialog_flag == 104) {
            // ガチャ用確認ダイアログ
            if (no == 0) {
                UI_SE.SE(4);
                UI_SE.SE(5);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
                UI_BGM.PAUSE();
                // The single pull costs 300 diamonds, deducted before gatya_make(1) and Gatya_flag
                // are set. The save happens only after the Tapjoy events.
                Game_Main.diamond -= 300;
                UI_Sub.gatya_make(1);
                Game_Main.Gatya_flag = 1; //ガチャスタートフラグ
                //Tapjoy計測開始---------------------------------------------------------------------
                GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Gacha", "Gacha_1ren", 1);
                // The extra event fires when nokori returns 0 after this pull.
                if (UI_Sub.nokori() == 0) {
                    GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Gacha", "Gacha_comp", 1);
                }
                SaveData.Save();
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 106) {
            // ガチャ用確認ダイアログ
            if (no == 0) {
                UI_SE.SE(4);
                UI_SE.SE(5);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
                UI_BGM.PAUSE();
                // The 11-pull path mirrors the single pull but costs 3000 and calls
                // gatya_make(11).
                Game_Main.diamond -= 3000;
                UI_Sub.gatya_make(11);
                Game_Main.Gatya_flag = 1; //ガチャスタートフラグ
                //Tapjoy計測開始---------------------------------------------------------------------
                GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Gacha", "Gacha_11ren", 1);
                if (UI_Sub.nokori() == 0) {
                    GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Gacha", "Gacha_comp", 1);
                }
                SaveData.Save();
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 108 || Game_Main.Dialog_flag == 110 || Game_Main.Dialog_flag == 112) {
            // ショップ購入用確認ダイアログ
            if (no == 0) {
                UI_SE.SE(3);
                Type2.SetActive(false);
                big = Game_Main.ATK_now;
                // (flag - 108) / 2 maps 108 to 0, 110 to 1 and 112 to 2 in both bairitu and nedan.
                // For example, at flag 110 the reward is ATK_now * bairitu[1] and the cost is
                // nedan[1].
                big *= Itembase3.bairitu[(Game_Main.Dialog_flag - 108) / 2];
                UI_Sub.money_s(big);
                Game_Main.diamond -= Itembase3.nedan[(Game_Main.Dialog_flag - 108) / 2];

                if (Game_Main.Dialog_flag == 108) {
                    //Tapjoy計測開始---------------------------------------------------------------------
                    GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Shop", "Shop_coinA", 1);
                }
                else if (Game_Main.Dialog_flag == 110) {
                    //Tapjoy計測開始---------------------------------------------------------------------
                    GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Shop", "Shop_coinB", 1);
                }
                else if (Game_Main.Dialog_flag == 112) {
                    //Tapjoy計測開始---------------------------------------------------------------------
                    GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Shop", "Shop_coinC", 1);
                }

                SaveData.Save();
                // After saving, the shop list is reloaded. Flag 101 then shows the result message,
                // made of list[14], the formatted reward and list[15].
                GameObject.Find("UI/MASK/UI_Scroll3/Vertical").GetComponent<Itembase3>().UI3_Reload(1);
                Game_Main.Dialog_flag = 101;
                dailog_text = Game_Main.Dialog_text.list[14].name + UI_Sub.keta(big) + Game_Main.Dialog_text.list[15].name;
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 114) {
            // ボス逃げるダイアログ
            if (no == 0) {
                UI_SE.SE(0);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
                // Confirming the boss escape costs 30 diamonds, then gameover_douga2 runs.
                Game_Main.diamond -= 30;
                SaveData.Save();
                GameObject.Find("UI").GetComponent<UI_main>().gameover_douga2();
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 116) {
            // ゲームオーバー辞めるダイアログ
            UI_SE.SE(1);
            Type1.SetActive(false);
            // The one-button game-over message closes and starts gameover_douga1.
            Game_Main.Dialog_flag = 0;
            GameObject.Find("UI").GetComponent<UI_main>().gameover_douga1();
        } else if (Game_Main.Dialog_flag == 118) {
            // ゲームオーバー続けるダイアログ
            if (no == 0) {
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
                // Continuing needs at least 30 diamonds. Otherwise the flag, just set to 0, is
                // overwritten with 101 to show message 21 instead of closing.
                if (Game_Main.diamond >= 30) {
                    UI_SE.SE(0);
                    Game_Main.diamond -= 30;
                    //Tapjoy計測開始---------------------------------------------------------------------
                    GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("Battle", "BT_Autorush", 1);
                    SaveData.Save();
                    UI_main.auto_start();
                } else {
                    UI_SE.SE(2);
                    Game_Main.Dialog_flag = 101;
                    dailog_text = Game_Main.Dialog_text.list[21].name;
                }
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 122) {
            // レビューダイアログ
            if (no == 0) {
                Type4.SetActive(false);
                // no 0 opens the review URL and sets review to 1, no 1 sets review to 0 and no 2
                // sets it to 1. The save below runs for any no, including values outside 0 to 2.
                Game_Main.review = 1; // やめる
                Game_Main.Dialog_flag = 0;//停止値へ
                Application.OpenURL(Game_Main.UI_Names.list[67].name);
            } else if (no == 1) {
                UI_SE.SE(1);
                Type4.SetActive(false);
                Game_Main.review = 0;//丁寧に聞く
                Game_Main.Dialog_flag = 0;//停止値へ
            } else if (no == 2) {
                UI_SE.SE(1);
                Type4.SetActive(false);
                Game_Main.review = 1; // やめる
                Game_Main.Dialog_flag = 0;//停止値へ
            }
            SaveData.Save();
        } else if (Game_Main.Dialog_flag == 124) {
            // ダイヤ追加動画ダイアログ
            if (no == 0) {
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
                // Confirming opens video 2. The flag returns to idle straight away.
                Video.Video_open(2);
            } else if (no == 1) {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 126) {
            // twitterダイアログ
            if (no == 0) {
                UI_SE.SE(0);
                Type2.SetActive(false);
                // Chains to 129, with text chosen by offset 50 + twitter_kazu. For example,
                // twitter_kazu 1 gives list[51].
                Game_Main.Dialog_flag = 129;
                dailog_text = Game_Main.Dialog_text.list[50 + Game_Main.twitter_kazu].name;
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 128) {
            // Facebookダイアログ
            if (no == 0) {
                string subject = Game_Main.UI_Names.list[81].name;
                string body = Game_Main.UI_Names.list[82].name;
                string app_id = Game_Main.UI_Names.list[83].name;
                string url = Game_Main.UI_Names.list[84].name;
                Type2.SetActive(false);
                // Flag 131 is set before the share call, so Update shows message 53 in the Type3
                // layout while the share is pending. FacebookCallback later replaces the flag with
                // 101.
                Game_Main.Dialog_flag = 131;
                FacebookUtil.Share(subject, body, app_id, url, FacebookCallback);
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 130) {
            // twitter2ダイアログ
            if (no == 0) {
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 131;

                // The tweet text is chosen by offset 85 + twitter_kazu in UI_Names. As with
                // Facebook, flag 131 covers the wait until TwitterCallback runs.
                string tweetText = Game_Main.UI_Names.list[85 + Game_Main.twitter_kazu].name;
                TwitterUtil.Tweet(this, tweetText, TwitterCallback);
            }
            else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        } else if (Game_Main.Dialog_flag == 134) {
            // 終了ダイアログ
            if (no == 0) {
                // Saves before quitting so progress is written out first.
                SaveData.Save();
                Application.Quit();
            } else {
                UI_SE.SE(1);
                Type2.SetActive(false);
                Game_Main.Dialog_flag = 0;//停止値へ
            }
        }
        else if (Game_Main.Dialog_flag == 102) {
            // ちょっと待ってな
            UI_SE.SE(1);
            // Closes the generic 101 message.
            Type1.SetActive(false);
            Game_Main.Dialog_flag = 0;
        }
    }

    void TwitterCallback(bool success)
    {
        // Success grants 100 diamonds, counts the tweet, records the UI_Sub.tukihi value, saves
        // and reports the event. Failure only shows message 49. Both outcomes set 101 so the
        // result appears on the next frame.
        if (success) {
            Game_Main.Dialog_flag = 101;
            dailog_text = Game_Main.Dialog_text.list[48].name;
            Game_Main.diamond += 100;
            Game_Main.twitter_kazu++;
            Game_Main.twitter_date = UI_Sub.tukihi();
            SaveData.Save();
            //Tapjoy計測開始---------------------------------------------------------------------
            GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("SNS", "SNS_Twitter", 1);
        }
        else {
            Game_Main.Dialog_flag = 101;
            dailog_text = Game_Main.Dialog_text.list[49].name;
        }
    }

    void FacebookCallback(bool success)
    {
        // Same outcome handling as TwitterCallback, but it updates the Facebook counter and date
        // and sends the Facebook event.
        if (success) {
            Game_Main.Dialog_flag = 101;
            dailog_text = Game_Main.Dialog_text.list[48].name;
            Game_Main.diamond += 100;
            Game_Main.facebook_kazu++;
            Game_Main.facebook_date = UI_Sub.tukihi();
            SaveData.Save();
            //Tapjoy計測開始---------------------------------------------------------------------
            GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>().CustomEvent("SNS", "SNS_Facebook", 1);
        }
        else {
            Game_Main.Dialog_flag = 101;
            dailog_text = Game_Main.Dialog_text.list[49].name;
        }
    }

}
