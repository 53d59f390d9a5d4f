using UnityEngine;
using UnityEngine.UI;

public class Story : MonoBehaviour
{
	// ゲームオブジェクトを入れる変数
	[System.NonSerialized] public static GameObject go_story;
	[System.NonSerialized] public static Text moji;

	public static int Story_flag = 0;
	public static DB_N5 sc_dat;
	public static int end_flg = 0;

	static int step;

	void Awake()
	{
		go_story = this.transform.Find("bak").gameObject;
		moji = this.transform.Find("bak/Base/Text").gameObject.GetComponent<Text>();
	}

	void Start()
	{
		go_story.SetActive(false);
		this.transform.Find("bak/Button/Text").gameObject.GetComponent<Text>().text = Game_Main.UI_Names.list[68].name;
	}

	// ストーリー開始
	public static void Story_start(int z)
	{
		sc_dat = Resources.Load<DB_N5>("ScriptableObject/N5_story" + string.Format("{0:000}", z));
		step = 0;
		moji.text = sc_dat.list[step].text;
		go_story.SetActive(true);
		Story_flag = 1;
		end_flg = 0;
	}

	public void OnButton()
	{
		UI_SE.SE(0);

		step++;
		if (step < sc_dat.list.Count)
		{
			moji.text = sc_dat.list[step].text;
		}
		else
		{
			go_story.SetActive(false);
			Story_flag = 0;
			end_flg = 1;
		}
	}
}
