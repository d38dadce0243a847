/*
 * Shows the opening pictures one at a time: only the first is active at start, and each SpriteEnd
 * call hides picture index and shows the next, or the tutorial button after the last.
 */
using UnityEngine;

/// <summary>
/// オープニングの絵を順番に見せるクラス（"Opening"シーン）
/// 最後の絵が終わるとチュートリアルへ進むボタンを出す
/// </summary>
public class OpeningManager : MonoBehaviour
{
	//順番に見せる絵
	[SerializeField]
	private GameObject[] openingSprites;

	//最後の絵の後に出す、チュートリアルランへ進むボタン
	[SerializeField]
	private GameObject tutorialRunStartButton;

	private void Start()
	{
		for (int i = 0; i < openingSprites.Length; i++)
		{
			openingSprites[i].SetActive(i == 0);
		}
		tutorialRunStartButton.SetActive(false);
	}

	/// <summary>
	/// index の絵が終わったので次の絵へ。最後ならボタンを出す
	/// </summary>
	public void SpriteEnd(int index)
	{
		openingSprites[index].SetActive(false);
		// With three pictures, SpriteEnd(2) finds 3 not below 3 and shows the button.
		if (index + 1 < openingSprites.Length)
		{
			openingSprites[index + 1].SetActive(true);
		}
		else
		{
			tutorialRunStartButton.SetActive(true);
		}
	}
}
