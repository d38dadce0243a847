/*
 * Runs the tutorial stage. Awake looks up the scene's components, Ready holds the run in READY
 * until a delayed countdown starts, and GameStart switches to PLAY with speed restored and the
 * makers enabled. In PLAY, each LateUpdate handles cat death (ReStart with a black fade) and the
 * end flag (Clear). It also uses the blue fish count and checkPointClierPoint to stamp a finished
 * step and advance TutorialSectionFactory.factoryState. Checkpoints call TutorialTextActive to
 * change texts, modes and counters. After a restart, MakeNowSection rebuilds the stage and the
 * cat, and EndBlackImage returns the run to PLAY. Timed coroutines show and hide message panels,
 * and the shared back image follows the most recent toggle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialRunGameManager : MonoBehaviour {
	//ゲームループ状態　階段
	public enum STATE
	{
		//各状態前処理
		READY,     
		PLAY,
		INPUT_WAIT,
		CLEAR,
		RESTART,
	}

	/// <summary>
	/// Set in Awake by the scene's instance; the manager goes with its scene, so a reloaded tutorial
	/// scene's manager becomes the instance.
	/// </summary>
	public static TutorialRunGameManager instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// TutorialSectionFactory.Start overwrites this with the length of its section name list.
	/// </summary>
	public int StageSectionMax = 10;
	public int ClearLogoStartCount = 70;
	public int MoveSceneCount = 250;
	/// <summary>
	/// Seconds between the caution effect spawned at the MAKE_KAWARABAN checkpoint and the tutorial
	/// kawaraban being made.
	/// </summary>
	private const float waitKawarabanSecond = 0.8f;

	/// <summary>
	/// Scene that ClearLogoDirayActive loads once the clear logo has been shown; set in the
	/// Inspector.
	/// </summary>
	[SerializeField]
	private string moveSceenName = string.Empty;

	public int CountLogoStartTime = 170;

	private static TutorialRunGameManager _instance = null;
	/// <summary>
	/// Selects what LateUpdate does: only PLAY runs checks, and every state still reaches the fish
	/// text update and the modeCount increment.
	/// </summary>
	public STATE runState;
	[System.NonSerialized]
	public Neko neko;
	[System.NonSerialized]
	public NekoEffect nekoEffect;
	[System.NonSerialized]
	public KawarabanMaker kawarabanMaker;
	[System.NonSerialized]
	public StageManager stageManager;
	[System.NonSerialized]
	public AudioManager audioManager;
	[System.NonSerialized]
	public StartCountController startCountController;
	[System.NonSerialized]
	public ClearLogo clearLogo;
	/// <summary>
	/// Holds the LoopScroll components present at Awake; the stop and start methods query the scene
	/// again instead, so scrollers created later are included.
	/// </summary>
	[System.NonSerialized]
	public LoopScroll[] cachiScroll;
	[System.NonSerialized]
	public StageSection stageSection;
	[System.NonSerialized]
	public MoveSceneButton moveSceneButton;
	[System.NonSerialized]
	public GameManager gameManager;
	[System.NonSerialized]
	public ScoreManager scoreManager;
	[System.NonSerialized]
	public EquipmentManager equipmentManager;
	[System.NonSerialized]
	public TutorialSectionFactory tutorialSectionFactory;

	/// <summary>
	/// Used by fixed index from 0 to 8, one message per index, so the Inspector array needs at
	/// least nine entries in tutorial order.
	/// </summary>
	public GameObject[] tutorialText;

	public GameObject tutorialTextBackImage;

	/// <summary>
	/// The first manager becomes the singleton and a later duplicate is destroyed; Destroy takes
	/// effect at the end of the frame, so the lookups below still run for the duplicate.
	/// </summary>
	private void Awake () {
		if (_instance == null) {
			_instance = this;
		} else {
			
			Destroy(gameObject);
		}
		
		//各インスタンス
		neko = GameObject.Find("TamanojouVer4").GetComponent<Neko> ();
		nekoEffect = FindObjectOfType<NekoEffect>();
		kawarabanMaker = FindObjectOfType<KawarabanMaker>();
		stageManager = FindObjectOfType<StageManager>();
		audioManager = FindObjectOfType<AudioManager>();
		startCountController = FindObjectOfType<StartCountController> ();
		tutorialSectionFactory = FindObjectOfType<TutorialSectionFactory> ();
		clearLogo = FindObjectOfType<ClearLogo>();
		// The cat itself is found by scene object name, and MakeNowSection later replaces that
		// reference with a new instance.
		cachiScroll = FindObjectsOfType(typeof(LoopScroll)) as LoopScroll[];
		stageSection = FindObjectOfType<StageSection>();
		gameManager = FindObjectOfType<GameManager>();
		scoreManager = FindObjectOfType <ScoreManager>();
		equipmentManager 	= FindObjectOfType <EquipmentManager>();
	}

	
	/// <summary>
	/// 準備
	/// </summary>
	private void Ready()
	{
		// Both makers stay disabled until GameStart enables them.
		runState = STATE.READY;

		//かわらばんメーカー起動ストップ
		kawarabanMaker.enabled = false;

		//セクションメーカー起動ストップ
		stageSection.enabled = false;

		// The cat's parameters come from the currently equipped item data and are applied before
		// the countdown begins.
		EquipmentData data = EquipmentDataManager.Instance.GetNowEquipmentData ();

		neko.SetNekoParameter (data); 

		// The countdown starts after countLogoStartSecomd seconds, a value set in the Inspector.
		StartCoroutine (CountLogoStartMove ());
	}

	[SerializeField]
	private float countLogoStartSecomd;
	private IEnumerator CountLogoStartMove()
	{
		yield return new WaitForSeconds (countLogoStartSecomd);
		startCountController.StartCount ();
	}


	/// <summary>
	/// ゲームスタートです！
	/// </summary>
	private void Start () {

			// The run starts in READY; PLAY begins only when GameStart is called.
			Ready ();
		canNekoInput = true;
	}


	/// <summary>
	/// Frame counter: incremented every LateUpdate and reset to 0 by ReStart, Clear and GameStart.
	/// </summary>
	public int modeCount = 0;

	/// <summary>
	/// Only element 3 is used, as the starting section that MakeNowSection builds at the origin.
	/// </summary>
	[SerializeField]
	private GameObject[] restartSection;

	/// <summary>
	/// Shared approval image: shown when a step is completed and hidden again by a timed coroutine.
	/// </summary>
	public GameObject stamp;
	[SerializeField]
	[Space (15f)]
	private float tutorialTextWaitTime = 3.0f;
	[Space (15f)]
	public Text getFishText;
	public GameObject RunEndLogo;
	public bool freeRunEndAnimationComprete;
	public bool canNekoInput;
	/// <summary>
	/// Set by the NO7 checkpoint; LateUpdate then calls Clear, which leaves PLAY, so Clear runs
	/// only once.
	/// </summary>
	public bool isTutorialRunEnd = false;
	[SerializeField]
	private Text checkPointClierPointText;
	[SerializeField]
	private Text kawarabanClierText;
	[SerializeField]
	private Text waterClierText;
	/// <summary>
	/// Success count for the current jump step. It is reset to 0 when a jump step starts or the
	/// stage is rebuilt, and raised by CLIER_ENEMY (capped at 1) and by WATER_CLIER. LateUpdate
	/// completes the step when the count equals 1.
	/// </summary>
	public int checkPointClierPoint = 0;



	[SerializeField]
	private GameObject blackImage;

	private void LateUpdate () {
		switch (runState) {
		case STATE.READY:
			break;
		//ゲーム中
		case STATE.PLAY:

			//ねこ死んだよ
			if (!neko.isAlive) {
				// ReStart leaves PLAY, but the rest of this case still runs for this frame.
				ReStart ();
			}

			//ゲームクリアー！！
			if (isTutorialRunEnd) {
				Clear ();
			}

			scoreManager.FishTextUpdate ();


			// Three blue fish during the fish step: the stamp is shown and the step is marked
			// done, so this block cannot fire again. Text 2 and the stamp are hidden after the
			// wait, and text 3 is shown one second later; with the default 3.0 wait, text 3
			// appears at 4.0 seconds.
			if (scoreManager.BlueFishGetNum == 3 &&
				tutorialSectionFactory.factoryState == TutorialSectionFactory.TUTORIAL_SECTION_MODE.GET_FISH_TUTORAL) {
				stamp.SetActive (true);
				tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_GET_FISH_TUTORIAL;
				StartCoroutine (TextWaitNonActive (tutorialText [2], tutorialTextWaitTime, false));
				StartCoroutine (TextWaitNonActive (stamp.gameObject, tutorialTextWaitTime, false));
				StartCoroutine (TextWaitNonActive (tutorialText [3], tutorialTextWaitTime + 1.0f, true));
			}

			checkPointClierPointText.text = string.Empty + checkPointClierPoint;
			kawarabanClierText.text = string.Empty + checkPointClierPoint;
			waterClierText.text = string.Empty +checkPointClierPoint;

			// The three jump steps share one counter. Only the block matching the current mode can
			// run, and the mode change after each stamp keeps that block from firing again on the
			// next frame.
			if ( checkPointClierPoint == 1 &&
				tutorialSectionFactory.factoryState == TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL) {
				stamp.SetActive (true);
				StartCoroutine (TextWaitNonActive (tutorialText [4], 2.0f, false));
				StartCoroutine (TextWaitNonActive (stamp.gameObject, 2.0f, false));
				tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_OKE_TUTORIAL;
			}

			if ( checkPointClierPoint == 1 &&
				tutorialSectionFactory.factoryState == TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL) {
				stamp.SetActive (true);
				StartCoroutine (TextWaitNonActive (tutorialText [5], 2.0f, false));
				StartCoroutine (TextWaitNonActive (stamp.gameObject, 2.0f, false));
				tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN;
			}

			if ( checkPointClierPoint == 1 &&
				tutorialSectionFactory.factoryState == TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL) {
				stamp.SetActive (true);
				StartCoroutine (TextWaitNonActive (tutorialText [7], 2.0f, false));
				StartCoroutine (TextWaitNonActive (stamp.gameObject, 2.0f, false));
				tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_WATER;
			}



			break;

		//スピードを0にしてすべてのScriptを止めて、操作可能にします。カウントのときは完全に動きを止めること！
		case STATE.INPUT_WAIT:
			break;

	
		//クリアー処理を回しています
		case STATE.CLEAR:
			break;

		//ゲームオーバー処理を回しています
		case STATE.RESTART:
			break;
		}
		// This runs in every state, so the fish count text is refreshed outside PLAY too.
		getFishText.text = string.Empty + scoreManager.BlueFishGetNum;
		modeCount++;
	}

	/// <summary>
	/// ゲームオーバー
	/// </summary>
	public void ReStart()
	{
		// This method only shows the black fade and stops scrolling. Rebuilding the stage is done
		// in MakeNowSection, and the return to PLAY in EndBlackImage; both are separate public
		// methods.
		runState = STATE.RESTART;

		//黒フェイド起動
		blackImage.SetActive (true);

		LoopScroll[] scroll = FindObjectsOfType(typeof(LoopScroll)) as LoopScroll[];

		//全体ストップ
		stageManager.nowSpeed = 0;

		foreach (LoopScroll loopScroll in scroll) {
			// Components destroyed since the query compare equal to null in Unity and are skipped.
			if (loopScroll != null) {
				loopScroll.enabled = false;
			}
		}
		modeCount = 0;
	}


	public void NowAllStageSectionRemove()
	{

		// Every active StageSection found is passed to StageManager.RemoveSection.
		StageSection[] sections = FindObjectsOfType(typeof(StageSection)) as StageSection[];


		//全部のセクションがまず消す
		foreach(StageSection section in sections )
		{
			StageManager.instance.RemoveSection (section);
		}

	}

	[SerializeField]
	private GameObject nekoObject;

	public void MakeNowSection()
	{
		// Old sections are removed first. Then the new cat and start section are created, and the
		// factory mode is set, so the next section made matches the current step.
		NowAllStageSectionRemove ();

		// The cat is replaced rather than reset. Destroy is deferred, so the new cat is taken from
		// Instantiate, not looked up.
		Destroy (neko.gameObject);
		neko = Instantiate (nekoObject,new Vector3( -1.0f,0.0f,0.0f),Quaternion.identity).GetComponent<Neko>();

		// The counter is reset so that progress from the failed attempt does not carry over.
		checkPointClierPoint = 0;


		Instantiate (restartSection [3],new Vector3( 0.0f,0.0f,0.0f),Quaternion.identity) ;

		// A finished step moves on to the next one; for example, END_JUMP_OKE_TUTORIAL becomes
		// JUMP_KAWARABAN_TUTORIAL and text 5 is shown. An unfinished step is kept and its text is
		// shown again. FIRST and the fish modes pass through unchanged.
		switch (tutorialSectionFactory.factoryState) {
		case TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL:

			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL;
			break;
		case TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_OKE_TUTORIAL:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL;
			TutorialTextSetActive (tutorialText [4], false);
			TutorialTextSetActive (stamp.gameObject, false);
			TutorialTextSetActive (tutorialText [5], true);
			break;
		case TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL;
			TutorialTextSetActive (tutorialText [4], false);
			TutorialTextSetActive (stamp.gameObject, false);
			TutorialTextSetActive (tutorialText [5], true);
			break;
		case TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL;

			TutorialTextSetActive (tutorialText [6], false);
			TutorialTextSetActive (tutorialText [7], true);
			break;
		case TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL;
			TutorialTextSetActive (tutorialText [6], false);
			TutorialTextSetActive(tutorialText[7],true);
			break;
		case TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_WATER:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_WATER;
			break;


		}

		//親に
		StageSection initSection = FindObjectOfType<StageSection> ();
		//とりあえず最初つなぐところから作ります
		initSection.PositionInit ();

		// Scrolling resumes at the default speed here, but runState stays RESTART until
		// EndBlackImage is called.
		LoopScroll[] scroll = FindObjectsOfType(typeof(LoopScroll)) as LoopScroll[];

		stageManager.nowSpeed = stageManager.defaultSpeed;


		foreach (LoopScroll loopScroll in scroll) {
			if (loopScroll != null) {
				loopScroll.enabled = true;
			}
		}
	}

	//黒画面からプレイ状態へ
	public void EndBlackImage()
	{
		// Setting PLAY again re-enables the death, clear and step checks in LateUpdate.
		runState = STATE.PLAY;
		neko.NekoEffectReset();
	}


	/// <summary>
	/// ロゴDirayのActiveを表す
	/// </summary>
	/// <returns>The clear logo diray active.</returns>
	public IEnumerator ClearLogoDirayActive()
	{
		// The logo appears two seconds after Clear. Two seconds later, the tutorial state becomes
		// MAIN_PRESENT and moveSceenName is loaded with a 1.0 argument.
		yield return new WaitForSeconds (2.0f);

		clearLogo.SetClearLogoActive ();

		//待つ
		yield return new WaitForSeconds (2.0f);
		gameManager.SetTutorialState (GameManager.TUTORIAL_STATE.MAIN_PRESENT);
		gameManager.LoadScene (moveSceenName, 1.0f);
	}

	/// <summary>
	/// ゲームを開始する（プレイ中にする）
	/// </summary>
	//ゲームスタートフラグOn
	//ゲームスタート

	public void GameStart()
	{
	
		runState = STATE.PLAY;

		//スピード直立
		stageManager.nowSpeed = stageManager.defaultSpeed;

		//かわらばんメーカー起動
		kawarabanMaker.enabled = true;

		//セクションメーカー起動
		stageSection.enabled = true;

		//サウンドマネージャーの呼び出しまで
		SoundChangeManager.Instance.ChangeBGM (SoundChangeManager.BGM_KIND.RUN_02, true);

		modeCount = 0;
		// Text 0 is shown at the start and hidden after tutorialTextWaitTime.
		TutorialTextSetActive (tutorialText [0], true);
		StartCoroutine(TextWaitNonActive (tutorialText [0], tutorialTextWaitTime, false));
	}




	/// <summary>
	/// ゲームを減速する(CountDownのために移す)
	/// </summary>
	public void StopScroll()
	{
		//こいつに根差した動きをするTransformをすべて取ってきて、スピード0にセットする。
			
		//まずインスタンス直取ったこっちを低速にする
		stageManager.nowSpeedStock = stageManager.nowSpeed;
		// The current speed is saved in nowSpeedStock for StartScroll to restore, so calls must
		// pair: a second StopScroll before StartScroll would store 0 as the saved speed.
		stageManager.nowSpeed = 0;
		//直近のビルをストップしてる
		LoopScroll[] scroll = FindObjectsOfType (typeof(LoopScroll)) as LoopScroll[];

		foreach (LoopScroll loopScroll in scroll) {
			loopScroll.enabled = false;
		}

		//かわらばんも停止させる
		Kawaraban[] kawarabans = FindObjectsOfType (typeof(Kawaraban)) as Kawaraban[];
		foreach (Kawaraban kawaraban in kawarabans) {
			kawaraban.enabled = false;
			// A kinematic rigidbody is not moved by physics, so the kawaraban stays in place while
			// paused.
			kawaraban.rigidBody.isKinematic = true; //rigidも停止
		}

		//かわらばん作製停止
		kawarabanMaker.enabled = false;
		//ねこ停止
		neko.SetNekoUpdate(false);

		runState = STATE.INPUT_WAIT;
	}


	/// <summary>
	/// ディレイ待つ必要あったらあとでまた
	/// </summary>
	public void StartScroll()
	{
		// Restores the speed saved by StopScroll, re-enables scrollers and kawaraban physics, and
		// returns to PLAY.
		stageManager.nowSpeed = stageManager.nowSpeedStock;

		LoopScroll[] scroll = FindObjectsOfType (typeof(LoopScroll)) as LoopScroll[];

		foreach (LoopScroll loopScroll in scroll) {
			loopScroll.enabled = true;
		}

		Kawaraban[] kawarabans = FindObjectsOfType (typeof(Kawaraban)) as Kawaraban[];
		foreach (Kawaraban kawaraban in kawarabans) {
			kawaraban.enabled = true;
			kawaraban.rigidBody.isKinematic = false; //rigidも解起動
		}

		//かわらばん作製停止
		kawarabanMaker.enabled = false;
		neko.SetNekoUpdate(true);
		//playスタート
		runState = STATE.PLAY;
	}



	/// <summary>
	/// ステージクリアー
	/// </summary>
	public void Clear()
	{
		
		// Leaving PLAY here stops LateUpdate from calling Clear again.
		runState = STATE.CLEAR;

		//直近のビルをストップしてる
		stageManager.nowSpeed = 0;
		LoopScroll[] scroll  = FindObjectsOfType(typeof(LoopScroll)) as LoopScroll[];

		foreach (LoopScroll loopScroll in scroll) {
			loopScroll.enabled = false;
		}

		//ねこは最後まで走る
		neko.SetNekoClearFlag(true);
		neko.SetNekoLastdash ();

		modeCount = 0;

		// The coroutine is started by its name string, so renaming ClearLogoDirayActive requires
		// changing this string as well.
		StartCoroutine ("ClearLogoDirayActive");

		//スコアほかを殺す(座標が消えてしまうらしい)
		Destroy(scoreManager.gameObject);
	}

	/// <summary>
	/// Called by each checkpoint trigger. For example, crossing NO5 resets the counter, sets
	/// JUMP_WATER_TUTORIAL and swaps text 5 for text 6.
	/// </summary>
	public void TutorialTextActive(TutorialCheckPoint.CHECK_POINT_STATE state)
	{
		Debug.Log ("チェックポイント：　" + (int)state +  " 通過");
		switch (state) {
		case TutorialCheckPoint.CHECK_POINT_STATE.NO1_JUMP_TEXT_ACTIVE:
			
			TutorialTextSetActive (tutorialText [1], true);
			StartCoroutine (TextWaitNonActive (tutorialText [1], tutorialTextWaitTime, false));
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO2_FISH_TUTORIAL_START:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.GET_FISH_TUTORAL;
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO3_GET_FISH_TEXT:
			TutorialTextSetActive (tutorialText [2], true);
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO3_TEXT_CHANGE_OKE_POINT:
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL;
			TutorialTextSetActive (tutorialText [3], false);
			TutorialTextSetActive (tutorialText [4], true);
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO4_TEXT_CHANGE_KAWARABAN_POINT:
			// This is skipped once the kawaraban step is finished, so passing the checkpoint again
			// on a rebuilt stage keeps that progress.
			if (tutorialSectionFactory.factoryState != TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN) {
				checkPointClierPoint = 0;
				tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL;
			
				TutorialTextSetActive (tutorialText [4], false);
				TutorialTextSetActive (stamp.gameObject, false);
				TutorialTextSetActive (tutorialText [5], true);
			}
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.MAKE_KAWARABAN:
			Debug.Log ("かわらばん警告");
			//親オブジェクトのついたエフェクト
			GameObject effectObject = (GameObject)AssetBundleManager.instance.LoadAsset("effect","CoutionEffect");
		
			Instantiate<GameObject>(effectObject);

			//エフェクトスタートからまつ

			StartCoroutine (WaitMakeKawaraban ());
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO5_TEXT_CHANGE_WATER_JUMP:
			checkPointClierPoint = 0;
			tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL;
			TutorialTextSetActive (tutorialText [5], false);
			TutorialTextSetActive (stamp.gameObject, false);
			TutorialTextSetActive (tutorialText [6], true);
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO6_START_WATER_JUMP:
			TutorialTextSetActive (tutorialText [6], false);
			TutorialTextSetActive (tutorialText [7], true);
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.WATER_CLIER:
			// Unlike CLIER_ENEMY, this adds one on every pass with no cap.
			checkPointClierPoint++;
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.NO7_TEXT_CHANGE_RUN_END:
			TutorialTextSetActive (tutorialText [7], false);
			TutorialTextSetActive (stamp.gameObject, false);
			TutorialTextSetActive (tutorialText [8], true);
			isTutorialRunEnd = true;
			break;
		case TutorialCheckPoint.CHECK_POINT_STATE.CLIER_ENEMY:
			// The cap keeps the value at 1, so the equality checks in LateUpdate can still match.
			if (checkPointClierPoint < 1) {
				checkPointClierPoint++;
			}
			break;

		}


	}
	private IEnumerator WaitMakeKawaraban()
	{
		yield return new WaitForSeconds (waitKawarabanSecond);
		kawarabanMaker.TutorialKawarabanMake (0);
	}

	/// <summary>
	/// Hides every active object in the array, then the shared back image.
	/// </summary>
	void SetArrayNonActive(GameObject[] texts)
	{
		foreach (GameObject text in texts) {
			if (text.active) {
				text.SetActive (false);
			}
		}
		tutorialTextBackImage.SetActive (false);
	}
	/// <summary>
	/// Several delayed toggles can run at once, and whichever finishes last decides the back image
	/// state.
	/// </summary>
	private IEnumerator TextWaitNonActive(GameObject obj, float time,bool active)
	{
		yield return new WaitForSeconds (time);
		TutorialTextSetActive (obj, active);
	}

	/// <summary>
	/// The back image follows every toggle, so hiding any one text also hides the background, even
	/// while another text is still shown.
	/// </summary>
	void TutorialTextSetActive(GameObject text,bool active)
	{
		text.SetActive (active);
		tutorialTextBackImage.SetActive (active);
	}

}
