/*
 * Runs one free run as a state machine held in state. Start calls Ready, which zeroes distance and
 * speed, applies the equipment and starts the count after a delay; the count's end is expected to
 * call GameStart. During PLAY, LateUpdate accumulates distance and ends the run when the cat dies.
 * GameOver sends a retire straight to Main and otherwise saves the records and loads Result after
 * gameOverWaitSecond.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// フリーランのゲームループを管理するクラス（"FreeRun"シーンに一つ）
/// 準備 → カウント → プレイ → ゲームオーバー（記録を保存してリザルトへ）
/// </summary>
public class RunGameManager : MonoBehaviour
{
	//ゲームループ状態
	public enum STATE
	{
		READY,
		PLAY,
		PAUSE,
		GAMEOVER,
		CLEAR,
		RETIRE,
	}

	private static RunGameManager _instance = null;
	public static RunGameManager instance
	{
		get
		{
			return _instance;
		}
	}

	public STATE state;

	//セクション数（SectionFactoryMissionが上書きする）
	public int StageSectionMax = 10;

	[System.NonSerialized]
	public Neko neko;
	[System.NonSerialized]
	public NekoEffect nekoEffect;
	[System.NonSerialized]
	public ScoreManager scoreManager;
	[System.NonSerialized]
	public StageManager stageManager;
	[System.NonSerialized]
	public KawarabanMaker kawarabanMaker;
	[System.NonSerialized]
	public StartCountController startCountController;

	[SerializeField]
	private string nekoObjectName = "TamanojouVer4";
	[SerializeField]
	private float countLogoStartSecond = 1.0f;
	[SerializeField]
	private float gameOverWaitSecond = 2.0f;
	[SerializeField]
	private float whiteOutSecond = 0.5f;
	[SerializeField]
	private string resultSceneName = "Result";
	[SerializeField]
	private string retireSceneName = "Main";
	//ボーナスに切り替わるときの白い画面（無くてもよい）
	[SerializeField]
	private GameObject whiteOutImage = null;

	//走った距離
	public float distance { get; private set; }

	private SectionFactory sectionFactory;

	private void Awake()
	{
		// Set in Awake so other objects can reach this manager through instance in their Start; a
		// later RunGameManager replaces it.
		_instance = this;

		neko = GameObject.Find(nekoObjectName).GetComponent<Neko>();
		nekoEffect = FindObjectOfType<NekoEffect>();
		scoreManager = ScoreManager.instance;
		stageManager = FindObjectOfType<StageManager>();
		kawarabanMaker = FindObjectOfType<KawarabanMaker>();
		startCountController = FindObjectOfType<StartCountController>();
		sectionFactory = FindObjectOfType<SectionFactory>();
	}

	private void Start()
	{
		Ready();
	}

	/// <summary>
	/// 準備：今の装備をねこに反映してカウントを始める
	/// </summary>
	private void Ready()
	{
		state = STATE.READY;
		distance = 0;
		stageManager.nowSpeed = 0;
		kawarabanMaker.enabled = false;

		// The equipment is applied before the count begins, so the cat has the current gear from
		// the first frame of PLAY.
		neko.SetNekoParameter(EquipmentDataManager.Instance.GetNowEquipmentData());

		StartCoroutine(CountLogoStartMove());
	}

	private IEnumerator CountLogoStartMove()
	{
		yield return new WaitForSeconds(countLogoStartSecond);
		startCountController.StartCount();
	}

	private void LateUpdate()
	{
		if (state != STATE.PLAY)
		{
			return;
		}

		// Example: at nowSpeed 8 and a 0.02 second frame, distance grows by 0.16; in READY, PAUSE
		// or after the end it does not grow.
		distance += stageManager.nowSpeed * Time.deltaTime;

		//ねこ死んだよ
		if (!neko.isAlive)
		{
			GameOver(STATE.GAMEOVER);
		}
	}

	/// <summary>
	/// カウントが終わったらプレイ開始
	/// </summary>
	public void GameStart()
	{
		state = STATE.PLAY;
		stageManager.nowSpeed = stageManager.defaultSpeed;
		kawarabanMaker.enabled = true;
		FindObjectOfType<RunGameCamera>().state = RunGameCamera.CAMERA_STATE.RUN_GAME;
		SoundChangeManager.Instance.ChangeBGM(SoundChangeManager.BGM_KIND.RUN_01, true);
	}

	/// <summary>
	/// ポーズ：すべての動きを止める
	/// </summary>
	public void StopScroll()
	{
		stageManager.nowSpeedStock = stageManager.nowSpeed;
		SetScroll(false);
		neko.SetNekoUpdate(false);
		state = STATE.PAUSE;
	}

	/// <summary>
	/// ポーズからの再開（カウントの後に呼ばれる）
	/// </summary>
	public void StartScroll()
	{
		// StopScroll stashed the speed in nowSpeedStock before SetScroll(false) zeroed it, so the
		// run resumes at the speed it had.
		stageManager.nowSpeed = stageManager.nowSpeedStock;
		SetScroll(true);
		neko.SetNekoUpdate(true);
		state = STATE.PLAY;
	}

	/// <summary>
	/// 背景・かわらばんの動きを止める／動かす
	/// </summary>
	private void SetScroll(bool move)
	{
		if (!move)
		{
			stageManager.nowSpeed = 0;
		}
		foreach (LoopScroll loopScroll in FindObjectsOfType<LoopScroll>())
		{
			loopScroll.enabled = move;
		}
		foreach (Kawaraban kawaraban in FindObjectsOfType<Kawaraban>())
		{
			kawaraban.enabled = move;
			// A kinematic rigidbody is not moved by physics, so paused kawaraban stay put;
			// resuming hands them back to physics.
			kawaraban.rigidBody.isKinematic = !move;
		}
		kawarabanMaker.enabled = move;
	}

	/// <summary>
	/// にじいろの魚：ボーナスセクションに切り替える
	/// </summary>
	public void StartWhiteOut()
	{
		sectionFactory.isBonusStage = true;
		StartCoroutine(WhiteOut());
	}

	/// <summary>
	/// ボーナスセクションが終わったら通常に戻す
	/// </summary>
	public void EndBonusWhiteOut()
	{
		sectionFactory.isBonusStage = false;
		StartCoroutine(WhiteOut());
	}

	private IEnumerator WhiteOut()
	{
		if (whiteOutImage == null)
		{
			yield break;
		}
		whiteOutImage.SetActive(true);
		yield return new WaitForSeconds(whiteOutSecond);
		whiteOutImage.SetActive(false);
	}

	/// <summary>
	/// ゲーム終了。リタイア以外は記録を保存してリザルトへ
	/// </summary>
	public void GameOver(STATE overState)
	{
		// Only the first ending counts: once GAMEOVER or RETIRE is set, later calls, such as
		// LateUpdate still seeing a dead cat each frame, do nothing.
		if (state == STATE.GAMEOVER || state == STATE.RETIRE)
		{
			return;
		}
		state = overState;
		SetScroll(false);

		// A retire skips SaveResult, so nothing from the run is recorded or added to the fish
		// total.
		if (overState == STATE.RETIRE)
		{
			GameManager.instance.LoadScene(retireSceneName, 1.0f);
			return;
		}
		SaveResult();
		StartCoroutine(MoveResult());
	}

	/// <summary>
	/// 今回の走りの記録（ハイスコア・魚・距離・ねこの使用回数・デイリーミッション・魚の所持数）
	/// </summary>
	private void SaveResult()
	{
		PlayerDataManager player = PlayerDataManager.Instance;
		long score = scoreManager.score;
		int fish = scoreManager.getFishNum;
		// The distance is truncated, so 123.9 is saved as 123.
		int runDistance = (int)distance;

		player.AddUseCountNeko();
		// The update flag is set before the high score is overwritten, since both compare against
		// the old hiScore.
		player.SetIsScoreUpdate(score > player.hiScore);
		if (score > player.hiScore)
		{
			player.SetHiScore(score);
			player.SetHiScoreSelectNeko();
			player.SetHiScoreSelectEquip();
		}
		if (fish > player.hiFish)
		{
			player.SetHiFish(fish);
		}
		if (runDistance > player.hiDistance)
		{
			player.SetHiDistance(runDistance);
		}

		// fish is getFishNum, the count after equipment and item effects, and it is added to the
		// saved fish total.
		DailyMissionManager.instance.ReflectPlayResult(runDistance, fish, score);
		FishManager.Instance.AddFish(fish);
	}

	private IEnumerator MoveResult()
	{
		yield return new WaitForSeconds(gameOverWaitSecond);
		GameManager.instance.LoadScene(resultSceneName, 1.0f);
	}
}
