/*
 * Exposes static pause and resume calls for all sounds on a SoundManager taken in Awake from an
 * inspector-assigned object; the optional time is passed on to UnPauseAll.
 */
using UnityEngine;

public class UI_BGM : MonoBehaviour
{

	public GameObject goSeManager;										// SEを管理するゲームオブジェクトを入格納する変数
	[System.NonSerialized] public static SoundManager seManager;		// ゲームオブジェクトから呼び出していたSoundManagerクラスを格納する変数


	void Awake()
	{
		// ゲームオブジェクトからBGMを管理するコンポーネントを取得して変数に登録
		seManager = goSeManager.GetComponent<SoundManager>();
	}


    //止める。
    public static void PAUSE()
    {
        seManager.PauseAll(0.0f);
    }
    //動かす。
    public static void UNPAUSE()
    {
        seManager.UnPauseAll(0.0f);
    }
    public static void UNPAUSE(float time)
    {
        seManager.UnPauseAll(time);
    }
	
}
