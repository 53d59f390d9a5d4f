/*
 * Drives one enemy through a stage of battles. InitStage copies a stage row from the serialized
 * data sets, InitBattle sets up each battle, and the last battle of a stage is the boss. Update
 * runs a per-frame state machine: APPEAR becomes IDLE, hits pass through DAMAGE and RETURN, and a
 * finishing blow goes FINISH, KNOCK_OUT, then DISAPPEAR. While the enemy object is inactive,
 * Update plays the stage story before the first battle. Damaged and Finish are called with a hit
 * direction and set the targets that Update's movement methods animate. Nothing runs until
 * RestartStage has been called once.
 */
using UnityEngine;
using System;
using System.Numerics;

public class Enemy : MonoBehaviour
{
	[SerializeField] DB_B001 StageDataSet;
	[SerializeField] DB_B002 EnemyListSet;
	[SerializeField] DB_B003 EnemyNameSet;

	/// <summary>
	/// Copy of the current stage's enemy asset numbers, filled by InitStage. GetEnemyIndex draws
	/// from a clone, so this array is not altered by the draw.
	/// </summary>
	private int[] enemyList;

	private bool hasAlreadyStarted;

	/// <summary>
	/// Remaining HP of the current enemy. Damaged clamps it to 0, and Finish proceeds only once it
	/// is 0 or less.
	/// </summary>
	public BigInteger hp { get; private set; }
	public bool isBoss { get; private set; }
	public bool isGameOver { get; private set; }

	private State state;
	private int battleCount, maxStage, stageNo;
	/// <summary>
	/// timeLimit is the boss countdown in seconds. InitStage resets it to the stage value, and it
	/// is sent to the UI in milliseconds.
	/// </summary>
	private float battleStartTime, timeLimit;

	private StageData stageData;
	private struct StageData
	{
		public int storyNo;
		public int numEnemy;
		public BigInteger enemyHP;
		public int bossHPFctor;
		public float timeLimit;
		public int bgID;
		public int enemylistID;
		public int normalBattleBgmID;
		public int bossID;
		public int bossBattleBgmID;
		public bool iBossStage;
	}

	public enum State
	{
		NONE,
		APPEAR,
		IDLE,
		DAMAGE,
		RETURN,
		FINISH,
		KNOCK_OUT,
		DISAPPEAR
	};

	private StoryState storyState;
	public enum StoryState
	{
		NONE,
		START,
		ACTIVE
	};

	/// <summary>
	/// homePositon is the resting spot captured in Awake. backwardPosition is the knock-back target
	/// during DAMAGE, but after Finish only the sign of its x is read by KnockOut.
	/// </summary>
	private Vector3 homePositon, backwardPosition, moveStartPosition;
	private Sprite spriteFinish;
	private float moveElapsedTime;

	[SerializeField] GameObject EnemyNormal, EnemyBoss;
	private GameObject goEnemyNormal;
	private GameObject enemy;

	private GameObject enemyNormal;
	private GameObject enemyBoss;

	[SerializeField] GameObject damageNumberManager;
	private DamageNumberManager damageManager;
	/// <summary>
	/// Damaged sums the damage of the frame here, and the next Update shows it as one number.
	/// </summary>
	private bool isDamaged;
	private BigInteger damageVale;

	[SerializeField] GameObject goBattleStart, goFinish, goBossAlert, goBossParticle;
	[SerializeField] GameObject goBossAlert1, goBossParticle1, goBossKO;
	[SerializeField] GameObject goBG, goBossBG, goGameOver, goCutIn;
	/// <summary>
	/// All three flags must be true before IsAttackable allows hits. Update sets each one once its
	/// tutorial, review or ad step is done or not needed.
	/// </summary>
	private bool checkedTutorial, checkedReview;

	/// <summary>
	/// Keys have the form stage-battle, and the position of a match is passed as the tutorial
	/// number.
	/// </summary>
	readonly string[] TUTOIAL_STAGE = {
			string.Empty, "1-1", "1-5", "2-1", "2-5", "4-1", "6-1", "15-1", "19-1"
		};
	readonly int[] REVIEW_STAGE = { 18, 54, 90, 131 };

	[SerializeField] GameObject goAdfurikun;
	private bool checkedAd;

	private SoundManager bgmManager, voiceManager;
	[SerializeField] GameObject goBgmManager, goSeManager, goVoiceManager;
	[SerializeField] AudioClip[] bgmNormalClips = new AudioClip[2];
	[SerializeField] AudioClip[] bgmBossClips = new AudioClip[3];
	[SerializeField] AudioClip bgmGameOverClip;
	[SerializeField] AudioClip bgmStoryClip;
	[SerializeField] AudioClip voiceGameOverClip;

	void Awake()
	{
		hasAlreadyStarted = false;
		bgmManager = goBgmManager.GetComponent<SoundManager>();
		voiceManager = goVoiceManager.GetComponent<SoundManager>();
		damageManager = damageNumberManager.GetComponent<DamageNumberManager>();
		isDamaged = false;
		damageVale = 0;

		// InitStage clamps stage numbers to this count, and clearing the boss of the last stage
		// replays that stage.
		maxStage = StageDataSet.list.Count;
		battleCount = 0;
		stageNo = 1;
		state = State.NONE;

		homePositon = this.transform.position;
		hp = 0;
		isGameOver = false;
		isBoss = false;

		// Both enemy prefabs are created once as inactive children, and InitBattle switches enemy
		// between them for each battle.
		enemyNormal = Instantiate(EnemyNormal) as GameObject;
		enemyNormal.transform.parent = this.transform;
		enemyNormal.SetActive(false);
		enemyBoss = Instantiate(EnemyBoss) as GameObject;
		enemyBoss.transform.parent = this.transform;
		enemyBoss.SetActive(false);

		enemy = enemyNormal;

		goBossAlert = goBossAlert1;
		goBossParticle = goBossParticle1;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (!hasAlreadyStarted)
		{
			return;
		}

		// Damage summed since the last frame is displayed before the reset further down.
		if (isDamaged)
		{
			damageManager.GenerateDamageNumber(damageVale);
		}

		// An inactive enemy means no battle is running: either the story is pending or playing, or
		// the first battle of a stage without a story has yet to start.
		if (!enemy.activeSelf)
		{
			//敵が非アクティブになってるならば
			if (storyState != StoryState.NONE)
			{
				//ストーリー開始
				if (storyState == StoryState.START)
				{
					// START plays the story once and moves to ACTIVE. ACTIVE then waits each frame
					// until the story reports its end, and the first battle is then set up.
					bgmManager.Play(bgmStoryClip, true, 0.5f);
					Story.Story_start(stageData.storyNo);
					storyState = StoryState.ACTIVE;
					goBossKO.SetActive(false);
				}
				else if (Story.end_flg != 0 && Story.Story_flag == 0)
				{
					//初期設定をいれる
					battleCount++;
					InitBattle(battleCount);
					storyState = StoryState.NONE;
				}
				return;
			}

			// With no story, battleCount 0 marks a fresh stage, so the first battle starts here
			// after InitStage.
			if ((stageData.storyNo == 0 && battleCount == 0))
			{
				//初期設定をいれる
				battleCount++;
				InitBattle(battleCount);
				goBossKO.SetActive(false);
				return;
			}
		}

		isDamaged = false;
		damageVale = 0;

		//チュートリアル中
		if (!checkedTutorial)
		{
			// Builds a key such as 2-5 for stage 2, battle 5. While the boss alert or the
			// battle-start banner is up, the tutorial waits and this check repeats next frame.
			var checking = string.Format("{0}-{1}", stageNo, battleCount);
			var index = Array.IndexOf(TUTOIAL_STAGE, checking);
			if (index > 0)
			{
				if (!goBossAlert.activeSelf && !goBattleStart.activeSelf)
				{
					checkedTutorial = true;
					Tutorial.Tutorial_start(index);
				}
			}
			else
			{
				checkedTutorial = true;
			}
		}

		//レビュー促進
		if (!checkedReview)
		{
			var checking = stageNo;
			var index = Array.IndexOf(REVIEW_STAGE, checking);

			// Runs only when InitBattle re-armed the check. A match also sets checkedAd, so no ad
			// follows the prompt in the same battle, and the prompt waits for the battle-start
			// banner to close.
			if (Game_Main.review == 0 && battleCount == 1 && index >= 0)
			{
				checkedAd = true;
				if (!goBattleStart.activeSelf)
				{
					UI_Sub.call_review();
					checkedReview = true;
				}
			}
			else
			{
				checkedReview = true;
			}
		}

		//広告
		if (!checkedAd)
		{
			// From stage 18 on, the first battle has a 50% chance of an ad: Range(0, 100) returns
			// 0 to 99, and 50 of those values pass.
			if (stageNo >= 18 && battleCount == 1)
			{
				if (!goBattleStart.activeSelf)
				{
					if (UnityEngine.Random.Range(0, 100) >= 50)
					{
						goAdfurikun.GetComponent<Adfuri>().IntersAd(1);
					}
					checkedAd = true;
				}
			}
			else
			{
				checkedAd = true;
			}
		}

		//ボス戦ならタイムリミットにより決着
		if (isBoss)
		{
			// The boss timer runs only when the alert is hidden or released, the enemy is idle or
			// reeling, the fight is undecided, and none of the overlay flags below is set.
			if (!goBossAlert.activeSelf || !goBossAlert.GetComponent<BossAlert>().isShutOut)
			{
				if (state == State.IDLE || state == State.DAMAGE || state == State.RETURN)
				{

					if (!isGameOver && hp > 0)
					{
						if (Game_Main.UI_flag == 0 && !goCutIn.activeSelf && Tutorial.Tutorial_flag == 0 && !Game_Main.AD_flg && !Sns.isActive)
						{
							if (Game_Main.Dialog_flag == 0 && Game_Main.douga_flg != 2)
							{
								timeLimit -= Time.deltaTime;
								if (timeLimit < 0.0f)
								{
									timeLimit = 0.0f;
								}
							}
						}

						UI_Sub.enemy_time_set((int)(timeLimit * 1000));
						// timeLimit is clamped to exactly 0.0 above, so this comparison fires when
						// the countdown runs out. isGameOver then stops the countdown and any
						// repeat of this block.
						if (timeLimit == 0.0f)
						{
							isGameOver = true;
							voiceManager.PlayOneShot(voiceGameOverClip, 1f);
							bgmManager.StopAll(0);
							bgmManager.PlayDelaly(bgmGameOverClip, true, 2.4f);
							goGameOver.SetActive(true);
						}
					}
				}
			}
		}

		// Each movement handler advances moveElapsedTime and changes state itself when its phase
		// ends. FINISH lasts one frame before KNOCK_OUT.
		if (state == State.DAMAGE)
		{
			MoveBackward();
		}
		else if (state == State.RETURN)
		{
			ReturnToHomePosition();
		}
		else if (state == State.FINISH)
		{
			state = State.KNOCK_OUT;

		}
		else if (state == State.KNOCK_OUT)
		{
			KnockOut();
		}
		else if (state == State.DISAPPEAR)
		{
			// After a boss, InitStage resets battleCount to 0. The check below then skips
			// InitBattle, and the next stage begins through the story branch or the first-battle
			// branch above.
			if (isBoss)
			{
				if (stageNo < maxStage)
				{
					stageNo++;
					// A new seed for each stage changes the enemy draw in GetEnemyIndex.
					Game_Main.enemyRandomSeed = DateTime.Now.Millisecond;
					InitStage(stageNo);
				}
				else
				{
					RestartStage();
				}
			}

			enemy.SetActive(false);
			goBossParticle.SetActive(false);

			if (battleCount != 0)
			{
				battleCount++;
				InitBattle(battleCount);
			}
		}
	}

	public void RestartStage()
	{
		Game_Main.enemyRandomSeed = DateTime.Now.Millisecond;
		RestartStage(stageNo);
	}

	/// <summary>
	/// With battleCount 0, the first battle is left to Update; any other value sets up that battle
	/// immediately.
	/// </summary>
	public void RestartStage(int stageNo, int battleCount = 0)
	{
		hasAlreadyStarted = true;

		enemy.SetActive(false);
		goBossParticle.SetActive(false);
		goBossKO.SetActive(false);
		goGameOver.SetActive(false);
		goBossBG.SetActive(false);

		this.stageNo = stageNo;
		InitStage(this.stageNo);

		this.battleCount = battleCount;
		if (battleCount != 0)
		{
			InitBattle(battleCount);
		}
	}

	public void RestartBossBattle()
	{
		// The HP is saved because InitBattle gives the boss full HP. Restoring it resumes the
		// fight with its earlier damage, while InitStage resets the timer.
		var preEnemyHp = hp;

		enemy.SetActive(false);
		goBossParticle.SetActive(false);
		goBossKO.SetActive(false);
		goGameOver.SetActive(false);
		goBossBG.SetActive(false);

		InitStage(stageNo);

		battleCount = stageData.numEnemy;
		InitBattle(battleCount);

		hp = preEnemyHp;
		Game_Main.enemy_hp_now = hp;
	}

	/// <summary>
	/// Hits are allowed only when both banners are hidden or released from isShutOut, all
	/// per-battle checks are done, and the enemy is idle or already reeling.
	/// </summary>
	public bool IsAttackable()
	{
		bool flag = false;

		if (!goBossAlert.activeSelf || !goBossAlert.GetComponent<BossAlert>().isShutOut)
		{
			if (!goBattleStart.activeSelf || !goBattleStart.GetComponent<BossAlert>().isShutOut)
			{
				if (Tutorial.Tutorial_flag == 0 && checkedTutorial && checkedAd && checkedReview)
				{
					if (state == State.IDLE || state == State.DAMAGE || state == State.RETURN)
					{
						flag = true;
					}
				}
			}
		}

		return flag;
	}

	public State Damaged(Vector3 vector, BigInteger dmg)
	{
		// Returns the resulting state. When the hit is refused the state is unchanged, so callers
		// can tell whether the hit landed.
		if (this.IsAttackable() && hp > 0)
		{
			hp -= dmg;
			UI_Sub.attack_damage(dmg);
			isDamaged = true;
			damageVale += dmg;

			if (hp <= 0)
			{
				hp = 0;
				if (isBoss)
				{
					goFinish.SetActive(true);
				}
			}
			#region "回転軌道で飛んで行った"
			//画面中心に短絡しないように5度補正
			float rad = Mathf.Atan2(vector.y, vector.x);
			float deg = rad * Mathf.Rad2Deg;
			if (vector.x > 0 && 5.0f < Mathf.Abs(deg))
			{
				deg = 5.0f * ((vector.y > 0) ? 1 : -1);
			}
			else if (vector.x < 0 && 5.0f < Mathf.Abs(deg - 180.0f))
			{
				deg = 180.0f + 5.0f * ((vector.y > 0) ? -1 : 1);
			}
			rad = deg * Mathf.Deg2Rad;
			#endregion
			state = State.DAMAGE;
			moveStartPosition = this.transform.position;
			// The knock-back target is 1.2 units from the current position along the adjusted
			// direction.
			backwardPosition = this.transform.position
				+ new Vector3(1.2f * Mathf.Cos(rad), 1.2f * Mathf.Sin(rad), 0.0f);
			moveElapsedTime = 0.0f;
		}

		return state;
	}

	#region "止めの一撃"
	public void Finish(Vector3 vector)
	{
		if (hp > 0)
		{
			return;
		}

		#region "回転しながら飛んで行った"
		Game_Main.score++;

		goFinish.SetActive(false);

		state = State.FINISH;
		moveStartPosition = this.transform.position;
		// backwardPosition here only records the fly-off direction. A hit with x of 0 or more
		// sends the enemy right and mirrors the sprite.
		if (vector.x >= 0)
		{
			//右から左に向かって攻撃した
			backwardPosition = new Vector3(1.0f, 0.0f, 0.0f);
			this.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		}
		else
		{
			//左から右に向かって攻撃した
			backwardPosition = new Vector3(-1.0f, 0.0f, 0.0f);
			this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		moveElapsedTime = 0.0f;

		enemy.GetComponent<Animator>().SetTrigger("onTriggerKnockOut");
		enemy.GetComponent<SpriteRenderer>().sprite = spriteFinish;
		#endregion

		BigInteger addCoin;

		if (isBoss)
		{
			//ボスを倒したならばボス戦演出を走らせる
			goBossKO.SetActive(true);
			if (vector.x > 0)
			{
				goBossKO.transform.Find("BossFinish").transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
			}
			else
			{
				goBossKO.transform.Find("BossFinish").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}

			goBossParticle.SetActive(false);

			//背景演出
			goBossBG.GetComponent<Animator>().SetTrigger("onBossKO");

			//BGMを停止
			bgmManager.StopAll(0);

			addCoin = GetBossBattleMoney();
		}
		else
		{
			addCoin = GetNormalBattleMoney();
		}

		//バンク演出20%コイン増加
		addCoin = addCoin + addCoin * Game_Main.Gatya_kouka[1] / 100;
		//バンクを貯めたときに増加したコイン分増加
		if (Game_Main.multi_kuoka_flg == 6)
		{
			addCoin = addCoin + addCoin * 120 / 100;
		}
		UI_Sub.money_s(addCoin);
	}

	private void MoveBackward()
	{
		// Waits 30 ms, then eases out over 0.1 s while covering 70% of the way to
		// backwardPosition. Example: at 0.08 s the rate is 0.05 / 0.1 = 0.5, eased to 0.75 and
		// scaled to 0.525.
		float kTotalTime = 0.10f;
		moveElapsedTime += Time.deltaTime;
		var elapsedTime = moveElapsedTime - 0.03f;// skip 30ms
		if (elapsedTime < 0) return;
		var movedRate = elapsedTime / kTotalTime;
		if (movedRate >= 1.0f)
		{
			// The return starts from wherever the knock-back stopped.
			state = State.RETURN;
			moveStartPosition = this.transform.position;
			moveElapsedTime = 0.0f;
		}
		else
		{
			movedRate = (1.0f - (1.0f - movedRate) * (1.0f - movedRate)) * 0.7f;
			this.transform.position = moveStartPosition + (backwardPosition - moveStartPosition) * movedRate;

			// A position beyond 1.5 or below -1.5 in x is set to 1.0 or -1.0. A position above 0.8
			// or below -0.4 in y is set to 0.7 or -0.3.
			if (this.transform.position.x > 1.5f)
			{
				this.transform.position
					= new Vector3(1.0f, this.transform.position.y, this.transform.position.z);
			}
			else if (this.transform.position.x < -1.5f)
			{
				this.transform.position
					= new Vector3(-1.0f, this.transform.position.y, this.transform.position.z);
			}

			if (this.transform.position.y > 0.8f)
			{
				this.transform.position
					= new Vector3(this.transform.position.x, 0.7f, this.transform.position.z);
			}
			else if (this.transform.position.y < -0.4f)
			{
				this.transform.position
					= new Vector3(this.transform.position.x, -0.3f, this.transform.position.z);
			}
		}
	}
	#endregion

	private void ReturnToHomePosition()
	{
		// Quadratic ease-out over 1.5 s back to homePositon: at 0.75 s the rate is 0.5, eased to
		// 0.75. The enemy then snaps exactly home and becomes IDLE.
		float kTotalTime = 1.50f;
		moveElapsedTime += Time.deltaTime;
		float elapsedTime = moveElapsedTime;
		var movedRate = elapsedTime / kTotalTime;

		if (movedRate >= 1.0f)
		{
			state = State.IDLE;
			this.transform.position = homePositon;
		}
		else
		{
			movedRate = 1.0f - (1.0f - movedRate) * (1.0f - movedRate);
			this.transform.position = moveStartPosition + (homePositon - moveStartPosition) * movedRate;
		}
	}

	private void KnockOut()
	{
		// For 1.1 s the body is pushed in the fly-off direction, with a speed that grows with the
		// square of time. At 0.3 s the rate is 0.3 / 0.1 / 1.5 = 2, so the speed is 4. DISAPPEAR
		// then hands control to Update.
		float kTotalTime = 0.1f;
		moveElapsedTime += Time.deltaTime;
		var elapsedTime = moveElapsedTime;

		if (elapsedTime > kTotalTime + 1.0f)
		{
			state = State.DISAPPEAR;
		}
		else
		{
			var rate = elapsedTime / kTotalTime;
			rate = rate / 1.5f;
			if (backwardPosition.x < 0.0f)
			{
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(-(rate * rate), 0);
			}
			else
			{
				this.GetComponent<Rigidbody2D>().velocity = new Vector2((rate * rate), 0);
			}
		}
	}

	private void InitStage(int stageNo)
	{
		// A stage number above the count falls back to the last stage.
		if (stageNo > maxStage)
		{
			stageNo = maxStage;
		}
		this.stageNo = stageNo;
		battleCount = 0;
		UI_Sub.stage_set(stageNo, StageDataSet[stageNo].numEnemy, battleCount);

		isGameOver = false;
		isBoss = false;

		stageData.storyNo = StageDataSet[stageNo].storyNo;
		stageData.numEnemy = StageDataSet[stageNo].numEnemy;
		stageData.enemyHP = new BigInteger(StageDataSet[stageNo].enemyHP);
		stageData.bossHPFctor = StageDataSet[stageNo].bossHPFctor;
		stageData.timeLimit = StageDataSet[stageNo].timeLimit;
		stageData.bgID = StageDataSet[stageNo].bgID;
		stageData.enemylistID = StageDataSet[stageNo].enemylistID;
		stageData.normalBattleBgmID = StageDataSet[stageNo].normalBattleBgmID;
		stageData.bossID = StageDataSet[stageNo].bossID;
		stageData.bossBattleBgmID = StageDataSet[stageNo].bossBattleBgmID;
		stageData.iBossStage = StageDataSet[stageNo].iBossStage;
		timeLimit = stageData.timeLimit;

		enemyList = new int[EnemyListSet[stageData.enemylistID].GetCount()];
		for (int i = 0; i < enemyList.Length; i++)
		{
			enemyList[i] = EnemyListSet[stageData.enemylistID][i];
		}

		// Background ids are padded to three digits, so bgID 7 loads Battle/BG/bg007. The boss
		// background uses the same sprite.
		Sprite bg = Resources.Load<Sprite>("Battle/BG/bg" + string.Format("{0:D3}", stageData.bgID));
		goBG.GetComponent<SpriteRenderer>().sprite = bg;
		goBossBG.GetComponent<SpriteRenderer>().sprite = bg;

		storyState = stageData.storyNo == 0 ? StoryState.NONE : StoryState.START;

		// Review and ad checks are off by default. InitBattle re-arms them only for the first
		// battle of a story stage that has more than one enemy.
		checkedReview = true;
		checkedAd = true;

		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	private void InitBattle(int battleCount)
	{
		// A battleCount equal to numEnemy is the boss battle. Normal HP grows by 5% per battle: a
		// base of 1000 at battle 3 gives (1 + 0.1) * 100 = 110, so 1000 * 110 / 100 = 1100.
		if (battleCount > stageData.numEnemy)
		{
			battleCount = stageData.numEnemy;
		}
		UI_Sub.stage_set(stageNo, stageData.numEnemy, battleCount);

		//ボスじゃないか調べる
		if (battleCount == stageData.numEnemy)
		{
			isBoss = true;
			hp = stageData.enemyHP * stageData.bossHPFctor;
		}
		else
		{
			hp = stageData.enemyHP * (int)((1.0f + 0.05f * (battleCount - 1)) * 100) / 100;
		}

		this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		this.transform.position = homePositon;
		this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		state = State.APPEAR;

		AudioClip bgmClip;
		int assetNo;
		if (isBoss)
		{
			goBossAlert = goBossAlert1;
			goBossParticle = goBossParticle1;
			enemy = enemyBoss;

			// While isShutOut is set, IsAttackable refuses hits and the boss timer holds.
			goBossAlert.SetActive(true);
			goBossAlert.GetComponent<BossAlert>().isShutOut = true;
			goBossParticle.SetActive(true);
			goBossBG.GetComponent<SpriteRenderer>().sortingOrder = 1;
			goBossBG.SetActive(true);

			bgmClip = bgmBossClips[stageData.bossBattleBgmID];
			assetNo = stageData.bossID;
		}
		else
		{
			//「ストーリ->ボス戦」の際は、チュートリアルに割り込まずに待つ
			if (stageData.storyNo != 0 && stageData.numEnemy > 1 && battleCount == 1)
			{
				goBattleStart.SetActive(true);
				goBattleStart.GetComponent<BossAlert>().isShutOut = true;
				//広告を表示させなくする
				checkedAd = false;
				checkedReview = false;
			}

			enemy = enemyNormal;

			bgmClip = bgmNormalClips[stageData.normalBattleBgmID];

			//敵キャラクター画像取得
			assetNo = this.GetEnemyIndex(enemyList, battleCount, Game_Main.enemyRandomSeed);
		}

		#region "BGM"
		// Music restarts only when the clip changes, so consecutive battles with the same track
		// play on.
		if (!bgmManager.isPlaying(bgmClip))
		{
			bgmManager.StopAll(0.5f);
			bgmManager.Play(bgmClip, true, 0.5f);
		}
		#endregion

		// The code expects at least two sprites: index 0 is the normal look and index 1 the finish
		// sprite used by Finish.
		Sprite[] spriteEnemy = Resources.LoadAll<Sprite>("Battle/Enemy/e" + string.Format("{0:D3}", assetNo));
		enemy.GetComponent<SpriteRenderer>().sprite = spriteEnemy[0];
		spriteFinish = spriteEnemy[1];

		//敵の名前取得
		var name = EnemyNameSet[assetNo];
		//UIに各パラメータをセット
		UI_Sub.enemy_set(hp, name, isBoss, (int)(timeLimit * 1000));

		goBG.SetActive(true);
		enemy.SetActive(true);

		// Re-arms the tutorial check in Update for the new battle.
		checkedTutorial = false;

		GC.Collect();
	}

	public int GetEnemyIndex(int[] enemyList, int battleCount, int seed)
	{
		// Draws battleCount % length + 1 entries without replacement and returns the last one, so
		// the same seed and count give the same enemy. Drawn slots are zeroed, which relies on the
		// list holding no zero entries. Example: 4 entries at battle 2 give 3 draws.
		var list = (int[])enemyList.Clone();
		UnityEngine.Random.seed = seed;
		int result = 0;
		for (int iDraw = battleCount % list.Length + 1, i = 0; i < iDraw; i++)
		{
			int r = UnityEngine.Random.Range(0, list.Length - i);
			for (int j = 0; ; j++)
			{
				if (list[j] != 0)
				{
					if (r-- == 0)
					{
						result = list[j];
						list[j] = 0;
						break;
					}
				}
			}
		}
		// Reseeds from the clock so that later random calls do not repeat the seeded sequence.
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		return result;
	}

	/// <summary>
	/// Ends the APPEAR phase; until this call, the enemy cannot be hit.
	/// </summary>
	public void OnAppeared()
	{
		state = State.IDLE;
	}

	#region "敵を倒した時に貰えるお金を計算"
	BigInteger GetNormalBattleMoney()
	{
		// One twentieth of the battle's HP: 1100 HP yields 55 coins.
		return stageData.enemyHP * (int)((1.0f + 0.05f * (battleCount - 1)) * 100) / 100 / 20;
	}

	public BigInteger GetBossBattleMoney()
	{
		// One eighth of the boss HP: a base of 1000 with a factor of 10 gives 1250.
		return stageData.enemyHP * stageData.bossHPFctor / 8;

	}
	#endregion
}
