/*
 * Sets the shared Game_Main.op_flg to 2 when anime_End is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/* ここから（No.14）ロゴ画面 */

public class Logo : MonoBehaviour {

	public void anime_End(){
		Game_Main.op_flg=2;			
	}
}
/* ここまで */
