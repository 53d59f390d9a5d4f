/*
 * Loads eight menu sound clips in Awake and plays or stops them by index through a shared
 * SoundManager, so SE(0) plays the first listed file.
 */
using UnityEngine;

public class UI_SE : MonoBehaviour
{

	public GameObject goSeManager;										// SEを管理するゲームオブジェクトを入格納する変数
	[System.NonSerialized] public static SoundManager seManager;		// ゲームオブジェクトから呼び出していたSoundManagerクラスを格納する変数


	/// <summary>
	/// The array size, the loop bound in Awake and the file list must all stay at eight entries,
	/// with indices matching file order.
	/// </summary>
	public static AudioClip[] seClips = new AudioClip[8];				// SEのAudioClipを格納する配列
    private string[] filename = new string [] { "Sound/SoundMenuOK", "Sound/SoundMenuCancel", "Sound/SoundMenuNG","Sound/SoundMenuBuy"
    , "Sound/SoundMenuGacha01", "Sound/SoundMenuGacha02", "Sound/SoundMenuGacha03", "Sound/SoundSNS" };	// SEファイルのファイル名を格納する文字列の配列


	void Awake()
	{
		// SEのAuidoClipを全て取得して配列に登録
		for (int i = 0; i < 8; i++)
		{
			seClips[i] = (AudioClip)Resources.Load(filename[i]);
		}

		// ゲームオブジェクトからSEを管理するコンポーネントを取得して変数に登録
		seManager = goSeManager.GetComponent<SoundManager>();
	}


	// SEを流すstaticメソッド
	public static void SE(int no)
	{
		// 配列からno番目のAudioClipを取り出して、そのAudioClipを流すメソッドを呼び出している
		seManager.PlayOneShot(seClips[no], 1.0f);
	}


    // SEを止めるstaticメソッド
    public static void STOP(int no)
    {
        // 配列からno番目のAudioClipを取り出して、そのAudioClipを止めるメソッドを呼び出している
        seManager.Stop(seClips[no], 0.0f);
    }

}
