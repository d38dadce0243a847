/*
 * Sets up the player, equipment, item and cat data and loads the daily mission status on start,
 * then a coroutine waits for any running fade to end and loads the next scene with fadeTime.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// "Init"シーン：セーブデータから各データを準備して次のシーンへ進む
/// チュートリアルが終わっていなければオープニングへ、終わっていればログインボーナスかメインへ
/// </summary>
public class InitSceneManager : MonoBehaviour
{
	[SerializeField]
	private float fadeTime = 0.6f;

	void Start()
	{
		PlayerDataManager.Instance.SetUp();
		EquipmentDataManager.Instance.SetUp();
		ItemDataManager.Instance.SetUp();
		NekoDataManager.Instance.SetUp();
		DailyMissionManager.instance.LoadDailyStatus();

		StartCoroutine(MoveNextScene());
	}

	IEnumerator MoveNextScene()
	{
		// タイトルからのフェードが終わるまで待つ（フェード中の遷移は受け付けられない）
		while (FadeManager.instance.isFading)
		{
			yield return null;
		}

		// The tutorial check comes first, so an unfinished tutorial leads to the opening even on
		// the first login of the day.
		if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			GameManager.instance.LoadScene("Opening", fadeTime);
		}
		else if (PlayerDataManager.Instance.isTodayLoginFirst)
		{
			GameManager.instance.LoadScene("LoginBonus", fadeTime);
		}
		else
		{
			GameManager.instance.LoadScene("Main", fadeTime);
		}
	}
}
