/*
 * Sets a static game over flag to 1 at start, 2 at finish.
 */
using UnityEngine;

public class GameOverAnimation : MonoBehaviour
{
	public void OnAnimationStart()
	{
		Game_Main.Gameover_flag = 1;
	}

	public void OnAnimationFinished()
	{
		Game_Main.Gameover_flag = 2;
	}
}
