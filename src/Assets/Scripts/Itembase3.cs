/*
 * Builds a shop list of nine purchasable rows and connects six of them to an in-app purchase
 * controller. Awake creates the rows from a prefab, wires each row's button to Button_s with its
 * row index, and fills all texts through UI3_Reload(0); later calls with mode 1 refresh only the
 * values that can change. Rows 0–2 cost in-game diamonds (nedan) and show Game_Main.ATK_now scaled
 * by bairitu, while rows 3–8 map to item_ID[row-3], whose prices and availability arrive in
 * OnInitialized after InitializeIAP succeeds. ProcessPurchase credits diamonds through item_grant,
 * which redraws the list and saves. The fields i, j, item, go and bt act as scratch variables
 * shared by every method that loops or looks up UI objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Numerics;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class Itembase3 : MonoBehaviour, IIAPListener
{
    [SerializeField]
    private RectTransform prefab;
    [SerializeField]
    private RectTransform prefab_Dummy;
    [NonSerialized]
    public Tapjoymain tap;
    private IIAPController iapController;
    /// <summary>
    /// Store product IDs; index k belongs to shop row k+3, to item_price[k] and
    /// item_availableToPurchase[k], and to the amount credited by item_grant(k).
    /// </summary>
    private string[] item_ID = { "item1.diamond1", "item1.diamond2", "item1.diamond3", "item1.diamond4", "item1.diamond5", "item1.diamond6" };
    /// <summary>
    /// Price text per product; Awake fills it with dashes, and OnInitialized replaces each entry
    /// with the store's localized price when the product ID matches.
    /// </summary>
    private string[] item_price = new string[6];
    private bool[] item_availableToPurchase = new bool[6];
    /// <summary>
    /// storeSpecificId of the product most recently sent to the store; InitializeIAP clears it, and
    /// ValidateReceipt compares receipts against it.
    /// </summary>
    private string purchasedID;
    private int m_SelectedItemIndex;
    private RectTransform item;
    private GameObject go;
    private Text te;
    private string filename;
    /// <summary>
    /// Diamond cost of rows 0–2; for example, row 1's button is enabled only while
    /// Game_Main.diamond is at least 900.
    /// </summary>
    public static int[] nedan = { 300, 900, 1800 };
    /// <summary>
    /// Multiplier for rows 0–2 applied to Game_Main.ATK_now; with ATK_now 50, row 2 shows and
    /// announces 50000.
    /// </summary>
    public static int[] bairitu = { 100, 400, 1000 };
    BigInteger big;
    BigInteger big2;
    /// <summary>
    /// Shared loop counter; any method that runs a loop overwrites it.
    /// </summary>
    int i;
    /// <summary>
    /// Enable flag in UI3_Reload: 1 leaves the row's button usable, 0 disables it.
    /// </summary>
    int j;
    Button bt;
    long now;
    void Awake()
    {
        for (i = 0; i < item_ID.Length; i++)
        {
            item_price[i] = "------------";
            item_availableToPurchase[i] = false;
        }

        for (i = 0; i < 9; i++)
        {
            item = Instantiate(prefab);

            item.name = "Item" + i.ToString();
            item.SetParent(transform, false);
            bt = item.Find("Button").GetComponent<Button>();
            // Copies the index into a fresh local that shadows the field j, so each lambda keeps
            // its own row number instead of the loop's final value.
            int j = i;
            bt.onClick.AddListener(() => { Button_s(j); });
        }

        // Dummy row is added after the nine item rows, so it sits below them under the same
        // parent.
        item = Instantiate(prefab_Dummy);
        item.SetParent(transform, false);

        // Runs before any store data exists, so rows 3–8 show dashes and stay disabled until
        // OnInitialized refreshes them.
        UI3_Reload(0);

        // tap is found by GameObject name; ProcessPurchase and OW_button use it, so it must exist
        // before a purchase completes.
        tap = GameObject.Find("Tapjoymain").GetComponent<Tapjoymain>();
    }

    /// <summary>
    /// Mode 0 sets every label, icon and bubble; any other mode only updates the Top panel's
    /// visibility, the row 0–2 names, price texts and button states.
    /// </summary>
    public void UI3_Reload(int mode)
    {
        if (mode == 0)//初期化
        {
            item = (RectTransform)transform.Find("Top");
            go = item.Find("base/Midashi").gameObject;
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[23].name;

            go = item.Find("base/H_text1").gameObject;
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[24].name;

            go = item.Find("base/H_text2").gameObject;
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[25].name;

            go = item.Find("base/Button3/Text1").gameObject;
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[26].name;

            go = item.Find("base/Button3/Text2").gameObject;
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[27].name;
        }
        go = transform.Find("Top").gameObject;
        // The Top panel is visible only while Game_Main.gatya is nonzero, and this check runs in
        // every mode.
        if (Game_Main.gatya == 0)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }

        item = (RectTransform)transform.Find("OW");
        if (mode == 0)
        {
            go = item.Find("Name").gameObject;
            go.GetComponent<Text>().text = Game_Main.shop_tbl.list[10].name;

            go = item.Find("ATK").gameObject;
            go.GetComponent<Text>().text = Game_Main.shop_tbl.list[10].kai;

            go = item.Find("MoneyBase/Price").gameObject;
            go.GetComponent<Text>().text = Game_Main.shop_tbl.list[10].ko;

            go = item.Find("Button/B_Text").gameObject;
            go.GetComponent<Text>().text = Game_Main.UI_Names.list[2].name;
        }

        bt = item.Find("Button").gameObject.GetComponent<Button>();

        for (i = 0; i < 9; i++)
        {
            item = (RectTransform)transform.Find("Item" + i.ToString());
            go = item.Find("Name").gameObject;
            // Names of rows 0–2 are rebuilt on every call because they include the current attack
            // value times bairitu, formatted by UI_Sub.keta.
            if (i >= 0 && i <= 2)
            {
                big2 = Game_Main.ATK_now;
                big2 = Game_Main.ATK_now * bairitu[i];
                go.GetComponent<Text>().text = Game_Main.shop_tbl.list[i].name + UI_Sub.keta(big2) + Game_Main.UI_Names.list[29].name;
                go.GetComponent<Text>().color = new Color32(255, 168, 0, 255);
            }
            else if (mode == 0)
            {
                go.GetComponent<Text>().text = Game_Main.shop_tbl.list[i].name;
                if (i == 9) { go.GetComponent<Text>().color = new Color32(16, 139, 0, 255); }
                else { go.GetComponent<Text>().color = new Color32(33, 138, 206, 255); }
            }

            if (mode == 0)
            {
                go = item.Find("ATK").gameObject;
                go.GetComponent<Text>().text = Game_Main.shop_tbl.list[i].kai;
            }

            // Rows 0–2 show a coin icon and their diamond cost, while the other rows hide the coin
            // and show the store price from item_price[i-3].
            if (i >= 0 && i <= 2)
            {
                go = item.Find("MoneyBase/Coin").gameObject;
                go.SetActive(true);
                go = item.Find("MoneyBase/Price").gameObject;
                go.GetComponent<Text>().text = nedan[i].ToString();
            }
            else
            {
                go = item.Find("MoneyBase/Coin").gameObject;
                go.SetActive(false);

                go = item.Find("MoneyBase/Price").gameObject;
                if (i == 9)    //ラストワード
                {
                    go.GetComponent<Text>().text = "------------";
                }
                else
                {
                    go.GetComponent<Text>().text = item_price[i - 3];
                }
            }

            if (mode == 0)
            {
                bt = item.Find("Button").gameObject.GetComponent<Button>();

                go = item.Find("Button/B_Image").gameObject;
                if (i >= 0 && i <= 2)
                {
                    // Icon numbers are zero-padded to two digits: rows 0–2 use 07–09 and rows 3–8
                    // use 01–06, so row 4 loads "png/menu_shop_05icon02".
                    filename = string.Format("png/menu_shop_05icon{0:00}", i + 7);
                }
                else if (i >= 3 && i <= 8)
                {
                    filename = string.Format("png/menu_shop_05icon{0:00}", i - 2);
                }
                else
                {
                    filename = string.Format("png/menu_shop_05icon{0:00}", i + 1);
                }
                go.GetComponent<Image>().sprite = Resources.Load<Sprite>(filename);

                go = item.Find("Button/B_Text").gameObject;
                go.GetComponent<Text>().text = Game_Main.UI_Names.list[28].name;

                go = item.Find("fukidashi/Text").gameObject;
                go.GetComponent<Text>().text = Game_Main.shop_tbl.list[i].ko;

                go = item.Find("fukidashi").gameObject;
                // Only rows 4 through 8 show the speech bubble, which holds shop_tbl's ko text.
                if (i >= 4 && i <= 8) { go.SetActive(true); }
                else { go.SetActive(false); }
            }

            // A row starts enabled. A diamond row is disabled when it costs more than the diamonds
            // held, for example 850 diamonds against row 1's 900, and a store row is disabled when
            // its product is unavailable.
            j = 1;
            if (i >= 0 && i <= 2)
            {
                if (Game_Main.diamond < nedan[i]) { j = 0; }
            }
            else if (i == 9)    //ラストワード
            {
                j = 0;
            }
            else if (!item_availableToPurchase[i - 3])
            {
                j = 0;
            }

            bt = item.Find("Button").gameObject.GetComponent<Button>();
            if (j == 0)
            {
                bt.interactable = false;
                // The icon is a separate Image, so it is tinted by hand with the button's disabled
                // or normal color to match the interactable state.
                item.Find("Button/B_Image").gameObject.GetComponent<Image>().color = bt.colors.disabledColor;
            }
            else
            {
                bt.interactable = true;
                item.Find("Button/B_Image").gameObject.GetComponent<Image>().color = bt.colors.normalColor;
            }
        }
    }

    /// <summary>
    /// Dispatches by button number: 0–2 open a confirmation dialog, 3–8 start a store purchase, 10
    /// and 11 check diamonds and UI_Sub.nokori() before dialogs 103 or 105, and 12 switches to the
    /// collection view.
    /// </summary>
    public void Button_s(int no)
    {
        // The last digit of UI_flag must be 0; for example 60 passes and 61 blocks every button
        // here.
        if (Game_Main.UI_flag % 10 == 0)//ダイアログ無し時のみ操作可
        {
            if (no < 10)
            {
                if (no < 3)
                {
                    UI_SE.SE(0);
                    // Gives each diamond row its own dialog: row 0 uses 107, row 1 uses 109 and
                    // row 2 uses 111.
                    Game_Main.Dialog_flag = 107 + (no * 2);
                    diatexe_set2(no);
                }
                else if (no < 9)
                {
                    // Rows 3–8 set dialog 119 and then ask the store to buy item_ID[no-3]; for
                    // example, row 5 buys the third ID.
                    Game_Main.Dialog_flag = 119;
                    InitiatePurchase(item_ID[no - 3]);
                }
                else
                {
                }
            }
            else if(no == 10)
            {
                if (Game_Main.diamond < 300)
                {
                    UI_SE.SE(2);
                    Game_Main.Dialog_flag = 101;
                    Dailog_Main.dailog_text = Game_Main.Dialog_text.list[2].name; //ダイア足りない
                }
                else if (UI_Sub.nokori() > 0)
                {
                    UI_SE.SE(0);
                    Game_Main.Dialog_flag = 103;
                }
                else
                {
                    UI_SE.SE(2);
                    Game_Main.Dialog_flag = 101;
                    Dailog_Main.dailog_text = Game_Main.Dialog_text.list[5].name; //10召喚中
                }
            }
            else if(no == 11)
            {
                if (Game_Main.diamond < 3000)
                {
                    UI_SE.SE(2);
                    Game_Main.Dialog_flag = 101;
                    Dailog_Main.dailog_text = Game_Main.Dialog_text.list[2].name; //ダイア足りない
                }
                else if (UI_Sub.nokori() > 10)
                {
                    UI_SE.SE(0);
                    Game_Main.Dialog_flag = 105;
                }
                else
                {
                    UI_SE.SE(2);
                    Game_Main.Dialog_flag = 101;
                    Dailog_Main.dailog_text = Game_Main.Dialog_text.list[6].name; //50召喚中
                }
            }
            else if(no == 12)
            {
                UI_SE.SE(0);
                UI_main.scroll5.SetActive(true);
                UI_main.collection.SetActive(true);
                UI_main.collection.GetComponent<Transform>().localPosition = new Vector3(0f, -235f, 0f);
                UI_main.collection_bak.SetActive(true);
                UI_main.collection_bak.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, 0f);
                // The collection grid is set up and reloaded before the shop scroll, hero and
                // bottom UI are hidden.
                UI_main.items5.masu_int();
                UI_main.items5.UI5_Reload(1);
                UI_main.scroll5.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                UI_main.scroll3.SetActive(false);
                UI_main.hero.SetActive(false);
                UI_main.UI_b.SetActive(false);
                Game_Main.UI_flag = 60;//重要なUI
            }
        }
    }
    public void diatexe_set(int no)
    {
        // Builds the granted-amount message by placing the number between Dialog_text entries 9
        // and 10.
        Dailog_Main.dailog_text = Game_Main.Dialog_text.list[9].name + no.ToString() + Game_Main.Dialog_text.list[10].name;
    }
    public void diatexe_set2(int no)
    {
        // Uses the same ATK_now × bairitu product as the row names, so the dialog matches the
        // value shown in the list.
        big2 = Game_Main.ATK_now;
        big2 = Game_Main.ATK_now * bairitu[no];
        Dailog_Main.dailog_text = Game_Main.Dialog_text.list[11].name + nedan[no].ToString()
                                    + Game_Main.Dialog_text.list[12].name + UI_Sub.keta(big2) + Game_Main.Dialog_text.list[13].name;
    }
    /// <summary>
    /// Credits 300, 600, 1200, 4200, 7600 or 14000 diamonds for products 0–5, opens dialog 101,
    /// refreshes the list so button states follow the new balance, and sets the message.
    /// SaveData.Save runs for every number, including one that matches no product.
    /// </summary>
    public void item_grant(int no)
    {
        if (no == 0)
        {
            Game_Main.diamond += 300;
            Game_Main.Dialog_flag = 101;
            UI3_Reload(1);
            diatexe_set(300);
        }
        else if (no == 1)
        {
            Game_Main.diamond += 600;
            Game_Main.Dialog_flag = 101;
            UI3_Reload(1);
            diatexe_set(600);
        }
        else if (no == 2)
        {
            Game_Main.diamond += 1200;
            Game_Main.Dialog_flag = 101;
            UI3_Reload(1);
            diatexe_set(1200);
        }
        else if (no == 3)
        {
            Game_Main.diamond += 4200;
            Game_Main.Dialog_flag = 101;
            UI3_Reload(1);
            diatexe_set(4200);
        }
        else if (no == 4)
        {
            Game_Main.diamond += 7600;
            Game_Main.Dialog_flag = 101;
            UI3_Reload(1);
            diatexe_set(7600);
        }
        else if (no == 5)
        {
            Game_Main.diamond += 14000;
            Game_Main.Dialog_flag = 101;
            UI3_Reload(1);
            diatexe_set(14000);
        }

        SaveData.Save();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void InitializeIAP()
    {
        // When offline this returns before fetching the controller, so iapController keeps its
        // previous value.
        if (!UnityNetwork.isConnecting)
        {
            return;
        }
        iapController = IAPManager.GetIAPController();
        // The key handed to the controller is the Base64 form of GooglePlayTangle's bytes, from
        // GetGooglePublicKey.
        var cbk = GetGooglePublicKey();

        // Initialization is requested only when a controller exists and reports that it is not
        // initialized yet, so repeated calls are harmless once it succeeds.
        if (iapController != null && !(iapController.IsInitialized()))
        {
            purchasedID = null;
            iapController.InitializeIAP(this, ItemIDSet.Data, cbk);
        }
    }

    /// <summary>
    /// Matches each store product to item_ID with an ordinal comparison. Products without a match
    /// are ignored, and IDs the store does not return keep their dashes and stay disabled.
    /// </summary>
    public void OnInitialized()
    {
        var itemList = iapController.GetProductsAll();
        foreach (Product item in itemList)
        {
            for (i = 0; i < item_ID.Length; i++)
            {
                if (item_ID[i].Equals(item.definition.id, StringComparison.Ordinal))
                {
                    item_availableToPurchase[i] = item.availableToPurchase;
                    item_price[i] = item.metadata.localizedPriceString;
                    break;
                }
            }
        }
        // Mode 1 redraws the price texts and enables the rows whose products can now be bought.
        UI3_Reload(1);
    }

    /// <summary>
    /// 初期化に失敗したとき.
    /// </summary>
    /// <param name="error">Error.</param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// Looks up the Product by its ID on the controller and passes it to the overload below.
    /// </summary>
    public void InitiatePurchase(string id)
    {
        var item = iapController.GetProductWithID(id);
        InitiatePurchase(item);
    }

    /// <summary>
    /// 購入処理開始.
    /// </summary>
    /// <param name="item">Item.</param>
    public void InitiatePurchase(Product item)
    {
        // When offline, shows Dialog_text entry 7 in dialog 101 and does not contact the store.
        if (!UnityNetwork.isConnecting)
        {
            Game_Main.Dialog_flag = 101;
            Dailog_Main.dailog_text = Game_Main.Dialog_text.list[7].name;
            return;
        }
        if (item != null && item.availableToPurchase)
        {
            // Consumables can always be bought again; other product types are sent to the store
            // only if they carry no receipt yet.
            if (item.definition.type == ProductType.Consumable || !item.hasReceipt)
            {
                // Records the store-specific ID before the purchase starts, because
                // ValidateReceipt matches receipts against it.
                purchasedID = item.definition.storeSpecificId;
                iapController.InitiatePurchase(item);
            }
        }
    }

    /// <summary>
    /// 購入処理を行う.
    /// </summary>
    /// <param name="e">E.</param>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Finds the product's index in item_ID, grants it and reports it to tap. The result is
        // Complete even when no ID matches, so the store treats every delivered transaction as
        // finished.
        Product item = e.purchasedProduct;
        for (i = 0; i < item_ID.Length; i++)
        {
            if (item_ID[i].Equals(item.definition.id, StringComparison.Ordinal))
            {
                item_grant(i);
                tap.TrackPurchase(item);
                break;
            }
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// レシートの検証.
    /// </summary>
    /// <returns><c>true</c>, if receipt was validated, <c>false</c> otherwise.</returns>
    /// <param name="e">E.</param>
    private bool ValidateReceipt(PurchaseEventArgs e)
    {
        // Returns true only when a validated receipt has the purchase's transaction ID and
        // purchasedID is either null or equal to both the product's storeSpecificId and the
        // receipt's productID; an IAPSecurityException leaves the result false.
        bool validated = false;

        // The validator is built from the Google Play and Apple tangle data and the app's bundle
        // identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
        try
        {
            IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);
            foreach (IPurchaseReceipt productReceipt in result)
            {
                var arg = e.purchasedProduct;
                if (purchasedID == null || (purchasedID.Equals(arg.definition.storeSpecificId) && purchasedID.Equals(productReceipt.productID)))
                {
                    if (arg.transactionID.Equals(productReceipt.transactionID))
                    {
                        validated = true;
                        break;
                    }
                }
            }
        }
        catch (IAPSecurityException)
        {
        }

        return validated;
    }

    /// <summary>
    /// 購入失敗.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="r">失敗理由.</param>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // Every listed reason opens dialog 101: UserCancelled shows Dialog_text entry 22 and all
        // others show entry 8, while any unlisted reason leaves the dialog state unchanged.
        switch (r)
        {
            case PurchaseFailureReason.DuplicateTransaction:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[8].name;
                break;
            case PurchaseFailureReason.ExistingPurchasePending:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[8].name;
                break;
            case PurchaseFailureReason.PaymentDeclined:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[8].name;
                break;
            case PurchaseFailureReason.ProductUnavailable:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[8].name;
                break;
            case PurchaseFailureReason.UserCancelled:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[22].name;
                break;
            case PurchaseFailureReason.PurchasingUnavailable:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[8].name;
                break;
            case PurchaseFailureReason.SignatureInvalid:
                Game_Main.Dialog_flag = 101;
                Dailog_Main.dailog_text = Game_Main.Dialog_text.list[8].name;
                break;
        }
    }

    public void OnDeferred(Product item)
    {
    }

    /// <summary>
    /// 復旧.
    /// </summary>
    public void RestoreTransactions()
    {
        // Restoring requires a network connection and is skipped otherwise, like initialization.
        if (!UnityNetwork.isConnecting)
        {
            return;
        }
        iapController.RestoreTransactions();
    }

    public void OnTransactionsRestored(bool success)
    {
        if (success)
        {
            Product[] itemList = iapController.GetProductsAll();
            foreach (Product item in itemList)
            {
                if (item.definition.type == ProductType.Consumable && item.hasReceipt)
                {
                }
                if (item.availableToPurchase)
                {
                }
            }
        }
    }

    /// <summary>
    /// 公開鍵の取得
    /// </summary>
    /// <returns>The google public key.</returns>
    private static string GetGooglePublicKey()
    {
        // Converts the GooglePlayTangle bytes to a Base64 string for InitializeIAP.
        byte[] bytes = GooglePlayTangle.Data();
        var str = Convert.ToBase64String(bytes);
        return str;
    }
    public void OW_button()
    {
        // Forwards to tap.OW_open, which relies on tap having been found in Awake.
        tap.OW_open();
    }
}
