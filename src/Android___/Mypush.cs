/*
 * Wraps a static Java plugin class. call_p schedules a notification only when
 * Game_Main.opt_push[0] is 0, while cancel_p forwards the cancel by id every time.
 */
using UnityEngine;
using UnityEngine.UI;

/* ここから（プッシュ通知修理）*/

public class Mypush : MonoBehaviour {
    //Unity
    public static void call_p( string title , string tuuti , string Message , int Time , int Id ) {
		//0=受信する
		//1=受信しない
		if (Game_Main.opt_push [0] == 0) {
            // using disposes the AndroidJavaClass handle after each call.
            using (AndroidJavaClass obj = new AndroidJavaClass("com.example.plugin.Mypushplugin")) {
                obj.CallStatic ("sendpush", new object[] {
					title , tuuti , Message , Time , Id
				});
            }
		}
	}
    public static void cancel_p(int Id)
    {
        using (AndroidJavaClass obj = new AndroidJavaClass("com.example.plugin.Mypushplugin")) {
            obj.CallStatic ("cancelpush" , new object[] {
				Id
			});
        }
	}
}
/* ここまで */
