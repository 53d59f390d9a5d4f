/*
 * Connects game code to banner, interstitial and rewarded-video ads. Awake caches two ad
 * components found by scene object name, and Start registers this GameObject to receive video
 * status callbacks. IntersAd shows an interstitial only while UnityNetwork.isConnecting is true,
 * records the mode and sets Game_Main.AD_flg, which each interstitial callback clears. Movie_play
 * pauses the music before playing a reward video, and MovieRewardCallback later updates Video,
 * Game_Main.douga_flg and the music from the reported status.
 */
using UnityEngine;
using System.Collections;
using AdFurikun.ADF_Json;

public class Adfuri : MonoBehaviour{

	public static  AdfurikunUtility AU;
	AdfurikunMovieRewardUtility AU2;

	/// <summary>
	/// Mode from the most recent IntersAd call, read when the ad closes to decide whether
	/// Game_Main.IntersAd_cnt is reset.
	/// </summary>
	public static int IntersAd_flg;

	void Awake()
	{
		// GameObject.Find matches the exact object name, so a renamed or absent object makes
		// GetComponent throw here.
		AU = GameObject.Find ("AdfurikunUtility").GetComponent<AdfurikunUtility> ();
		AU2 = GameObject.Find ("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>();			
	}
	
	void Start () {
		// Start runs after every Awake, so the component looked up in Awake is already assigned
		// here.
		AU2.setMovieRewardSrcObject (gameObject);
	}
    
	public static void BannerAd(bool flg){
		if (flg) AU.showBannerAd(0);
		else AU.hideBannerAd(0);
	}

	public void IntersAd(int mode){
		if (UnityNetwork.isConnecting) {
			IntersAd_flg = mode;
			Game_Main.AD_flg = true;
			AU.showIntersAd(gameObject,0);		
		} 
	}

	public void Movie_play(){
		UI_BGM.PAUSE ();
		AU2.playMovieReward ();
	}

	public void AdfurikunIntersAdClose(int index){
		// Only mode 0 resets the interstitial counter; any other mode leaves it unchanged.
		if(IntersAd_flg == 0) Game_Main.IntersAd_cnt = 0;
		Game_Main.AD_flg = false;
	}

	public void AdfurikunIntersAdNotDisplayed(int index){
		Game_Main.AD_flg = false;
	}

	public void AdfurikunIntersAdCustomClose(int index){
		Game_Main.AD_flg = false;
	}

	/// <summary>
	/// 動画リワードの状態が変わった時に呼ばれるコールバック
	/// </summary>
	void MovieRewardCallback(ArrayList vars) 
	{				
		// The first element is a boxed int, which must be unboxed as int before the enum cast.
		int status = (int)vars[0];
		AdfurikunMovieRewardUtility.ADF_MovieStatus adfStatus = (AdfurikunMovieRewardUtility.ADF_MovieStatus)status;
		
		switch(adfStatus)
		{
             
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			//動画を閉じた時に呼ばれる(Closeボタン)
			Video.Video_end();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:
			//動画リワード終了後に呼ばれる(ただし、最後まで視聴を行ったときのみ)

            Game_Main.douga_flg = -1;
		    UI_BGM.UNPAUSE(3);
			break;
		// FAIL has no break, so it runs the NONE branch: error shown, douga_flg reset to -1, music
		// resumed.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAIL:
			//動画リワード再生に失敗
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NONE:
			//配信用のパラメータが無く、動画が再生に出来ない
            Video.Video_error();
            Game_Main.douga_flg = -1;
		    UI_BGM.UNPAUSE(3);
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.READY:
			//動画リワード再生準備が完了された時に呼ばれる
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY:
			//動画リワード再生直前に呼ばれる
			Video.Video_play();
			break;
		}
		
		return;
	}

}
