/*
 * Passes events, the user level, purchases and the offerwall through to TJ. kasou_get turns the
 * whole TJ currency balance into diamonds. It then opens a dialog naming the amount, reloads
 * scroll list 3 and saves.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Tapjoy;

public class Tapjoymain : MonoBehaviour{

	public void CustomEvent(string category, string name, long value){
		TJ.TrackEvent(category, name, value);
	}

	public void UserLevel(int level){
		TJ.SetUserLevel(level);
	}

	public void TrackPurchase(Product item){
		TJ.TrackPurchase(item.definition.id, item.metadata.localizedPriceString);
	}

	public void OW_open(){
		TJ.ShowOfferwall();
	}

	//仮想通貨をダイヤに
	public void kasou_get(){
		int kazu = TJ.GetCurrencyBalance();
		// With a balance of zero or less, nothing is spent, shown or saved.
		if (kazu > 0) {
			TJ.SpendCurrency(kazu);
			Game_Main.diamond += kazu;
			Game_Main.Dialog_flag = 101;
			Dailog_Main.dailog_text = Game_Main.Dialog_text.list[27].name + kazu.ToString() + Game_Main.Dialog_text.list[10].name;
			GameObject.Find("UI/MASK/UI_Scroll3/Vertical").GetComponent<Itembase3>().UI3_Reload(1);
			SaveData.Save();
		}
	}
}
