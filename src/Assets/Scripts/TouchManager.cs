/*
 * Turns a mouse press and release into a swipe vector and hits the enemy with it. During an auto
 * rush, it attacks by itself every 0.2 s, alternating left and right. Attacks are dropped while
 * the enemy isn't attackable, the game is over, or the UI, dialog or ad flags are set. At zero hp,
 * the next hit becomes the finishing blow with its own effects.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	[SerializeField] Enemy enemy;
	[SerializeField] GameObject goEffectManager;
	[SerializeField] GameObject goCutIn;

	private EffectManager effectManager;
	private Vector3 touchStartPosition;
	private bool isTouching;

	private bool isAutoRush;
	private float autoRushTime, autoAttackTime;
	private float autoDirection = 1.0f;
	readonly float AUTO_ATTACK_INTERVAL = 0.2f;

	void Awake()
	{
		// goEffectManager must carry an EffectManager, because the component is fetched once here.
		effectManager = goEffectManager.GetComponent<EffectManager>();
	}

	void Update()
	{
		if (isAutoRush)
		{
			AutoRush();
			return;
		}

		//フリック
		if (Input.GetMouseButtonDown(0))
		{
			touchStartPosition = Input.mousePosition;
			isTouching = true;
		}
		else if (Input.GetMouseButtonUp(0) && isTouching)
		{
			isTouching = false;
			Attack(Input.mousePosition - touchStartPosition);
		}
	}

	private void Attack(Vector3 vector)
	{
		if (!enemy.IsAttackable() || enemy.isGameOver || Game_Main.UI_flag != 0 || Game_Main.Dialog_flag != 0 || Game_Main.AD_flg)
		{
			return;
		}

		var position = enemy.transform.position;
		if (enemy.hp > 0)
		{
			enemy.Damaged(vector, Game_Main.ATK_now);
			effectManager.GenerateEffects(position, vector.x < 0, false);
		}
		else
		{
			//止めの一撃
			enemy.Finish(vector);
			effectManager.GenerateFinishEffects(position, vector.x < 0, enemy.isBoss);
		}
	}

	#region "オートラッシュ"
	public void startAutoRush(float time)
	{
		goCutIn.SetActive(true);
		isAutoRush = true;
		// Clearing isTouching stops a swipe that began before the rush from landing after it.
		isTouching = false;
		autoRushTime = time;
		autoAttackTime = 0.0f;
	}

	private void AutoRush()
	{
		autoRushTime -= Time.deltaTime;
		if (autoRushTime <= 0.0f)
		{
			isAutoRush = false;
			// When the time runs out, the rush ends and UI_main.auto_button is told.
			UI_main.auto_button();
			return;
		}

		//カットイン中は待つ
		autoAttackTime -= Time.deltaTime;
		// The timer keeps counting down while the cut-in shows, so the first attack lands on the
		// frame the cut-in hides.
		if (autoAttackTime <= 0.0f && !goCutIn.activeSelf)
		{
			autoAttackTime = AUTO_ATTACK_INTERVAL;
			// The direction flips before each hit. Starting from 1, the very first auto hit is
			// (-100,0,0), a leftward swipe.
			autoDirection = -autoDirection;
			Attack(new Vector3(100.0f * autoDirection, 0.0f, 0.0f));
		}
	}
	#endregion
}
