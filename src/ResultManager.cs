/*
 * Shows the finished run's score and a new-record mark. On request, it shows the SNS bonus panel
 * when PlayerDataManager's isTweet is 0, or hands the top-score check to SNSRankng.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルト画面（"Result"シーン）
/// 走りのスコアを表示し、SNSのボーナスとランキングの確認を受け持つ
/// </summary>
public class ResultManager : MonoBehaviour
{
	//今回のスコア（リタイアでスコアが無いときは0）
	public long score;

	[SerializeField]
	private Text scoreText;

	//ハイスコア更新のマーク
	[SerializeField]
	private GameObject newRecordMark;

	//その日初めてのシェアでもらえるボーナスの表示
	[SerializeField]
	private GameObject snsBonusPanel;

	private void Start()
	{
		// Without a ScoreManager the score keeps its serialized value, 0 by default.
		if (ScoreManager.instance != null)
		{
			score = ScoreManager.instance.score;
		}
		scoreText.text = score.ToString();
		newRecordMark.SetActive(PlayerDataManager.Instance.isScoreUpdate);
	}

	/// <summary>
	/// 今日まだシェアしていなければボーナスの表示を出す
	/// </summary>
	public void CheckGetSNSBonus()
	{
		snsBonusPanel.SetActive(PlayerDataManager.Instance.isTweet == 0);
	}

	/// <summary>
	/// ランキングの１位と比べる（送信は SNSRankng が行う）
	/// </summary>
	public void CheckIsTopScore()
	{
		SNSRankng.instance.CheckIsTopScore();
	}
}
