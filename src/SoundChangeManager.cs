/*
 * Keeps one persistent instance that picks the background music from the active scene's name and
 * plays it through AudioManager. Update compares the scene name with the previous frame's and, on
 * a change, calls ChangeBGM, which stops the current track and starts the new one only when the
 * kind differs. BGM_KIND and SE_KIND values index the inspector arrays bgmName and seNameList, so
 * each array must list names in enum order.
 */
using UnityEngine;

public class SoundChangeManager : MonoBehaviour
{
	#region 列挙型

	public enum BGM_KIND
	{
		MAIN_MENU,
		RUN_START_01,
		RUN_01,
		RUN_02,
		RESULT_01,
		GOHUKU_01,
		GOHUKU_02,
		NONE,
	}

	public enum SE_KIND
	{
		DECIDE_01,
		DECIDE_02,
		CHANCEL,
		RUN_GET_FISH,
		RUN_JUMP,
		RUN_JUMPER,
		RUN_LANDING,
		RUN_KAWARABAN_HIT,
		RUN_GUARD,
		RUN_WATER_HIT,
	}
	#endregion

	#region メンバー関数

	private string sceneName;
	private string oldSceneName;
	BGM_KIND nowPlayBGM = BGM_KIND.NONE;

	AudioManager audioManager;

	public string[] bgmName;

	bool isReady;
	#endregion

	#region プロパテイ

	public string[] seNameList;
	/// <summary>
	/// Example: RUN_JUMP has value 4, so it returns seNameList[4].
	/// </summary>
	public string GetSeString(SE_KIND seKind)
	{
		return seNameList [(int)seKind];
	}

	#endregion

	#region メソッド

	/// <summary>
	/// シングルトンインスタンスを作ります。
	/// </summary>
	public static SoundChangeManager Instance = null;

	private void Awake()
	{
		if (Instance != null)
		{
			Destroy(this.gameObject);
			return;
		}

		Instance = this;

		// AudioManager is looked up only once here, so it has to exist when this object wakes.
		audioManager = FindObjectOfType<AudioManager> ();

		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		// oldSceneName starts null, so the first frame counts as a scene change; scenes not listed
		// below leave the music as it is.
		sceneName = Application.loadedLevelName;

		// 前のシーンと現在のシーンが違うとき
		if (sceneName != oldSceneName) {

			if (sceneName == "Opening")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }

            if (sceneName == "Init")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }

            if (sceneName == "Main")
            {
                ChangeBGM(BGM_KIND.MAIN_MENU);
            }

			// The tutorial's start track plays once without looping.
			if (sceneName == "TutorialRun") 
			{
				ChangeBGM(BGM_KIND.RUN_START_01, false);
			}

			if (sceneName == "Result")
			{
				ChangeBGM(BGM_KIND.RESULT_01);
			}

			if (sceneName == "CapsuleOpen")
			{
				ChangeBGM(BGM_KIND.GOHUKU_01);
			}

			if (sceneName == "CapsuleToy") {
				ChangeBGM (BGM_KIND.MAIN_MENU);
			}



		}

		// 現在のシーンを記録する
		oldSceneName = sceneName;

	}
	/// <summary>
	/// BGMを変える
	/// </summary>
	public void ChangeBGM(BGM_KIND bgmKind, bool isLoop = true)
	{
		// いまかかっているのと違う時変えて、鳴らす
		if (nowPlayBGM != bgmKind) {

			// NONE means nothing has played yet, so the first call has no track to stop.
			if (nowPlayBGM != BGM_KIND.NONE) {
				audioManager.Stop (bgmName[(int)nowPlayBGM]);
			}

			audioManager.PlayBGM (bgmName [(int)bgmKind], isLoop);
			nowPlayBGM = bgmKind;
		}
	}

	#endregion
}
