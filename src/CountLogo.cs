/*
 * Countdown logo whose methods are called from its animation: CountDown activates and rewinds
 * nextLogo, GameStart ends the parent StartCountController's count and starts the run or tutorial
 * game, and PauseEndCheck resumes scrolling after a pause. The tutorial state decides which
 * manager is used.
 */
using UnityEngine;

public class CountLogo : MonoBehaviour
{
	RunGameManager runGameManager;
	TutorialRunGameManager tutorialRunGameManager;

	[SerializeField]
	LOGO_STATE state;

	public GameObject nextLogo;

	public AudioClip countSe;
	public AudioClip startSe;

	void Start()
	{
		runGameManager = FindObjectOfType<RunGameManager>();
		tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager>();
	}
		
	enum LOGO_STATE
	{
		COUNT_3,
		COUNT_2,
		COUNT_1_START,
	}

	//animでイベントトレイ
	public void CountDown()
	{
		// A null nextLogo marks the last logo in the chain.
		if (nextLogo == null)
		{
			return;
		}

		Animator nextLogoAnimator = nextLogo.GetComponent<Animator>();

		nextLogoAnimator.gameObject.SetActive(true);

		//Timeをリスタートする
		nextLogoAnimator.SetTime(0.0);
	}

	public void GameStart()
	{
		transform.parent.GetComponent<StartCountController>().FinishCount();

		// The run manager starts only after the tutorial has ended; during a pause this start is
		// skipped and PauseEndCheck resumes the scroll instead.
		if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FREERUN_END|| GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
            //ポーズの場所から再開の場合
            if (RunGameManager.instance.state != RunGameManager.STATE.PAUSE)
            {
							
                runGameManager.GameStart();
            }
		}
		else
		{
			tutorialRunGameManager.GameStart();
		}
	}

	public void FinshAnima()
	{
		GetComponent<Animator>().gameObject.SetActive(true);

		// Only the COUNT_2 logo starts the next logo's "UICount1_Start" state, so its nextLogo
		// must be set.
		if (state == LOGO_STATE.COUNT_2)
		{
			Animator nextLogoAnimator = nextLogo.GetComponent<Animator>();

			nextLogoAnimator.Play("UICount1_Start");
		}

	}

	public void PlayCountSE()
	{
		AudioManager.instance.PlaySE("count_down", false);
	}

	public void PlayStartSE()
	{
		NekoData data = NekoDataManager.Instance.GetNowNekoData();

        AudioManager.instance.PlaySE(data.MewSoundFile, false);
	}

	public void PauseEndCheck()
	{
		if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FREERUN_END || GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			//ポーズの場所から再開の場合
			if (RunGameManager.instance.state == RunGameManager.STATE.PAUSE)
			{
				RunGameManager.instance.StartScroll();
			}
		}
		
	}
}
